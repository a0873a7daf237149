/*
 * Edits a HeatersOnOff operation step: whether the heaters go on or off, plus two integer
 * setpoints, one for the block and one for the preheater. State is a single field shown as the
 * Off/On radio pair, and the setpoints are plain numbers. The constructor and Cancel load all
 * three from a configuration, and HasChanges compares them with Configuration. CreateConfiguration
 * builds a new configuration from them and stores it.
 */
using System.ComponentModel;
using System.Threading;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;
using Common.Hardware;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Utilities;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
  public class HeatersOnOffViewModel : PrimitiveViewModel, IHeatersOnOff
  {
    private HeaterState _state;
    private int _blockSetpointMillidegC;
    private int _preheaterSetpointMillidegC;

    public HeatersOnOffViewModel(CancellationTokenSource tokenSource,
      IOperationConfigurationFactory operationConfigurationFactory,
      IOperationConfiguration opConfiguration = null,
      IDragCanvas dragCanvas = null)
      : base(OperationPrimitive.HeatersOnOff, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
    {
      // Falls back to the factory's stored HeatersOnOff configuration when none is passed; a
      // configuration of another type leaves all three at their defaults.
      var op = (opConfiguration ?? operationConfigurationFactory.GetConfiguration(OperationPrimitive.HeatersOnOff)) as IHeatersOnOffConfiguration;
      if (op != null)
      {
        State = op.State;
        BlockSetpointMillidegC = op.BlockSetpointMillidegC;
        PreheatSetpointMillidegC = op.PreheatSetpointMillidegC;
      }
    }

    #region Properties

    #region State
    [DisplayName("State")]
    public HeaterState State
    {
      get { return _state; }
      set
      {
        // Writing the same value is a no-op with no notification, but Off and On still raise their
        // own notifications after it.
        if (_state == value) return;
        _state = value;
        NotifyPropertyChanged("", "State");
      }
    }

    /// <summary>
    /// Off and On are a pair over State; each setter notifies the other so both radio buttons
    /// refresh. Only true selects; a false write from an unchecked radio is ignored.
    /// </summary>
    [DisplayName("Off")]
    public bool Off
    {
      get { return State == HeaterState.Off; }
      set
      {
        if (!value) return;
        State = HeaterState.Off;
        NotifyPropertyChanged("", "Off");
        NotifyPropertyChanged("On", "Off");
      }
    }

    [DisplayName("On")]
    public bool On
    {
      get { return State == HeaterState.On; }
      set
      {
        if (!value) return;
        State = HeaterState.On;
        NotifyPropertyChanged("", "On");
        NotifyPropertyChanged("Off", "On");
      }
    }
    #endregion

    /// <summary>
    /// The setpoints have no range check, so any int, including a negative one, is stored.
    /// </summary>
    [DisplayName("Block Setpoint (millidegree C")]
    public int BlockSetpointMillidegC
    {
      get { return _blockSetpointMillidegC; }
      set
      {
        if (_blockSetpointMillidegC == value) return;
        _blockSetpointMillidegC = value;
        NotifyPropertyChanged("", "BlockSetpointMillidegC");
      }
    }

    [DisplayName("Preheater Setpoint (millidegree C")]
    public int PreheatSetpointMillidegC
    {
      get { return _preheaterSetpointMillidegC; }
      set
      {
        if (_preheaterSetpointMillidegC == value) return;
        _preheaterSetpointMillidegC = value;
        NotifyPropertyChanged("", "PreheatSetpointMillidegC");
      }
    }

    #endregion

    public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
    {
      // Uses the backing fields directly; the result becomes Configuration, so HasChanges then
      // compares against these same values.
      Configuration = OperationConfigurationFactory.CreateHeatersOnOffConfiguration(Alias, id, nextId, _state, _blockSetpointMillidegC, _preheaterSetpointMillidegC);
      return Configuration;
    }

    public override bool HasChanges
    {
      get
      {
        var op = Configuration as IHeatersOnOffConfiguration;
        // op?. yields a nullable value, so with no matching configuration each comparison is
        // against null and is true, and the result is then true whatever the fields hold.
        return base.HasChanges || _state != op?.State || _blockSetpointMillidegC != op?.BlockSetpointMillidegC || _preheaterSetpointMillidegC != op?.PreheatSetpointMillidegC;
      }
    }

    public override void Cancel()
    {
      // Because of that, Cancel runs base.Cancel even with no matching configuration and then
      // skips the field restore.
      if (HasChanges)
      {
        base.Cancel();

        var op = Configuration as IHeatersOnOffConfiguration;
        if (op != null)
        {
          // The setters are used so that each restored value raises its notification, while
          // unchanged values stay silent through the equality checks.
          State = op.State;
          BlockSetpointMillidegC = op.BlockSetpointMillidegC;
          PreheatSetpointMillidegC = op.PreheatSetpointMillidegC;
        }
      }
    }
  }
}
