/*
 * Edits a yes/no prompt step: its title, the UserPrompts entry to show, a timeout and the
 * GenerateDynamicArguments flag. Values load from the passed or default configuration, and
 * HasChanges compares them with Configuration. Cancel restores them, and CreateConfiguration
 * builds a new configuration that takes separate yes and no operation ids.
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

    public class PromptYesNoViewModel : LogicalViewModel, IPromptYesNoViewModel
    {
        #region Local variables

        private string _prompt;
        private string _title; 
        private TimeSpan _timeout;
        private bool _generateDynamicArguments;
        #endregion


        public PromptYesNoViewModel(IOperationConfigurationFactory operationConfigurationFactory, IOperationConfiguration opConfiguration = null, IDragCanvas dragCanvas = null)
            : base(OperationPrimitive.PromptYesNo, operationConfigurationFactory, opConfiguration, dragCanvas)

        {
            // A configuration of another type leaves config null, and the values keep their
            // defaults.
            IPromptYesNoConfiguration config;
            if (opConfiguration != null)
                config = opConfiguration as IPromptYesNoConfiguration;
            else
            {
                var c = operationConfigurationFactory.GetLogicalConfiguration(OperationPrimitive.PromptYesNo);
                config = c as IPromptYesNoConfiguration;
            }
            // The first UserPrompts name is the fallback. A configuration overwrites it below,
            // along with the title, timeout and flag.
            SelectedPrompt = Prompts?.FirstOrDefault();

            if (config != null)
            {
                Title = config.Title;
                SelectedPrompt = config.Prompt;
                Timeout = config.Timeout;
                GenerateDynamicArguments = config.GenerateDynamicArguments;
            }
        }

        /// <summary>
        /// A new collection is built from the enum's names on every read.
        /// </summary>
        public ObservableCollection<string> Prompts => new ObservableCollection<string>(Enum.GetNames(typeof(UserPrompts)));

        public string SelectedPrompt
        {
            get { return _prompt; }
            set
            {
                _prompt = value;
                NotifyPropertyChanged("", "SelectedPrompt");
            }
        }

        public bool GenerateDynamicArguments
        {
            get { return _generateDynamicArguments; }
            set
            {
                // Assigning the current value raises no notification.
                if (value == _generateDynamicArguments) return;
                _generateDynamicArguments = value;
                NotifyPropertyChanged("", "GenerateDynamicArguments");
            }
        }

        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                NotifyPropertyChanged("", "Title");
            }
        }

        public TimeSpan Timeout
        {
            get { return _timeout; }
            set
            {
                // Equal timeouts are ignored, so no notification is raised for them.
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
                var config = Configuration as IPromptYesNoConfiguration;
                if (config != null)
                {
                    // Compares the backing fields directly; any of the four differing from the
                    // saved configuration is a change.
                    if (_prompt != config.Prompt ||
                        _timeout != config.Timeout ||
                        _title != config.Title || GenerateDynamicArguments != config.GenerateDynamicArguments)
                        hasChanges = true; 
                }
                return base.HasChanges || hasChanges;
            }
        }

        public override void Cancel()
        {
            // Without a yes/no configuration, only the base cancel runs.
            base.Cancel();
            var config = Configuration as IPromptYesNoConfiguration;
            if (config != null)
            {
                SelectedPrompt = config.Prompt;
                Title = config.Title;
                Timeout = config.Timeout;
                GenerateDynamicArguments = config.GenerateDynamicArguments;
            }
        }

        public IOperationConfiguration CreateConfiguration(int id, int yesOperationId, int noOperationId)
        {
            // The yes and no operation ids are passed separately. The result replaces
            // Configuration, so later HasChanges and Cancel compare against it.
            Configuration = OperationConfigurationFactory.CreatePromptYesNoConfiguration(Alias, id,
                yesOperationId, noOperationId, Title, _prompt, GenerateDynamicArguments, Timeout);
            return Configuration;
        }
    }
}
