using System.ComponentModel;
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
/// UI view model for the PRESSURE_CALIBRATION primitive
/// </summary>
public class PressureCalibrationViewModel : PrimitiveViewModel, IPressureCalibration
{
  /// <summary>
  /// Default constructor for the PRESSURE_CALIBRATION primitive View Model
  /// </summary>
  /// <param name="tokenSource">This token indicates to any asynchronous thread if cancellation requests where made</param>
  /// <param name="operationConfigurationFactory">Used if there is ever the need to create configurations within the view model</param>
  /// <param name="opConfiguration">Configuration loaded from 'RecipeViewModel'</param>
  /// <param name="dragCanvas">Canvas from within the 'UserControlRecipeEditor'</param>
  public PressureCalibrationViewModel(
    CancellationTokenSource tokenSource,
    IOperationConfigurationFactory operationConfigurationFactory,
    IOperationConfiguration? opConfiguration = null,
    IDragCanvas? dragCanvas = null)
    : base(OperationPrimitive.PressureCalibration, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
  {
    // With no saved configuration, the factory default for PressureCalibration is used.
    IPressureCalibrationConfiguration primitive =
        (opConfiguration == null 
          ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.PressureCalibration) 
          : opConfiguration) as IPressureCalibrationConfiguration;
    
    // A 60-second timeout applies when neither the given configuration nor the factory default is
    // an IPressureCalibrationConfiguration. A loaded configuration overrides it.
    Timeout = TimeSpan.FromSeconds(60);
    
    if (primitive == null)
      return;

    Timeout = primitive.Timeout;
  }

  #region Properties

  private TimeSpan _timeout;
  /// <summary>
  /// The configuration timeout.
  /// </summary>
  [DisplayName("Timeout")]
  public TimeSpan Timeout { get => _timeout; set { _timeout = value; NotifyPropertyChanged(); } }

  #endregion

  #region Overrides of OperationViewModel

  /// <inheritdoc />
  public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
  {
    Configuration = OperationConfigurationFactory.CreatePressureCalibrationConfiguration(Alias, id, nextId, Timeout);

    return Configuration;
  }

  /// <inheritdoc />
  public override bool HasChanges
  {
    get
    {
      var primitive = Configuration as IPressureCalibrationConfiguration;

      // With no calibration configuration, only the base state decides. The timeout is never
      // compared against null.
      return (base.HasChanges || (primitive != null && primitive.Timeout != Timeout));
    }
  }

  /// <inheritdoc />
  public override void Cancel()
  {   
    // Only a detected difference triggers the revert.
    if (HasChanges)
    {
      base.Cancel();

      if ((Configuration as IPressureCalibrationConfiguration) is { } primitive)
      {
        Timeout = primitive.Timeout;
      }
    }    
  }

  #endregion
}
