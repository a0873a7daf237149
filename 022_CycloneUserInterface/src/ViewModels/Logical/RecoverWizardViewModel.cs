/*
 * Holds the editable settings of a recover-wizard step: a prompt text, a response timeout and one
 * of the PromptToContinueBlockingType values. Settings come from the configuration passed in, or
 * from the factory's default for this primitive, and are edited through bound properties.
 * HasChanges checks the fields against the stored Configuration, Cancel restores them from it, and
 * CreateConfiguration builds a fresh configuration that then serves as the new baseline.
 */
namespace Cyclone.UserInterface.ViewModels.Logical
{
    using Common.Business.Interfaces.Factories;
    using Common.Business.Operations;
    using Common.Business;
    using Common.Business.Interfaces.Configuration.Logical;
    using Common.Business.Interfaces.Configuration.Operation;
    using Common.Services;
    using Interfaces;
    using Interfaces.Logical;
    using System;

    public class RecoverWizardViewModel : LogicalViewModel, IRecoverWizardViewModel
    {
        private string _prompt;
        private TimeSpan _timeout;
        /// <summary>
        /// Shared by the six bool views below; each one reports true only when this field holds its
        /// value.
        /// </summary>
        private PromptToContinueBlockingType _blockingType;

        public RecoverWizardViewModel(IOperationConfigurationFactory operationConfigurationFactory, IOperationConfiguration opConfiguration = null, IDragCanvas dragCanvas = null)
            : base(OperationPrimitive.RecoverWizard, operationConfigurationFactory, opConfiguration, dragCanvas)
        {
            // Prefers the configuration handed in and falls back to the factory default; a
            // configuration of another type is treated as none.
            var configuration = opConfiguration == null ? operationConfigurationFactory.GetLogicalConfiguration(OperationPrimitive.RecoverWizard) as IRecoverWizardConfiguration : opConfiguration as IRecoverWizardConfiguration;
            // Used only if no usable configuration is found, in which case the timeout remains
            // TimeSpan.Zero and the blocking type its enum default.
            SelectedPrompt = UserPrompts.WizardRecoveryFailed.ToString();
            if (configuration != null)
            {
                SelectedPrompt = configuration.Prompt;
                Timeout = configuration.Timeout;
                PromptToContinueBlockingType = configuration.PromptToContinueBlockingType;
            }
        }
        #region Public Properties

        /// <summary>
        /// The prompt to use for recovering from a wizard failure.
        /// </summary>
        public string SelectedPrompt
        {
            get => _prompt;
            set
            {
                _prompt = value;
                NotifyPropertyChanged(string.Empty, nameof(SelectedPrompt));
            }
        }

        /// <summary>
        /// Assigning the enum refreshes all six bool views at once so bindings stay consistent.
        /// </summary>
        public PromptToContinueBlockingType PromptToContinueBlockingType
        {
            get => _blockingType;
            set
            {
                _blockingType = value;
                NotifyBlockingTypeChanged();
            }
        }

        /// <summary>
        /// Any assignment, true or false, selects this setter's blocking type; the getter compares
        /// _blockingType with that value.
        /// </summary>
        public bool BlockingOkOnly
        {
            get => _blockingType == PromptToContinueBlockingType.BlockingOkOnly;
            set
            {
                _blockingType = PromptToContinueBlockingType.BlockingOkOnly;
                NotifyBlockingTypeChanged();
            }
        }
        public bool BlockingCancelOnly
        {
            get => _blockingType == PromptToContinueBlockingType.BlockingCancelOnly;
            set
            {
                _blockingType = PromptToContinueBlockingType.BlockingCancelOnly;
                NotifyBlockingTypeChanged();
            }
        }

        public bool BlockingOkAndCancel
        {
            get => _blockingType == PromptToContinueBlockingType.BlockingOkAndCancel;
            set
            {
                _blockingType = PromptToContinueBlockingType.BlockingOkAndCancel;
                NotifyBlockingTypeChanged();
            }
        }

        public bool NonBlockingNoOkNoCancel
        {
            get => _blockingType == PromptToContinueBlockingType.NonBlockingNoOkNoCancel;
            set
            {
                _blockingType = PromptToContinueBlockingType.NonBlockingNoOkNoCancel;
                NotifyBlockingTypeChanged();
            }
        }

        public bool NonBlockingOkOnly
        {
            get => _blockingType == PromptToContinueBlockingType.NonBlockingOkOnly;
            set
            {
                _blockingType = PromptToContinueBlockingType.NonBlockingOkOnly;
                NotifyBlockingTypeChanged();
            }
        }

        public bool NonBlockingCancelOnly
        {
            get => _blockingType == PromptToContinueBlockingType.NonBlockingCancelOnly;
            set
            {
                _blockingType = PromptToContinueBlockingType.NonBlockingCancelOnly;
                NotifyBlockingTypeChanged();
            }
        }

        /// <summary>
        /// All six views are notified because a change always affects more than one of them.
        /// </summary>
        private void NotifyBlockingTypeChanged()
        {
            NotifyPropertyChanged(nameof(BlockingOkOnly));
            NotifyPropertyChanged(nameof(BlockingCancelOnly));
            NotifyPropertyChanged(nameof(BlockingOkAndCancel));
            NotifyPropertyChanged(nameof(NonBlockingNoOkNoCancel));
            NotifyPropertyChanged(nameof(NonBlockingOkOnly));
            NotifyPropertyChanged(nameof(NonBlockingCancelOnly));
        }

        /// <summary>
        /// The timeout for the user to select a response.
        /// </summary>
        public TimeSpan Timeout
        {
            get => _timeout;
            set
            {
                // Assigning the current value returns early without notification; the prompt
                // setter, by contrast, notifies every time.
                if (value == _timeout) return;
                _timeout = value;
                NotifyPropertyChanged(string.Empty, nameof(Timeout));
            }
        }

        /// <inheritdoc />
        public override bool HasChanges
        {
            get
            {
                var hasChanges = false;
                // Without a wizard-recovery configuration, only the base class decides whether
                // there are changes.
                if (Configuration is IRecoverWizardConfiguration configuration)
                {
                    // Prompt text (ordinal comparison), timeout and blocking type are each
                    // compared; one difference is enough.
                    if (_prompt != configuration.Prompt ||
                        _timeout != configuration.Timeout ||
                        PromptToContinueBlockingType != configuration.PromptToContinueBlockingType)
                        hasChanges = true;
                }

                return base.HasChanges || hasChanges;
            }
        }
        public override void Cancel()
        {
            // Resets base state before copying prompt, blocking type and timeout back through
            // their setters, which raise the change notifications.
            base.Cancel();

            if (Configuration is IRecoverWizardConfiguration configuration)
            {
                SelectedPrompt = configuration.Prompt;
                PromptToContinueBlockingType = configuration.PromptToContinueBlockingType;
                Timeout = configuration.Timeout;
                NotifyPropertyChanged(string.Empty, nameof(Cancel));
                NotifyBlockingTypeChanged();
            }
        }
        #endregion

        /// <inheritdoc />
        public IOperationConfiguration CreateConfiguration(int id, int nextOperationId)
        {
            // Stored as Configuration, so it becomes the reference for HasChanges and the source
            // for Cancel.
            Configuration = OperationConfigurationFactory.CreateRecoverWizardConfiguration(Alias, id, nextOperationId, SelectedPrompt, PromptToContinueBlockingType, Timeout);

            return Configuration;
        }
    }
}
