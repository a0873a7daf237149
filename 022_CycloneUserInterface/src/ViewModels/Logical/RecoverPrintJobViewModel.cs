/*
 * Holds the editable settings of a recover-print-job step: a prompt text, a response timeout and
 * one of the PromptToContinueBlockingType values. Values start from the configuration passed in,
 * or from the factory's logical default when none is given, and are then edited through bound
 * properties. HasChanges compares the fields with the stored Configuration, and Cancel copies that
 * configuration back into them. CreateConfiguration builds a new configuration from the fields and
 * stores it as the baseline for later comparisons.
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

    public class RecoverPrintJobViewModel : LogicalViewModel, IRecoverPrintJobViewModel
    {
        private string _prompt;
        private TimeSpan _timeout;
        /// <summary>
        /// The six bool properties below all read this one field, so at most one of them is true at
        /// a time.
        /// </summary>
        private PromptToContinueBlockingType _blockingType;

        public RecoverPrintJobViewModel(IOperationConfigurationFactory operationConfigurationFactory, IOperationConfiguration opConfiguration = null, IDragCanvas dragCanvas = null)
            : base(OperationPrimitive.RecoverPrintJob, operationConfigurationFactory, opConfiguration, dragCanvas)
        {
            // Uses the passed configuration when there is one and otherwise asks the factory for
            // this primitive's default; a result of another type becomes null through the as cast.
            var configuration = opConfiguration == null ? operationConfigurationFactory.GetLogicalConfiguration(OperationPrimitive.RecoverPrintJob) as IRecoverPrintJobConfiguration : opConfiguration as IRecoverPrintJobConfiguration;
            // This default prompt survives only when no usable configuration was found; in that
            // case Timeout stays TimeSpan.Zero and the blocking type keeps the enum's default
            // value.
            SelectedPrompt = UserPrompts.PrintJobRecoveryFailed.ToString();
            if (configuration != null)
            {
                SelectedPrompt = configuration.Prompt;
                Timeout = configuration.Timeout;
                PromptToContinueBlockingType = configuration.PromptToContinueBlockingType;
            }
        }
        #region Public Properties

        /// <summary>
        /// The prompt to use for recovering from a print failure.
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
        /// Setting the enum raises notifications for all six bool views, so radio-style bindings
        /// refresh together.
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
        /// Each of these six setters selects its own blocking type whatever bool is assigned, so
        /// assigning false still switches to it; the getter is true only while _blockingType equals
        /// that value.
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
        /// Notifies every bool view, because a new type turns one view on and another off.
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
                // An equal value is ignored and raises no notification, unlike SelectedPrompt,
                // which notifies on every set.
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
                // Only a configuration of this type is compared; with any other, the result is
                // just the base class's check.
                if (Configuration is IRecoverPrintJobConfiguration configuration)
                {
                    // A difference in the prompt (ordinal string comparison), the timeout or the
                    // blocking type marks the step as changed.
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
            // Base state is reset first, then the three fields are copied back from Configuration
            // through their setters so the bindings see the restored values.
            base.Cancel();

            if (Configuration is IRecoverPrintJobConfiguration configuration)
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
            // The new configuration replaces Configuration and becomes what HasChanges compares
            // against and Cancel restores from.
            Configuration = OperationConfigurationFactory.CreateRecoverPrintJobConfiguration(Alias, id, nextOperationId, SelectedPrompt,PromptToContinueBlockingType, _timeout);

            return Configuration;
        }
    }
}
