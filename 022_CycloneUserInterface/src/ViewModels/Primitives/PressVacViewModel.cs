/*
 * Exposes the Enable flag of a PressVac step and converts it to an operation configuration. The
 * constructor reads Enable from the supplied configuration, or from the factory's PressVac
 * configuration when none is given. HasChanges compares Enable with Configuration, Cancel restores
 * it, and CreateConfiguration replaces Configuration with one built from Enable.
 */
using System.ComponentModel;
using Cyclone.UserInterface.Attributes;
using Cyclone.UserInterface.Interfaces;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Operations;
using IDragCanvas = Cyclone.UserInterface.Interfaces.IDragCanvas;

namespace Cyclone.UserInterface.ViewModels.Primitives;
public class PressVacViewModel : PrimitiveViewModel
{
  #region Constructor

  public PressVacViewModel(
    CancellationTokenSource tokenSource,
    IOperationConfigurationFactory operationConfigurationFactory,
    IOperationConfiguration opConfiguration = null,
    IDragCanvas dragCanvas = null)
    : base(OperationPrimitive.PressVac, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
  {
    // The outer 'as' cast applies to both branches, so a supplied configuration of another type
    // also yields null. In that case Enable stays false.
    IPressVacConfiguration primitive =
      (opConfiguration == null
         ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.PressVac) as IPressVacConfiguration
         : opConfiguration) as IPressVacConfiguration;
    if (primitive == null)
      return;
    Enable = primitive.Enable;
  }
  #endregion

  #region MyRegion
  private bool _enable;

  [DisplayName("Enable")]
  public bool Enable {
    // Every assignment raises PropertyChanged, including one that stores an identical value.
    get { return _enable; }
    set
    {
      _enable = value;
      NotifyPropertyChanged();
    }
  }




  /// <summary>
  /// The configuration is built from the backing field, not the property, and stored in
  /// Configuration.
  /// </summary>
  public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
  {
    Configuration = OperationConfigurationFactory.CreatePressVacConfiguration(Alias, id, nextId, _enable);
    return Configuration;
  }
  public override bool HasChanges
  {
    get
    {
      // A null primitive makes _enable != null true, so HasChanges reports true.
      var primitive = Configuration as IPressVacConfiguration;

      return base.HasChanges
             || _enable != primitive?.Enable;
    }
  }
  public override void Cancel()
  {
    // base.Cancel runs only when something differs, after which Enable is reassigned from
    // Configuration.
    if (HasChanges)
    {
      base.Cancel();

      if (Configuration is IPressVacConfiguration primitive)
      {
        Enable = primitive.Enable;
      }
    }
  }

  #endregion
}
