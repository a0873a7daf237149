/*
 * Edits an environment fan primitive addressed by fan id, holding a control state, the fan id and
 * a duty cycle. The constructor loads these from the passed configuration or the factory's. Three
 * boolean properties act as mutually exclusive selectors over State: each setter picks one state
 * and notifies the other two. CreateConfiguration stores a new configuration built from the
 * current values in Configuration. HasChanges compares the values with it, and Cancel copies them
 * back through the setters.
 */
using System.Threading;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;
using Common.Hardware;
using Cyclone.UserInterface.Interfaces;
using System.ComponentModel;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
    public class EnvironmentFansOnOffByIdViewModel : PrimitiveViewModel, IEnvironmentFansOnOffById
    {
        /// <summary>
        /// The configuration argument has no default, yet null is handled: the factory's
        /// EnvironmentFansOnOffById configuration is used instead.
        /// </summary>
        public EnvironmentFansOnOffByIdViewModel(CancellationTokenSource tokenSource, 
                                                 IOperationConfigurationFactory operationConfigurationFactory,
                                                 IOperationConfiguration opConfiguration, IDragCanvas dragCanvas = null)
            : base(OperationPrimitive.EnvironmentFansOnOffById, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
        {
            var config = opConfiguration == null 
                ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.EnvironmentFansOnOffById) as IEnvironmentFansOnOffByIdConfiguration
                : opConfiguration as IEnvironmentFansOnOffByIdConfiguration;

            // With no matching configuration, State stays at the enum default and FanId and
            // DutyCycle stay at 0.
            if (config == null) return;

            State = config.State;
            FanId = config.FanId;
            DutyCycle = config.DutyCycle;
        }

        [DisplayName("Off")]
        public bool IsOff
        {
            // IsOff, IsAuto and IsManual only read State. This setter picks Off and then notifies
            // the two sibling properties, so controls bound to the other states refresh.
            get => State == EnvironmentControlState.Off;
            set
            {
                State = EnvironmentControlState.Off;
                NotifyPropertyChanged("", nameof(IsOff));
                NotifyPropertyChanged(nameof(IsAuto), nameof(IsOff));
                NotifyPropertyChanged(nameof(IsManual), nameof(IsOff));
            }
        }

        [DisplayName("Auto")]
        public bool IsAuto
        {
            get => State == EnvironmentControlState.Auto;
            set
            {
                State = EnvironmentControlState.Auto;
                NotifyPropertyChanged("", nameof(IsAuto));
                NotifyPropertyChanged(nameof(IsOff), nameof(IsAuto));
                NotifyPropertyChanged(nameof(IsManual), nameof(IsAuto));
            }
        }

        [DisplayName("Manual")]
        public bool IsManual
        {
            get => State == EnvironmentControlState.Manual;
            set
            {
                State = EnvironmentControlState.Manual;
                NotifyPropertyChanged("", nameof(IsManual));
                NotifyPropertyChanged(nameof(IsOff), nameof(IsManual));
                NotifyPropertyChanged(nameof(IsAuto), nameof(IsManual));
            }
        }

        public EnvironmentControlState State
        {
            get => _state;
            set
            {
                // Because of this equality guard, a selector setter that picks the current state
                // raises no State notification, although the selector's own notifications still
                // fire.
                if (_state == value) return;
                _state = value;
                NotifyPropertyChanged("", nameof(State));
            }
        }

        public int FanId
        {
            get => _fanId;
            set
            {
                if (_fanId == value) return;
                _fanId = value;
                NotifyPropertyChanged("", nameof(FanId));
            }
        }

        public int DutyCycle
        {
            get => _dutyCycle;
            set
            {
                if (_dutyCycle == value) return;
                _dutyCycle = value;
                NotifyPropertyChanged("", nameof(DutyCycle));
            }
        }

        public override bool HasChanges
        {
            get
            {
                // When Configuration is some other type, the field comparison is skipped and only
                // the base result counts. Example: a stored DutyCycle of 40 edited to 60 returns
                // true before the base is consulted.
                if (Configuration is IEnvironmentFansOnOffByIdConfiguration config)
                {
                    if (_state != config.State ||
                        _fanId != config.FanId ||
                        _dutyCycle != config.DutyCycle) return true;
                }

                return base.HasChanges;
            }
        }

        public override void Cancel()
        {
            // No HasChanges check comes before the base revert here, so it runs on every call. The
            // setters' equality guards still keep unchanged values from notifying.
            base.Cancel();

            if (Configuration is IEnvironmentFansOnOffByIdConfiguration config)
            {
                State = config.State;
                FanId = config.FanId;
                DutyCycle = config.DutyCycle;
            }
        }

        public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            Configuration = OperationConfigurationFactory.CreateEnvironmentFansOnOffByIdConfiguration(Alias, id, nextId, State, FanId,
                DutyCycle);
            return Configuration;
        }

        #region Fields

        private EnvironmentControlState _state;
        private int _fanId;
        private int _dutyCycle;

        #endregion
    }
}
