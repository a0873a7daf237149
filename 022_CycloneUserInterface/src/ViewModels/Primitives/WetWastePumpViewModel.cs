/*
 * Edits a wet waste pump step: which pump, on or off, speed, duty cycle and two separate timeouts.
 * Each enum choice lives in one field and is exposed twice, as an enum property used for loading
 * and restoring, and as radio bools that read and write the same field. The constructor and Cancel
 * copy values from a configuration, and HasChanges compares all six fields with Configuration.
 * CreateConfiguration passes the six fields to the factory and keeps the result in Configuration.
 */
using System;
using System.ComponentModel;
using System.Threading;
using Cyclone.UserInterface.Interfaces;
using Common.Business;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
    public class WetWastePumpViewModel : PrimitiveViewModel, IWetWastePump
    {
        /// <summary>
        /// Shared by On, Off and WetWastePumpState.
        /// </summary>
        private WetWastePumpState _state;
        /// <summary>
        /// Shared by the three speed bools and WetWasteSpeed.
        /// </summary>
        private WetWastePumpSpeed _speed;
        /// <summary>
        /// Shared by RollerPump, ServiceStationPump and WetWastePumpId.
        /// </summary>
        private WetWastePumpId _pumpId;
        private bool _enableDutyCycle;
        private TimeSpan _timeout;
        /// <summary>
        /// Separate from _timeout; each has its own property, configuration field and change check.
        /// </summary>
        private TimeSpan _pumpTimeout;

        public WetWastePumpViewModel(CancellationTokenSource tokenSource, IOperationConfigurationFactory operationConfigurationFactory, IOperationConfiguration opConfiguration = null,
            IDragCanvas dragCanvas = null)
            : base(OperationPrimitive.WetWastePump, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
        {
            // With no configuration passed, which is the default for opConfiguration here, the
            // factory's configuration for this primitive is loaded; one of another type becomes
            // null and leaves every field at its default.
            IWetWastePumpConfiguration config = opConfiguration == null
                ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.WetWastePump) as
                    IWetWastePumpConfiguration
                : opConfiguration as IWetWastePumpConfiguration;

            if (config != null)
            {
                // Setting the enum properties changes the fields, but the state and pump events use the enum
                // value as the property name, so those radio bools are not refreshed by these lines.
                WetWastePumpState = config.WetWastePumpState;
                // The speed setter also notifies all three speed bools, so those radios follow the
                // loaded speed.
                WetWasteSpeed = config.WetWasteSpeed;
                Timeout = config.Timeout;
                WetWastePumpId = config.WetWastePumpId;
                PumpTimeout = config.PumpTimeout;
                EnableDutyCycle = config.EnableDutyCycle;
            }
        }

        /// <summary>
        /// Each radio setter selects its own option when true is written. It returns early on
        /// false or when already selected, so writing false from an unchecked button does nothing.
        /// It then notifies its partner buttons.
        /// </summary>
        public bool RollerPump
        {
            get
            {
                return _pumpId == WetWastePumpId.RollerPump;
            }
            set
            {
                if (!value || _pumpId == WetWastePumpId.RollerPump)
                    return;
                _pumpId = WetWastePumpId.RollerPump;
                NotifyPropertyChanged();
                NotifyPropertyChanged(nameof(ServiceStationPump));
            }
        }

        public bool ServiceStationPump
        {
            get
            {
                return _pumpId == WetWastePumpId.ServiceStationPump;
            }
            set
            {
                if (!value || _pumpId == WetWastePumpId.ServiceStationPump)
                    return;
                _pumpId = WetWastePumpId.ServiceStationPump;
                NotifyPropertyChanged();
                NotifyPropertyChanged(nameof(RollerPump));
            }
        }

        public TimeSpan PumpTimeout
        {
            get
            {
                return _pumpTimeout;
            }
            set
            {
                if (value == _pumpTimeout) return;
                _pumpTimeout = value;
                NotifyPropertyChanged();
            }
        }

        public bool On
        {
            get { return _state == WetWastePumpState.On; }
            set
            {
                if (!value || _state == WetWastePumpState.On)
                    return;
                _state = WetWastePumpState.On;
                NotifyPropertyChanged();
                NotifyPropertyChanged(nameof(Off));
            }
        }

        public bool Off
        {
            get { return _state == WetWastePumpState.Off; }
            set
            {
                if (!value || _state == WetWastePumpState.Off)
                    return;
                _state = WetWastePumpState.Off;
                NotifyPropertyChanged();
                NotifyPropertyChanged(nameof(On));
            }
        }

        [DisplayName("Timeout")]
        public TimeSpan Timeout
        {
            get { return _timeout; }
            set
            {
                if (value == _timeout) return;
                _timeout = value;
                NotifyPropertyChanged();
            }
        }

        public bool NormalSpeed
        {
            get { return _speed == WetWastePumpSpeed.Normal; }
            set
            {
                if (!value || _speed == WetWastePumpSpeed.Normal)
                    return;
                _speed = WetWastePumpSpeed.Normal;
                NotifyPropertyChanged();
                NotifyPropertyChanged(nameof(HighSpeed));
                NotifyPropertyChanged(nameof(BackSpeed));
            }
        }

        public bool HighSpeed
        {
            get { return _speed == WetWastePumpSpeed.High; }
            set
            {
                if (!value || _speed == WetWastePumpSpeed.High)
                    return;
                _speed = WetWastePumpSpeed.High;
                NotifyPropertyChanged();
                NotifyPropertyChanged(nameof(NormalSpeed));
                NotifyPropertyChanged(nameof(BackSpeed));
            }
        }

        public bool BackSpeed
        {
            get { return _speed == WetWastePumpSpeed.Back; }
            set
            {
                if (!value || _speed == WetWastePumpSpeed.Back)
                    return;
                _speed = WetWastePumpSpeed.Back;
                NotifyPropertyChanged();
                NotifyPropertyChanged(nameof(HighSpeed));
                NotifyPropertyChanged(nameof(NormalSpeed));
            }
        }

        public WetWastePumpId WetWastePumpId
        {
            get
            {
                return _pumpId;
            }
            set
            {
                if (_pumpId == value)
                    return;
                _pumpId = value;
                // Passes the pump's enum name, such as ServiceStationPump, which is also the name
                // of that radio bool.
                NotifyPropertyChanged(_pumpId.ToString());
            }
        }

        public WetWastePumpState WetWastePumpState
        {
            get
            {
                return _state;
            }
            set
            {
                if (_state == value)
                    return;
                _state = value;
                // Follows the same pattern: On or Off is both the state's enum name and the name
                // of a radio bool.
                NotifyPropertyChanged(_state.ToString());
            }
        }

        public WetWastePumpSpeed WetWasteSpeed
        {
            get
            {
                return _speed;
            }
            // Unlike the pump and state setters, this one notifies its own property and all three
            // speed bools, so every caller refreshes the speed radios.
            set
            {
                if (_speed == value)
                    return;
                _speed = value;
                NotifyPropertyChanged();
                NotifyPropertyChanged(nameof(NormalSpeed));
                NotifyPropertyChanged(nameof(HighSpeed));
                NotifyPropertyChanged(nameof(BackSpeed));
            }
        }

        public bool EnableDutyCycle
        {
            get { return _enableDutyCycle; }
            set
            {
                if (value == _enableDutyCycle) return;
                _enableDutyCycle = value;
                NotifyPropertyChanged();
            }
        }

        public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            // Arguments go by position in the order state, speed, duty cycle, timeout, pump, pump
            // timeout, which differs from the order the constructor loads them.
            Configuration = OperationConfigurationFactory.CreateWetWastePumpConfiguration(Alias, id, nextId, _state, _speed, _enableDutyCycle, _timeout, _pumpId, _pumpTimeout);
            return Configuration;
        }

        public override bool HasChanges
        {
            get
            {
                var config = Configuration as IWetWastePumpConfiguration;
                // When Configuration is not this type, config?.WetWastePumpState is null and
                // _state == null is false, so the && chain stops before config.WetWasteSpeed is
                // read and HasChanges is true. With a configuration it is false only when base
                // reports nothing and all six fields match.
                return !(!base.HasChanges && _state == config?.WetWastePumpState && _speed == config.WetWasteSpeed && _enableDutyCycle == config.EnableDutyCycle
                    && _timeout == config.Timeout && _pumpId == config.WetWastePumpId && _pumpTimeout == config.PumpTimeout);
                
            }
        }

        public override void Cancel()
        {
            // Nothing is reset when HasChanges is false; base.Cancel runs only for a changed step
            // or one whose Configuration is not this type.
            if (HasChanges)
            {
                base.Cancel();
                var config = Configuration as IWetWastePumpConfiguration;
                if (config != null)
                {
                    // Writing state and pump through the enum properties skips radio refresh for the options not
                    // named by the restored value, so a view may keep showing the old choice.
                    WetWastePumpState = config.WetWastePumpState;
                    // This setter also refreshes the three speed radios.
                    WetWasteSpeed = config.WetWasteSpeed;
                    EnableDutyCycle = config.EnableDutyCycle;
                    Timeout = config.Timeout;
                    WetWastePumpId = config.WetWastePumpId;
                    PumpTimeout = config.PumpTimeout;
                }
            }
        }
    }
}
