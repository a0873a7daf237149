/*
 * Edits the cancel-on-roller-knock step, whose one setting, MaxRollerKnocks, is shown as the
 * maximum number of travel ID mismatches per job. The constructor reads it from the passed
 * configuration or from the factory's configuration for this primitive; when neither matches, it
 * stays 0. HasChanges compares the count with Configuration, and Cancel restores it only when
 * something changed. CreateConfiguration builds a new configuration from the count and stores it
 * as the baseline.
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

namespace Cyclone.UserInterface.ViewModels.Primitives
{
    public class CancelOnRollerKnockViewModel : PrimitiveViewModel, ICancelOnRollerKnock
    {
        private int _maxRollerKnocks;

        public CancelOnRollerKnockViewModel(CancellationTokenSource tokenSource,
            IOperationConfigurationFactory operationConfigurationFactory,
            IOperationConfiguration opConfiguration = null, IDragCanvas dragCanvas = null)
            : base(OperationPrimitive.CancelOnRollerKnock, tokenSource, operationConfigurationFactory, opConfiguration,
                dragCanvas)
        {
            // A passed configuration of another type casts to null and leaves the count at 0; the
            // factory is consulted only when nothing is passed.
            var configuration = (opConfiguration == null
                ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.CancelOnRollerKnock) as ICancelOnRollerKnockConfiguration
                : opConfiguration as ICancelOnRollerKnockConfiguration);
            if (configuration != null)
            {
                MaxRollerKnocks = configuration.MaxRollerKnocks;
            }
        }

        [DisplayName("Max # travel ID mismatches (per job)")]
        public int MaxRollerKnocks
        {
            get => _maxRollerKnocks;
            set
            {
                _maxRollerKnocks = value;
                // An empty name refreshes every binding, not just this property.
                NotifyPropertyChanged(string.Empty);
            }
        }

        public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            // The new configuration replaces Configuration, so HasChanges compares against it from
            // now on.
            Configuration = OperationConfigurationFactory.CreateCancelOnRollerKnockConfiguration(Alias, id, nextId,
                MaxRollerKnocks);
            return Configuration;
        }

        public override bool HasChanges
        {
            get
            {
                // This starts true, so a Configuration that is missing or of another type always
                // counts as a change.
                var hasChanged = true;
                if (Configuration is ICancelOnRollerKnockConfiguration configuration)
                {
                    hasChanged = (MaxRollerKnocks != configuration.MaxRollerKnocks);
                }
                return base.HasChanges | hasChanged;
            }
        }

        public override void Cancel()
        {
            // When there are no changes, both base.Cancel and the restore are skipped.
            if (HasChanges)
            {
                base.Cancel();
                var configuration = Configuration as ICancelOnRollerKnockConfiguration;
                if (configuration != null)
                {
                    // Writing through the setter raises the notification for the restored count.
                    MaxRollerKnocks = configuration.MaxRollerKnocks;
                }
            }
        }
    }
}
