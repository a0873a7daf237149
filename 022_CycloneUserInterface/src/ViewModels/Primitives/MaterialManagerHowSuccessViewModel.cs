/*
 * Edits a primitive with no editable fields of its own, so its change tracking rests on the base
 * class. The constructor resolves the given configuration, or the factory default for
 * MaterialManagerHowSuccess. CreateConfiguration builds a new configuration from Alias and the two
 * ids, and stores it as Configuration.
 */
using Cyclone.UserInterface.Interfaces;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;
using System.Threading;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
    public class MaterialManagerHowSuccessViewModel : PrimitiveViewModel, IMaterialManagerHowSuccess
    {
        public MaterialManagerHowSuccessViewModel(CancellationTokenSource tokenSource, IOperationConfigurationFactory operationConfigurationFactory,
                                                     IOperationConfiguration opConfiguration, IDragCanvas dragCanvas = null)
            : base(OperationPrimitive.MaterialManagerHowSuccess, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
        {
            IMaterialManagerHowSuccessConfiguration configuration = ((opConfiguration == null) ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.MaterialManagerHowSuccess) : opConfiguration)
                   as IMaterialManagerHowSuccessConfiguration;

            if (configuration != null)
            {
            }
        }

        public override bool HasChanges
        {
            get
            {
                bool numberOfIterationsChanged = false;

                IMaterialManagerHowSuccessConfiguration configuration = Configuration as IMaterialManagerHowSuccessConfiguration;

                if (configuration != null)
                {
                }

                // The local flag stays false, so the result equals base.HasChanges.
                return base.HasChanges || numberOfIterationsChanged;
            }
        }

        public override void Cancel() 
        {
            // base.Cancel runs here without first checking HasChanges.
            base.Cancel();

            IMaterialManagerHowSuccessConfiguration configuration = Configuration as IMaterialManagerHowSuccessConfiguration;

            if (configuration != null)
            {
            }
        }

        public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            // Only Alias and the two ids go to the factory. The id defaults are 1 and -1.
            Configuration = OperationConfigurationFactory.CreateMaterialManagerHowSuccessConfiguration(Alias, id, nextId);
            return Configuration;
        }    
    }
}
