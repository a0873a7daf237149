/*
 * Edits a SaveMrwStatusSnapShot step whose update type is either Begin or Progress, held as two
 * booleans. Only IsUpdateTypeBegin is persisted. IsUpdateTypeProgress is set to its inverse in the
 * constructor and in Cancel. HasChanges compares the Begin flag alone against Configuration, and
 * CreateConfiguration writes that flag out.
 */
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
    public class SaveMrwStatusSnapShotViewModel : PrimitiveViewModel, ISaveMrwStatusSnapShot
    {
        private bool _isUpdateTypeBegin;
        private bool _isUpdateTypeProgress;

        public bool IsUpdateTypeBegin { get => _isUpdateTypeBegin; set { _isUpdateTypeBegin = value; NotifyPropertyChanged(); } }

        public bool IsUpdateTypeProgress { get => _isUpdateTypeProgress; set { _isUpdateTypeProgress = value; NotifyPropertyChanged(); } }

        public SaveMrwStatusSnapShotViewModel(CancellationTokenSource tokenSource, IOperationConfigurationFactory operationConfigurationFactory, 
            IOperationConfiguration opConfiguration, IDragCanvas dragCanvas = null) : 
                base(OperationPrimitive.SaveMrwStatusSnapShot, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
        {
            var config = opConfiguration == null ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.SaveMrwStatusSnapShot) as ISaveMrwStatusSnapShotConfiguration : opConfiguration as ISaveMrwStatusSnapShotConfiguration;

            // Begin is the default when the configuration is missing or is not a snapshot
            // configuration. In that case Progress becomes false.
            IsUpdateTypeBegin = true;

            if (config != null)
            {
                IsUpdateTypeBegin = config.IsUpdateTypeBegin;
            }

            // Progress is derived from Begin only here and in Cancel. The Begin setter leaves
            // Progress untouched.
            IsUpdateTypeProgress = !IsUpdateTypeBegin;
        }

        public override bool HasChanges
        {
            get
            {
                var dirty = false;

                var configuration = Configuration as ISaveMrwStatusSnapShotConfiguration;
                if (configuration != null)
                {
                    // Only Begin is compared, so a change to Progress alone does not count as a
                    // change.
                    dirty = IsUpdateTypeBegin != configuration.IsUpdateTypeBegin;
                }

                return base.HasChanges || dirty;
            }
        }

        public override void Cancel()
        {
            base.Cancel();
            var configuration = Configuration as ISaveMrwStatusSnapShotConfiguration;
            if(configuration != null)
            {
                IsUpdateTypeBegin = configuration.IsUpdateTypeBegin;
                IsUpdateTypeProgress = !IsUpdateTypeBegin;
            }
        }

        public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            Configuration = OperationConfigurationFactory.CreateSaveMrwStatusSnapShotConfiguration(Alias, id, nextId, IsUpdateTypeBegin);
            return Configuration;
        }
    }
}
