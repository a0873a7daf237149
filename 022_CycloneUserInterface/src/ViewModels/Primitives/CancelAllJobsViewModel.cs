/*
 * Edits the cancel-all-jobs step, whose setting is a default error-termination mode. The mode is
 * kept as the name string of an ErrorTerminationDefaultMode value, and TerminationModes supplies
 * the list of all names to pick from. The constructor starts with the text "Error Termination" and
 * swaps in the configured mode's name when the passed configuration or the factory's configuration
 * matches. HasChanges parses the string back to the enum to compare it, Cancel restores the name,
 * and CreateConfiguration passes the string to the factory.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Threading;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;
using Common.Services;
using Cyclone.UserInterface.Interfaces;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
    public class CancelAllJobsViewModel : PrimitiveViewModel, ICancelAllJobs
    {
        private string _selectedErrTerminationMode;

        public CancelAllJobsViewModel(CancellationTokenSource tokenSource,
            IOperationConfigurationFactory operationConfigurationFactory,
            IOperationConfiguration opCconfiguration,
            IDragCanvas dragCanvas = null)
            : base(OperationPrimitive.CancelAllJobs, tokenSource, operationConfigurationFactory,
                opCconfiguration, dragCanvas)
        {
            // This initial text is kept when no configuration matches.
            ErrorTermination = "Error Termination";
            var configuration = (opCconfiguration == null
                ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.CancelAllJobs) as ICancelAllJobsConfiguration
                : opCconfiguration as ICancelAllJobsConfiguration);
            if (configuration != null)
            {
                // Enum.GetName returns null for a value with no named member, and ErrorTermination
                // would then be null.
                ErrorTermination = Enum.GetName(typeof(ErrorTerminationDefaultMode),
                    configuration.ErrorDefaultTermination);
            }
        }

        public string ErrorTermination
        {
            get => _selectedErrTerminationMode;
            set
            {
                _selectedErrTerminationMode = value;
                NotifyPropertyChanged(string.Empty);
            }
        }

        public ObservableCollection<string> TerminationModes
        {
            // A new collection is built from the enum names on every read, so changes made to a
            // returned collection are not kept.
            get => new ObservableCollection<string>(Enum.GetNames(typeof(ErrorTerminationDefaultMode)));
        }

        public override bool HasChanges
        {
            get
            {
                // This starts false, so with no matching Configuration only base.HasChanges
                // decides. A name that does not parse, such as null, counts as a change.
                var hasChanged = false;
                if (Configuration is ICancelAllJobsConfiguration configuration)
                {
                    // Compared as values: GetName may give another name of the same mode.
                    if (!Enum.TryParse(_selectedErrTerminationMode, out ErrorTerminationDefaultMode selected) ||
                        selected != configuration.ErrorDefaultTermination)
                        hasChanged = true;
                }
                return base.HasChanges | hasChanged;

            }
        }

        public override void Cancel()
        {
            base.Cancel();
            var configuration = Configuration as ICancelAllJobsConfiguration;
            if (configuration != null)
            {
                // The stored enum value is turned back into its name so it matches one entry of
                // TerminationModes.
                ErrorTermination = Enum.GetName(typeof(ErrorTerminationDefaultMode), configuration.ErrorDefaultTermination);
            }
        }

        public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            // The factory receives the name string, not the enum value.
            Configuration = OperationConfigurationFactory.CreateCancelAllJobsConfiguration(Alias,
                id, nextId, _selectedErrTerminationMode);
            return Configuration;
        }
    }
}
