using Cyclone.UserInterface.Attributes;
using Cyclone.UserInterface.Interfaces;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;
using IDragCanvas = Cyclone.UserInterface.Interfaces.IDragCanvas;

namespace Cyclone.UserInterface.ViewModels.Primitives;

/// <summary>
/// UI view model for the POST_PRINT_UV_SCANNING primitive
/// </summary>
public class PostPrintUvScanningViewModel : PrimitiveViewModel, IPostPrintUvScanning
{
  /// <summary>
  /// Default constructor for the POST_PRINT_UV_SCANNING primitive View Model
  /// </summary>
  /// <param name="tokenSource">This token indicates to any asynchronous thread if cancellation requests where made</param>
  /// <param name="operationConfigurationFactory">Used if there is ever the need to create configurations within the view model</param>
  /// <param name="opConfiguration">Configuration loaded from 'RecipeViewModel'</param>
  /// <param name="dragCanvas">Canvas from within the 'UserControlRecipeEditor'</param>
  public PostPrintUvScanningViewModel(
    CancellationTokenSource tokenSource,
    IOperationConfigurationFactory operationConfigurationFactory,
    IOperationConfiguration opConfiguration,
    IDragCanvas dragCanvas = null)
    : base(OperationPrimitive.PostPrintUvScanning, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
  {
    // The configuration is only cast here. None of its values are copied into this view model.
    IPostPrintUvScanningConfiguration primitive =
        (opConfiguration == null 
          ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.PostPrintUvScanning) 
          : opConfiguration) as IPostPrintUvScanningConfiguration;
  }

  #region Implementation of IAsyncPrimitive

  /// <inheritdoc />
  TimeSpan IAsyncPrimitive.Timeout { get; set; }

  #endregion

  #region Overrides of OperationViewModel

  /// <inheritdoc />
  public override bool HasChanges
  {
    get
    {
      // No field of this class is compared, so the result equals base.HasChanges.
      bool result = false;

      return (base.HasChanges | (result));
    }
  }

  /// <inheritdoc />
  public override void Cancel()
  {
    base.Cancel();
  }

  /// <inheritdoc />
  public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
  {
    // Only the alias and ids are saved, because the step has no settings of its own.
    Configuration = OperationConfigurationFactory.CreatePostPrintUvScanningConfiguration(Alias, id, nextId);

    return Configuration;
  }

  #endregion
}
