/*
 * Edits a timer operation primitive. The constructor loads the timer type and timeout from the
 * supplied configuration, or from the factory's TimerOperation configuration when none is passed.
 * Three boolean properties present the one TimerOperationType as mutually exclusive radio-button
 * choices, and each write raises change notices for all three. HasChanges compares the current
 * values with Configuration, and Cancel copies them back from it. CreateConfiguration builds a new
 * configuration from the current values and stores it as Configuration, so later HasChanges calls
 * compare against what was just created.
 */
using Common.Business;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;
using Cyclone.UserInterface.Interfaces;
using System;
using System.Threading;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
    public class TimerOperationViewModel : PrimitiveViewModel, ITimerOperation
    {
        private TimerOperationType _type;
        private TimeSpan _timeout;

        public TimerOperationViewModel(CancellationTokenSource tokenSource, IOperationConfigurationFactory operationConfigurationFactory, IOperationConfiguration opConfiguration, IDragCanvas dragCanvas = null)
                    : base(OperationPrimitive.TimerOperation, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
        {
            // A null opConfiguration falls back to the factory's defaults. The as cast yields null
            // when the result is not a timer configuration, and then both fields keep
            // default(TimerOperationType) and TimeSpan.Zero.
            var config = (opConfiguration ?? operationConfigurationFactory.GetConfiguration(OperationPrimitive.TimerOperation)) as ITimerOperationConfiguration;
            if (config != null)
            {
                // Assigning through the setters, not the fields, raises the radio-button and
                // timeout notifications.
                TimerOperationType = config.TimerOperationType;
                Timeout = config.Timeout;
            }
        }

        /// <summary>
        /// The setter notifies even when the value is unchanged. It raises notices only for the
        /// three boolean views, not for TimerOperationType itself.
        /// </summary>
        public TimerOperationType TimerOperationType
        {
            get => _type;
            set
            {
                _type = value;
                NotifyTimerTypeChanged();
            }
        }

        /// <summary>
        /// Radio-button style binding: true selects Set; a false written by an unchecked button
        /// is ignored.
        /// </summary>
        public bool Set
        {
            get => _type == TimerOperationType.Set;
            set
            {
                if (!value) return;
                _type = TimerOperationType.Set;
                NotifyTimerTypeChanged();
            }
        }

        public bool Reset
        {
            get => _type == TimerOperationType.Reset;
            set
            {
                if (!value) return;
                _type = TimerOperationType.Reset;
                NotifyTimerTypeChanged();
            }
        }

        public bool CheckExpired
        {
            get => _type == TimerOperationType.CheckExpired;
            set
            {
                if (!value) return;
                _type = TimerOperationType.CheckExpired;
                NotifyTimerTypeChanged();
            }
        }

        /// <summary>
        /// All three are raised because choosing one option clears the other two. For example,
        /// switching from Set to Reset turns Set from true to false and Reset from false to true.
        /// </summary>
        private void NotifyTimerTypeChanged()
        {
            NotifyPropertyChanged(nameof(Set));
            NotifyPropertyChanged(nameof(Reset));
            NotifyPropertyChanged(nameof(CheckExpired));
        }

        public TimeSpan Timeout
        {
            get => _timeout;
            set
            {
                // Unlike the type setter, an equal value is skipped and no notification fires.
                if (value == _timeout) return;
                _timeout = value;
                NotifyPropertyChanged();
            }
        }

        public override bool HasChanges
        {
            get
            {
                var hasChanges = false;

                var config = Configuration as ITimerOperationConfiguration;
                if (config != null)
                {
                    // Example: Configuration holds Reset with 5 s and the user picks CheckExpired,
                    // so the result is true even though the timeout matches. When Configuration is
                    // not a timer configuration, only base.HasChanges decides.
                    if (TimerOperationType != config.TimerOperationType || Timeout != config.Timeout)
                        hasChanges = true;
                }
                return base.HasChanges || hasChanges;
            }
        }

        public override void Cancel()
        {
            // The base runs first, then the fields are restored through the setters so bound radio
            // buttons and the timeout field refresh.
            base.Cancel();

            var config = Configuration as ITimerOperationConfiguration;
            if (config != null)
            {
                TimerOperationType = config.TimerOperationType;
                Timeout = config.Timeout;
            }
        }

        public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            // Replacing Configuration makes the new values the baseline, so the next HasChanges
            // reports only base changes.
            Configuration = OperationConfigurationFactory.CreateTimerOperationConfiguration(Alias, id, nextId, TimerOperationType, Timeout);
            return Configuration;
        }
    }
}
