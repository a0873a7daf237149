/*
 * Edits a MoveThetaAbs primitive: its timeout, SpeedMicroRps and DelayMs. The constructor loads
 * them from the passed or factory configuration, and CreateConfiguration builds a new stored
 * Configuration from the current fields, which HasChanges compares them with. Cancel restores them
 * through the setters, which skip equal values, so only values that actually revert raise
 * notifications. The class has no access modifier, so it is internal to its assembly.
 */
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.ViewModels.Navigation;
using Jaldetia.Common.Utilities.Helpers;
using System;
using System.ComponentModel;
using System.Threading;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
    class MoveThetaAbsViewModel: PrimitiveViewModel, IMoveThetaAbs, Common.Business.Interfaces.Operations.IAsyncPrimitive
    {
        private TimeSpan _timeout;
        /// <summary>
        /// Backing field for SpeedMicroRps; it is passed unchanged to the factory in
        /// CreateConfiguration.
        /// </summary>
        private int _speed_urps;
        private int _delay_ms;

        public MoveThetaAbsViewModel(CancellationTokenSource tokenSource, 
            IOperationConfigurationFactory operationConfigurationFactory,
            IOperationConfiguration opConfiguration = null, 
            IDragCanvas dragCanvas = null)
             : base(OperationPrimitive.MoveThetaAbs, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
        {
            // Uses the factory's MoveThetaAbs configuration when opConfiguration is null. If the
            // result is not an IMoveThetaAbsConfiguration, the fields stay at 0 and TimeSpan.Zero,
            // while Name is still set.
            if ((opConfiguration == null ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.MoveThetaAbs) as Common.Business.Interfaces.Configuration.Primitives.IMoveThetaAbsConfiguration : opConfiguration as Common.Business.Interfaces.Configuration.Primitives.IMoveThetaAbsConfiguration) is Common.Business.Interfaces.Configuration.Primitives.IMoveThetaAbsConfiguration configuration)
            {
                Timeout = configuration.Timeout;
                SpeedMicroRps = configuration.SpeedMicroRps;
                DelayMs = configuration.DelayMs;
            }
            Name = "Move Theta To Abs Position";
        }

        [DisplayName("Timeout")]
        public TimeSpan Timeout
        {
            get { return _timeout; }
            set
            {
                if (value == _timeout) return;
                _timeout = value; NotifyPropertyChanged("", "Timeout");
            }
        }

        [DisplayName("SpeedMicroRps")]
        public int SpeedMicroRps
        {
            get { return _speed_urps; }
            set
            {
                if (value == _speed_urps) return;
                _speed_urps = value; NotifyPropertyChanged("", "SpeedMicroRps");
            }
        }

        [DisplayName("DelayMs")]
        public int DelayMs
        {
            get { return _delay_ms; }
            set
            {
                if (value == _delay_ms) return;
                _delay_ms = value; NotifyPropertyChanged("", "DelayMs");
            }
        }
        public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            // The new configuration replaces Configuration, so a later HasChanges compares against
            // these values. The id defaults to 1 and nextId to -1.
            Configuration = OperationConfigurationFactory.CreateMoveThetaAbsConfiguration(Alias, id, nextId, _timeout, _speed_urps, _delay_ms);
            return Configuration;
        }

        public override bool HasChanges
        {
            get
            {
                // With a null or differently typed Configuration, config is null and each lifted
                // comparison is true, so HasChanges returns true.
                var config = Configuration as Common.Business.Interfaces.Configuration.Primitives.IMoveThetaAbsConfiguration;

                return base.HasChanges ||
                         _timeout != config?.Timeout ||
                         _speed_urps != config?.SpeedMicroRps ||
                         _delay_ms != config?.DelayMs;
            }
        }

        /// <summary>
        /// Reverts only when changes exist, and sets the properties, so their bindings are
        /// notified.
        /// </summary>
        public override void Cancel()
        {
            // Because HasChanges is also true when Configuration has the wrong type, base.Cancel
            // still runs in that case, but no field is restored.
            if (HasChanges)
            {
                base.Cancel();

                if (Configuration is IMoveThetaAbsConfiguration config)
                {
                    Timeout = config.Timeout;
                    SpeedMicroRps = config.SpeedMicroRps;
                    DelayMs = config.DelayMs;
                }
            }
        }
    }
}
