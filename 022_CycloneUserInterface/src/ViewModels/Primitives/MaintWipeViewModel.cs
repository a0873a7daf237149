/*
 * Edits a maintenance wipe primitive with a Speed and a Timeout. The constructor seeds both from
 * the given configuration, or from the factory default for MaintWipe. HasChanges compares them
 * with Configuration, and Cancel restores them from it when something differs. CreateConfiguration
 * builds a new configuration from Alias, the two ids, the timeout and the speed, and stores it as
 * Configuration.
 */
using Cyclone.UserInterface.Interfaces;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;
using System;
using System.ComponentModel;
using System.Threading;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
    public class MaintWipeViewModel : PrimitiveViewModel, IAsyncPrimitive
    {
        private int _speed;
        private TimeSpan _timeout;

        public MaintWipeViewModel(CancellationTokenSource tokenSource, IOperationConfigurationFactory operationConfigurationFactory, IOperationConfiguration opConfiguration = null,
                                          IDragCanvas dragCanvas = null)
            : base(OperationPrimitive.MaintWipe, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
        {
           
            // When the resolved object is not an IMaintWipeConfiguration, Speed and Timeout stay
            // at zero.
            IMaintWipeConfiguration configuration = ((opConfiguration == null) ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.MaintWipe) : opConfiguration)
                   as IMaintWipeConfiguration;

            if (configuration != null)
            {
                Timeout = configuration.Timeout;
                Speed = configuration.Speed;
            }

        }       

        [DisplayName("Speed")]
        public int Speed
        {
            get { return _speed; }
            set
            {
                // An unchanged speed returns early without a notification.
                if(_speed == value)
                    return;

                _speed = value;
                NotifyPropertyChanged();
            }
        }
        
        [DisplayName("Timeout")]
        public TimeSpan Timeout
        {
            get { return _timeout; }
            set
            {
                // An unchanged timeout likewise raises no notification.
                if(value == _timeout)
                    return;

                _timeout = value;
                NotifyPropertyChanged();
            }
        }

        public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            // The backing fields hold the same values as the Timeout and Speed properties.
            Configuration = OperationConfigurationFactory.CreateMaintWipeConfiguration(Alias, id, nextId, _timeout, _speed);
            return Configuration;
        }

        public override bool HasChanges
        {
            get
            {
                IMaintWipeConfiguration configuration = Configuration as IMaintWipeConfiguration;

                // For example, with a configured Speed of 50 and an edited Speed of 50, the result
                // depends only on Timeout and base.HasChanges. A Configuration of another type
                // makes both comparisons against null, giving true.
                return base.HasChanges ||
                    (Timeout != configuration?.Timeout
                    || (_speed != configuration?.Speed));
            }
        }

        public override void Cancel()
        {
            // Cancel only acts when HasChanges is true. It calls base.Cancel, then takes Timeout
            // and Speed from Configuration.
            if (HasChanges)
            {
                base.Cancel();
                IMaintWipeConfiguration configuration = Configuration as IMaintWipeConfiguration;

                if (configuration != null)
                {
                    // Properties are written, so bound views get Timeout and Speed
                    // notifications.
                    Timeout = configuration.Timeout;
                    Speed = configuration.Speed;
                }
            }
        }
    }
}
