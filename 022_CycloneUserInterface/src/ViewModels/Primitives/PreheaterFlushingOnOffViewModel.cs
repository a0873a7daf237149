/*
 * Exposes the TurnOn flag of the Preheater Flushing On/Off step and converts it to an operation
 * configuration. The flag is read from the given configuration, or from the factory's
 * configuration for this primitive when none is supplied. HasChanges compares TurnOn with the
 * current Configuration, Cancel restores it, and CreateConfiguration replaces Configuration with
 * one built from TurnOn.
 */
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
/// View model for the 'Preheater Flushing On/Off' primitive.
/// </summary>
public class PreheaterFlushingOnOffViewModel : PrimitiveViewModel, IPreheaterFlushingOnOff
{
  #region Fields

  private bool _turnOn;

  #endregion

  #region Constructor

  public PreheaterFlushingOnOffViewModel(
    CancellationTokenSource tokenSource,
    IOperationConfigurationFactory operationConfigurationFactory,
    IOperationConfiguration opConfiguration,
    IDragCanvas dragCanvas = null)
    : base(OperationPrimitive.PreheaterFlushingOnOff, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
  {
    // A null opConfiguration falls back to the factory's configuration for this primitive. Any
    // other type becomes null through the 'as' cast.
    IPreheaterFlushingOnOffConfiguration primitive =
      (opConfiguration == null
         ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.PreheaterFlushingOnOff)
         : opConfiguration) as IPreheaterFlushingOnOffConfiguration;
    // Without a matching configuration, TurnOn stays false.
    if (primitive == null)
      return;
    TurnOn = primitive.TurnOn;
  }

  #endregion

  #region Properties

  public bool TurnOn {
    get { return _turnOn; }
    set
    {
      // An identical value skips both the write and the notification.
      if (_turnOn == value) return;
      _turnOn = value;
      NotifyPropertyChanged();
    }
  }

  #endregion

  #region Overrides of OperationViewModel

  /// <inheritdoc/>
  public override bool HasChanges
  {
    get
    {
      // TurnOn is compared only when Configuration has the expected type. Otherwise only the base
      // result counts.
      var primitive = Configuration as IPreheaterFlushingOnOffConfiguration;

      if (primitive != null)
        if (TurnOn != primitive.TurnOn)
          return true;

      return base.HasChanges;
    }
  }

  /// <inheritdoc/>
  public override void Cancel()
  {
    // base.Cancel runs even when HasChanges is false. TurnOn is then restored through its setter,
    // which raises PropertyChanged only if the value differs.
    base.Cancel();

    if (Configuration is IPreheaterFlushingOnOffConfiguration primitive)
    {
      TurnOn = primitive.TurnOn;
    }
  }

  public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
  {
    // The configuration is built from the alias, the ids and TurnOn, then stored as the new
    // Configuration.
    Configuration = OperationConfigurationFactory.CreatePreheaterFlushingOnOffConfiguration(Alias, id, nextId, TurnOn);
    return Configuration;
  }

  #endregion
}
