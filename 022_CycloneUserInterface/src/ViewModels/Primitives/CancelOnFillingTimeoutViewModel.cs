/*
 * Edits the cancel-on-filling-timeout step, whose one setting is the maximum number of filling
 * timeout errors allowed per job. The constructor loads that count from the passed configuration
 * or from the factory's configuration for this primitive; otherwise it stays 0. HasChanges
 * compares the count with Configuration. Cancel restores it only when there are changes.
 * CreateConfiguration builds a new configuration from the count and makes it the new baseline.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Interfaces.Operations;
using Cyclone.UserInterface.Interfaces.Primitives;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
    public class CancelOnFillingTimeoutViewModel : PrimitiveViewModel, ICancelOnFillingTimeoutViewModel, ICancelOnFillingTimeout
    {
        private int _maxFillingTimeouts;

        public CancelOnFillingTimeoutViewModel(CancellationTokenSource tokenSource,
            IOperationConfigurationFactory operationConfigurationFactory, 
            IOperationConfiguration opConfiguration = null, IDragCanvas dragCanvas = null)
            : base(OperationPrimitive.CancelOnFillingTimeout, tokenSource, operationConfigurationFactory, opConfiguration,
                dragCanvas)
        {
            ICancelOnFillingTimeoutConfiguration configuration;
            // A passed configuration is preferred. If it has another type, the cast gives null and
            // the factory's configuration is not tried.
            configuration = (opConfiguration == null ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.CancelOnFillingTimeout) as ICancelOnFillingTimeoutConfiguration : opConfiguration as ICancelOnFillingTimeoutConfiguration);
            if (configuration != null)
            {
                MaxFillingTimeouts = configuration.MaxFillingTimeouts;
            }
        }

        [DisplayName("Max # Filling Timeout errors (per job)")]
        public int MaxFillingTimeouts
        {
            get => _maxFillingTimeouts;
            set
            {
                _maxFillingTimeouts = value;
                // An empty name asks every binding on this view model to refresh.
                NotifyPropertyChanged(string.Empty);
            }
        }

        public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            // Assigning Configuration means HasChanges compares against this count from now on.
            Configuration = OperationConfigurationFactory.CreateCancelOnFillingTimeoutConfiguration(Alias,id, nextId, MaxFillingTimeouts);
            return Configuration;
        }

        public override bool HasChanges
        {
            get
            {
                // This starts true, so when Configuration is not a filling-timeout configuration
                // the step reports changes. For example, a count of 3 with no matching
                // Configuration gives true.
                var hasChanged = true;
                if (Configuration is ICancelOnFillingTimeoutConfiguration configuration)
                {
                    hasChanged = (MaxFillingTimeouts != configuration.MaxFillingTimeouts);
                }
                return base.HasChanges | hasChanged;
            }
        }

        public override void Cancel()
        {
            // Cancel does nothing, including the base reset, when HasChanges is false.
            if (HasChanges)
            {
                base.Cancel();
                var configuration = Configuration as ICancelOnFillingTimeoutConfiguration;
                if (configuration != null)
                {
                    // The count is restored through the setter so that bindings are notified.
                    MaxFillingTimeouts = configuration.MaxFillingTimeouts;
                }
            }
        }
    }
}
