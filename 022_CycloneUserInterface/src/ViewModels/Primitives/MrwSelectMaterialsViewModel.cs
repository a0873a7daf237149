/*
 * View model for the MrwSelectMaterials step. It hands the primitive kind to the base, gives the
 * step a fixed display name, and exposes RunHow, Mode and MaterialPerChannel with private setters.
 * CreateConfiguration passes only the alias and the two ids to the factory, so none of those three
 * properties go into the resulting configuration. Cancel adds nothing beyond the base behaviour.
 */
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
/// View model for the 'Mrw Select Materials' primitive.
/// </summary>
public class MrwSelectMaterialsViewModel : PrimitiveViewModel, IMrwSelectMaterials
{
  #region Constructor

  public MrwSelectMaterialsViewModel(
    CancellationTokenSource tokenSource,
    IOperationConfigurationFactory operationConfigurationFactory,
    IOperationConfiguration opConfiguration,
    IDragCanvas dragCanvas = null)
    : base(OperationPrimitive.MrwSelectMaterials, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
  {
    IMrwSelectMaterialsConfiguration primitive =
      (opConfiguration == null
         ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.MrwSelectMaterials)
         : opConfiguration) as IMrwSelectMaterialsConfiguration;

    // The display name is set to a fixed label whatever configuration was passed in.
    Name = "Mrw Select Materials";
  }
  #endregion

  #region Fields
  
  /// <summary>
  /// The array reference is stored as given, with no copy.
  /// </summary>
  private int[] _materialPerChannel;
  private bool _runHow;
  private int _mode;

  #endregion

  #region Properties

  [DisplayName("Run How")]
  public bool RunHow {
    get { return _runHow; }
    // These setters are private and have no equality check, so each assignment raises
    // PropertyChanged even when the value is unchanged.
    private set
    {
      _runHow = value;
      NotifyPropertyChanged();
    }
  }
  [DisplayName("Mode")]
  public int Mode {
    get { return _mode; }
    private set
    {
      _mode = value;
      NotifyPropertyChanged();
    }
  }
  [DisplayName("Materials per channel array")]
  public int[] MaterialPerChannel {
    get { return _materialPerChannel; }
    private set
    {
      _materialPerChannel = value;
      NotifyPropertyChanged();
    }
  }

  #endregion

  #region Methods

  /// <summary>
  /// Only the base state is reverted; RunHow, Mode and MaterialPerChannel keep their current
  /// values.
  /// </summary>
  public override void Cancel()
  {
    base.Cancel();
  }

  /// <summary>
  /// The configuration is built from the alias and ids alone, then stored in Configuration.
  /// </summary>
  public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
  {
    Configuration = OperationConfigurationFactory.CreateMrwSelectMaterialsConfiguration(Alias, id, nextId);
    return Configuration;
  }

  #endregion
}
