/*
 * Edits an environment fan primitive addressed by zone, holding a control state, the zone and a
 * duty cycle. The constructor loads these from the passed configuration or the factory's. IsOff,
 * IsAuto and IsManual each write one state into State and notify their siblings.
 * CreateConfiguration saves the values into a new Configuration. HasChanges checks the values
 * against it, and Cancel restores them through the setters when something differs.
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

namespace Cyclone.UserInterface.ViewModels.Primitives
{
    public class EnvironmentFansOnOffViewModel : PrimitiveViewModel, IEnvironmentFansOnOff
    {
        public EnvironmentFansOnOffViewModel(CancellationTokenSource tokenSource,
                                             IOperationConfigurationFactory operationConfigurationFactory,
                                             IOperationConfiguration opConfiguration = null, 
                                             IDragCanvas dragCanvas = null)
            : base(OperationPrimitive.EnvironmentFansOnOff, 
                   tokenSource, 
                   operationConfigurationFactory, 
                   opConfiguration,
                   dragCanvas)
        {
            // opConfiguration is optional. With null, the factory's EnvironmentFansOnOff
            // configuration seeds the values, and a configuration of another type casts to null,
            // which stops loading.
            var config = opConfiguration == null 
                ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.EnvironmentFansOnOff) as IEnvironmentFansOnOffConfiguration
                : opConfiguration as IEnvironmentFansOnOffConfiguration;

            if (config == null) return;

            // State, Zone and DutyCycle are assigned through their setters, so a notification is
            // raised for each value that differs from its default.
            State = config.State;
            Zone = config.Zone;
            DutyCycle = config.DutyCycle;
        }

        [DisplayName("Off")]
        public bool IsOff
        {
            // IsAuto and IsManual mirror this: the chosen state goes to State, then the property
            // and its two siblings are notified, since all three are derived from the one State
            // value.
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
                if (_state == value) return;
                _state = value;
                NotifyPropertyChanged("", nameof(State));
            }
        }

        public int Zone
        {
            get => _zone;
            set
            {
                if (_zone == value) return;
                _zone = value;
                NotifyPropertyChanged("", nameof(Zone));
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
                // Each comparison runs on its own rather than in an || chain. With a null config,
                // every comparison against null is true, so hasChanges becomes true. Example: a
                // stored Zone of 2 edited to 3 sets hasChanges through the second check.
                var hasChanges = false;

                var config = Configuration as IEnvironmentFansOnOffConfiguration;

                if (_state != config?.State) hasChanges = true;
                if (_zone != config?.Zone) hasChanges = true;
                if (_dutyCycle != config?.DutyCycle) hasChanges = true;

                return base.HasChanges || hasChanges;
            }
        }

        public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            // The new configuration replaces Configuration and becomes the baseline for HasChanges
            // and Cancel.
            Configuration = OperationConfigurationFactory.CreateEnvironmentFansOnOffConfiguration(Alias, id, nextId, State, Zone, DutyCycle);
            return Configuration;
        }

        public override void Cancel()
        {
            // Returns before the base revert when HasChanges is false, so cancelling an unedited
            // primitive raises no notifications.
            if (!HasChanges) return;

            base.Cancel();

            if (Configuration is IEnvironmentFansOnOffConfiguration config)
            {
                State = config.State;
                Zone = config.Zone;
                DutyCycle = config.DutyCycle;
            }
        }

        #region Fields

        /// <summary>
        /// Backing fields, which HasChanges reads directly instead of going through the properties.
        /// </summary>
        private EnvironmentControlState _state;
        private int _zone;
        private int _dutyCycle;

        #endregion
    }
}
