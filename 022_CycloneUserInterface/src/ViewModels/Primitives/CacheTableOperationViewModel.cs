/*
 * Edits the cache table operation step, which chooses between Clear and Commit. The choice is
 * stored once and shown both as CacheTableOperationMode and as two bool properties that act as a
 * radio pair. The constructor loads the mode from the passed configuration or from the factory's
 * configuration for this primitive; otherwise the enum's default value stays. HasChanges compares
 * the mode with Configuration, and Cancel restores it. CreateConfiguration turns the current mode
 * into a new configuration, which becomes the baseline.
 */
using System.Runtime.CompilerServices;
using System.Threading;
using Common.Business;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;
using Cyclone.UserInterface.Interfaces;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
    public class CacheTableOperationViewModel : PrimitiveViewModel, ICacheTableOperation
    {
        /// <summary>
        /// This field is shared by Clear, Commit and CacheTableOperationMode. Each bool reads true
        /// only when the field holds the mode it names.
        /// </summary>
        private CacheTableOperationMode _selectedCacheTableOperationMode;

        public CacheTableOperationViewModel(CancellationTokenSource tokenSource,
            IOperationConfigurationFactory operationConfigurationFactory, IOperationConfiguration opConfiguration,
            IDragCanvas dragCanvas = null)
            : base(OperationPrimitive.CacheTableOperation, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
        {
            var configuration = (opConfiguration == null
                ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.CacheTableOperation) as ICacheTableOperationConfiguration
                : opConfiguration as ICacheTableOperationConfiguration);
            // Without a matching configuration the field keeps the default value of its enum type.
            if (configuration != null)
            {
                CacheTableOperationMode = configuration.CacheTableOperationMode;
            }
        }

        public CacheTableOperationMode CacheTableOperationMode
        {
            get => _selectedCacheTableOperationMode;
            set
            {
                _selectedCacheTableOperationMode = value;
                NotifyPropertyChanged(CacheTableOperationMode.ToString());
            }
        }

        public bool Clear
        {
            get => (_selectedCacheTableOperationMode == CacheTableOperationMode.Clear);
            set
            {
                // The incoming value is ignored, so writing true or false both select Clear.
                // NotifyModeChanged then refreshes both bools, so Commit now reads false.
                _selectedCacheTableOperationMode = CacheTableOperationMode.Clear;
                NotifyModeChanged();
            }
        }

        public bool Commit
        {
            get => (_selectedCacheTableOperationMode == CacheTableOperationMode.Commit);
            set
            {
                // Any write selects Commit, in the same way as Clear.
                _selectedCacheTableOperationMode = CacheTableOperationMode.Commit;
                NotifyModeChanged();
            }
        }

        /// <summary>
        /// Both names are raised because switching the mode changes the value of both bools at
        /// once.
        /// </summary>
        private void NotifyModeChanged()
        {
            NotifyPropertyChanged("Clear", "NotifyModeChanged");
            NotifyPropertyChanged("Commit", "NotifyModeChanged");
        }

        public override bool HasChanges
        {
            get
            {
                var hasChanged = false;
                if (Configuration is ICacheTableOperationConfiguration configuration)
                {
                    hasChanged = (_selectedCacheTableOperationMode != configuration.CacheTableOperationMode);
                }
                // With no matching Configuration, hasChanged stays false and base.HasChanges alone
                // decides.
                return base.HasChanges | hasChanged;
            }
        }

        public override void Cancel()
        {
            base.Cancel();
            var configuration = Configuration as ICacheTableOperationConfiguration;
            if (configuration != null)
            {
                // The mode is restored through the property setter rather than the field, so a
                // change notification is raised.
                CacheTableOperationMode = configuration.CacheTableOperationMode;
            }
        }

        public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            // Assigning Configuration makes the current mode the new baseline for HasChanges and
            // Cancel.
            Configuration = OperationConfigurationFactory.CreateCacheTableOperationConfiguration(
                Alias, id, nextId, CacheTableOperationMode);
            return Configuration;
        }
    }
}
