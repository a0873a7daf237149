/*
 * Edits the settings of a prompt-to-continue step: the UserPrompts entry to show, the
 * ReadDisplayDataFromDb and GenerateDynamicArguments flags, a blocking type and a timeout. Values
 * start from the configuration passed in or, failing that, from the factory's default logical
 * configuration. HasChanges compares the edited values with Configuration and Cancel copies them
 * back. CreateConfiguration builds a new configuration from the fields and keeps it as
 * Configuration.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Common.Business;
using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Factories;
using Common.Business.Operations;
using Common.Services;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Interfaces.Logical;

namespace Cyclone.UserInterface.ViewModels.Logical
{
    public class PromptToContinueViewModel : LogicalViewModel, IPromptToContinueViewModel
    {
        #region Local variables

        private string _selectedPrompt;
        private bool _readDisplayDataFromDb;
        private bool _generateDynamicArguments; 
        /// <summary>
        /// Single backing value for PromptToContinueBlockingType and the six boolean views below,
        /// all of which read and write this field.
        /// </summary>
        private PromptToContinueBlockingType _blockingType;
        private TimeSpan _timeout;
        #endregion


        public PromptToContinueViewModel(IOperationConfigurationFactory operationConfigurationFactory,
            IOperationConfiguration opConfiguration = null, IDragCanvas dragCanvas =null)
            : base(OperationPrimitive.PromptToContinue, operationConfigurationFactory, opConfiguration, dragCanvas)
        {
            // A configuration of another type leaves config null, so every value except the prompt
            // keeps its default.
            IPromptToContinueConfiguration config;
            if (opConfiguration != null)
                config = opConfiguration as IPromptToContinueConfiguration;
            else
            {
                var c = operationConfigurationFactory.GetLogicalConfiguration(OperationPrimitive.PromptToContinue);
                config = c as IPromptToContinueConfiguration;
            }
            // The first UserPrompts name is the fallback. A configuration found above overwrites
            // it, even with null.
            SelectedPrompt = Prompts?.FirstOrDefault();
            if (config != null)
            {
                SelectedPrompt = config.Prompt;
                ReadDisplayDataFromDb = config.ReadDisplayDataFromDb;
                GenerateDynamicArguments = config.GenerateDynamicArguments; 
                PromptToContinueBlockingType = config.PromptToContinueBlockingType;
                Timeout = config.Timeout;
            }
        }

        /// <summary>
        /// A new collection is built from the enum's names on every read.
        /// </summary>
        public ObservableCollection<string> Prompts => new ObservableCollection<string>(Enum.GetNames(typeof(UserPrompts)));

        public string SelectedPrompt
        {
            get => _selectedPrompt;
            set
            {
                // Unlike the flags below, this setter notifies even when the value is unchanged.
                _selectedPrompt = value;
                NotifyPropertyChanged("", "SelectedPrompt");
            }
        }

        public bool ReadDisplayDataFromDb
        {
            get { return _readDisplayDataFromDb; }
            set
            {
                // Assigning the current value raises no notification.
                if (value == _readDisplayDataFromDb) return;
                _readDisplayDataFromDb = value;
                NotifyPropertyChanged("", "ReadDisplayDataFromDb");
            }
        } 

        public bool GenerateDynamicArguments
        {
            get { return _generateDynamicArguments; }
            set
            {
                if (value == _generateDynamicArguments) return;
                _generateDynamicArguments = value;
                NotifyPropertyChanged("", "GenerateDynamicArguments");
            }
        }

        public PromptToContinueBlockingType PromptToContinueBlockingType
        {
            get => _blockingType;
            set
            {
                _blockingType = value;
                // All six boolean views depend on this field, so all of them are refreshed.
                NotifyBlockingTypeChanged();
            }
        }



        /// <summary>
        /// Radio-style views of the blocking type. Each getter is true only for its own type, and
        /// any assignment, true or false, selects that type and refreshes all six.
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
        /// Raising every view lets the view update each one after the type changes, so exactly one
        /// reads true.
        /// </summary>
        private void NotifyBlockingTypeChanged()
        {
            NotifyPropertyChanged("BlockingOkOnly", "NotifyBlockingTypeChanged");
            NotifyPropertyChanged("BlockingCancelOnly", "NotifyBlockingTypeChanged");
            NotifyPropertyChanged("BlockingOkAndCancel", "NotifyBlockingTypeChanged");
            NotifyPropertyChanged("NonBlockingNoOkNoCancel", "NotifyBlockingTypeChanged");
            NotifyPropertyChanged("NonBlockingOkOnly", "NotifyBlockingTypeChanged");
            NotifyPropertyChanged("NonBlockingCancelOnly", "NotifyBlockingTypeChanged");
        }

        public TimeSpan Timeout
        {
            get { return _timeout; }
            set
            {
                // Equal values are ignored, so no notification is raised for them.
                if (value == _timeout) return;
                _timeout = value;
                NotifyPropertyChanged("", "Timeout");
            }
        }

        public override bool HasChanges
        {
            get
            {
                bool hasChanges = false;
                var config = Configuration as IPromptToContinueConfiguration;
                if (config != null)
                {
                    // Any of the five edited values differing from the saved configuration counts
                    // as a change. Without a prompt-to-continue configuration, only the base check
                    // applies.
                    if (SelectedPrompt != config.Prompt ||
                        PromptToContinueBlockingType != config.PromptToContinueBlockingType ||
                        Timeout != config.Timeout ||
                        ReadDisplayDataFromDb != config.ReadDisplayDataFromDb || GenerateDynamicArguments != config.GenerateDynamicArguments)
                        hasChanges = true; 
                }
                return base.HasChanges || hasChanges;
            }
        }

        public override void Cancel()
        {
            // The base cancel runs first, then the saved values are copied back. Without a
            // prompt-to-continue configuration, nothing is restored here.
            base.Cancel();
            var config = Configuration as IPromptToContinueConfiguration;
            if (config != null)
            {
                SelectedPrompt = config.Prompt;
                ReadDisplayDataFromDb = config.ReadDisplayDataFromDb;
                GenerateDynamicArguments = config.GenerateDynamicArguments;
                PromptToContinueBlockingType = config.PromptToContinueBlockingType;
                Timeout = config.Timeout;
                // The extra notifications refresh the view even where the equality-checked setters
                // stayed silent.
                NotifyPropertyChanged("", "Cancel");
                NotifyBlockingTypeChanged();
            }
        }

        public IOperationConfiguration CreateConfiguration(int id, int nextOperationId)
        {
            // Built from the backing fields. The new configuration replaces Configuration, so
            // later HasChanges and Cancel compare against it.
            Configuration = OperationConfigurationFactory.CreatePromptToContinueConfiguration(Alias, id,
                nextOperationId, _selectedPrompt, _readDisplayDataFromDb, _generateDynamicArguments, _blockingType, Timeout);
            return Configuration;
        }
    }
}
