/*
 * Edits a door-lock primitive. One stored boolean is shown as two mutually exclusive options,
 * LockDoor and UnlockDoor, alongside a Timeout. The constructor seeds both from the supplied
 * configuration, or from the factory's default for LockUnlockDoor when none is given.
 * CreateConfiguration writes the current values back through the factory and keeps the result as
 * Configuration. HasChanges compares the edited values with that Configuration, and Cancel
 * restores them from it.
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
    public class LockUnlockDoorViewModel : PrimitiveViewModel, ILockUnlockDoor
    {
        private bool _lockDoorState;
        private TimeSpan _timeout;

        public LockUnlockDoorViewModel(CancellationTokenSource tokenSource, IOperationConfigurationFactory operationConfigurationFactory, IOperationConfiguration opConfiguration = null,
                                          IDragCanvas dragCanvas = null)
            : base(OperationPrimitive.LockUnlockDoor, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
        {
            // If the resolved object is not an ILockUnlockDoorConfiguration, the cast yields null
            // and the fields keep their defaults: unlocked, with a zero timeout.
            ILockUnlockDoorConfiguration configuration = ((opConfiguration == null) ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.LockUnlockDoor) : opConfiguration)
                   as ILockUnlockDoorConfiguration;

            if (configuration != null)
            {
                LockDoorState = configuration.LockDoor;
                Timeout = configuration.Timeout;
            }
        }

        public override bool HasChanges
        {
            get
            {
                ILockUnlockDoorConfiguration configuration = Configuration as ILockUnlockDoorConfiguration;

                // These are lifted comparisons. When Configuration is not an
                // ILockUnlockDoorConfiguration, configuration?.LockDoor is null, and a bool never
                // equals null, so the result is true.
                return base.HasChanges || (LockDoorState != configuration?.LockDoor)
                        || (Timeout != configuration?.Timeout);
            }
        }

        /// <summary>
        /// This is the single value behind both LockDoor and UnlockDoor. Its setter raises a
        /// notification only when the value actually changes.
        /// </summary>
        bool LockDoorState
        {
            get { return _lockDoorState; }
            set
            {
                if(_lockDoorState == value)
                    return;

                _lockDoorState = value; NotifyPropertyChanged();
            }
        }

        [DisplayName("Lock Doors")]
        public bool LockDoor
        {
            get { return LockDoorState; }
            set
            {
                // An assignment while already locked does nothing. Otherwise the setter also
                // notifies UnlockDoor, so the paired option refreshes with it.
                if (LockDoorState)
                    return;

                LockDoorState = true; NotifyPropertyChanged(); NotifyPropertyChanged("UnlockDoor");
            }
        }

        [DisplayName("Unlock Doors")]
        public bool UnlockDoor
        {
            get { return !LockDoorState; }
            set
            {
                // This mirrors LockDoor. An assignment while already unlocked does nothing;
                // otherwise LockDoor is notified as well.
                if (!LockDoorState)
                    return;

                LockDoorState = false; NotifyPropertyChanged(); NotifyPropertyChanged("LockDoor");
            }
        }

        [DisplayName("Timeout")]
        public TimeSpan Timeout
        {
            get { return _timeout; }
            set
            {
                // There is no equality guard here, so every assignment raises a notification, even
                // with an unchanged value.
                _timeout = value;
                NotifyPropertyChanged();
            }
        }

        public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            Configuration = OperationConfigurationFactory.CreateLockUnlockDoorConfiguration(Alias, id, nextId, LockDoor, Timeout);
            return Configuration;
        }

        public override void Cancel()
        {
            // Nothing is restored unless HasChanges reports a difference. base.Cancel runs first,
            // then both values are read again from Configuration.
            if (HasChanges)
            {
                base.Cancel();
                ILockUnlockDoorConfiguration configuration = Configuration as ILockUnlockDoorConfiguration;

                if (configuration != null)
                {
                    LockDoorState = configuration.LockDoor;
                    Timeout = configuration.Timeout;
                }
            }
        }
    }
}
