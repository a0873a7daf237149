/*
 * Edits a SaveExpectedMaterial step through two flags: whether to use the error module id, and
 * whether to set cleansers in all expected materials. NoErrorRecovery is the inverse of the first
 * flag and is renotified from that flag's setter. The values are loaded from the given
 * configuration or the default one and written out by CreateConfiguration. HasChanges compares
 * them against Configuration, and Cancel restores them from it.
 */
using System.Threading;
using Common.Business;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Interfaces.Primitives;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
    // Droplet: ID111
    public class SaveExpectedMaterialViewModel : PrimitiveViewModel, ISaveExpectedMaterialViewModel
    {
        private bool _useErrorModuleId;
        private bool _setCleansersInAllExpectedMaterials;

        public SaveExpectedMaterialViewModel(CancellationTokenSource tokenSource, IOperationConfigurationFactory operationConfigurationFactory, IOperationConfiguration opConfiguration = null, IDragCanvas dragCanvas = null) : base(OperationPrimitive.SaveExpectedMaterial, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
        {
            var config = opConfiguration == null ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.SaveExpectedMaterial) as ISaveExpectedMaterialConfiguration : opConfiguration as ISaveExpectedMaterialConfiguration;

            if (config != null)
            {
                // The fields are written directly, so no change notifications are raised during
                // construction.
                _useErrorModuleId = config.UseErrorModuleId;
                _setCleansersInAllExpectedMaterials = config.SetCleansersInAllExpectedMaterials;
            }
        }

        public bool UseErrorModuleId
        {
            get
            {
                return _useErrorModuleId;
            }
            set
            {
                _useErrorModuleId = value;
                NotifyPropertyChanged(string.Empty, "UseErrorModuleId");
                // NoErrorRecovery has no backing field of its own, so a binding to it learns of
                // the change only through this notification.
                NotifyPropertyChanged("NoErrorRecovery", "UseErrorModuleId");
            }
        }

        public bool NoErrorRecovery
        {
            get { return !_useErrorModuleId; }
        }

        public bool SetCleansersInAllExpectedMaterials
        {
            get
            {
                return _setCleansersInAllExpectedMaterials;
            }
            set
            {
                _setCleansersInAllExpectedMaterials = value;
                NotifyPropertyChanged(string.Empty, "SetCleansersInAllExpectedMaterials");
            }
        }

        public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            Configuration = OperationConfigurationFactory.CreateSaveExpectedMaterialConfiguration(Alias, id, nextId, _useErrorModuleId, _setCleansersInAllExpectedMaterials);
            return Configuration;
        }

        public override void Cancel()
        {
            base.Cancel();

            var configuration = Configuration as ISaveExpectedMaterialConfiguration;
            if (configuration != null)
            {
                // The fields are restored directly. After that, a single notification named Cancel
                // is raised rather than one for each property name.
                _useErrorModuleId = configuration.UseErrorModuleId;
                _setCleansersInAllExpectedMaterials = configuration.SetCleansersInAllExpectedMaterials;
                NotifyPropertyChanged(string.Empty, "Cancel");
            }
        }

        public override bool HasChanges
        {
            get
            {
                bool dirty = false;

                var configuration = Configuration as ISaveExpectedMaterialConfiguration;
                if (configuration != null)
                {
                    // A difference in either flag marks the state dirty. The else-if only skips
                    // the second comparison once the first one has already differed.
                    if (_useErrorModuleId != configuration.UseErrorModuleId)
                        dirty = true;
                    else if(_setCleansersInAllExpectedMaterials != configuration.SetCleansersInAllExpectedMaterials)
                    {
                        dirty = true;
                    }
                }


                return base.HasChanges || dirty;
            }
        }
    }
}
