/*
 * View model for the UpdateFwParametersFromDb primitive, which has no settings of its own.
 * HasChanges reduces to base.HasChanges and Cancel to base.Cancel. CreateConfiguration passes only
 * Alias and the chain ids to the factory and keeps the result as Configuration.
 */
using System.Threading;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;
using Cyclone.UserInterface.Interfaces;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
    public class UpdateFwParametersFromDbViewModel : PrimitiveViewModel, IUpdateFwParametersFromDb
    {
        public UpdateFwParametersFromDbViewModel(CancellationTokenSource tokenSource, IOperationConfigurationFactory operationConfigurationFactory, IOperationConfiguration opConfiguration, IDragCanvas dragCanvas = null)
                    : base(OperationPrimitive.UpdateFwParametersFromDb, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
        {
            // A null opConfiguration falls back to the factory's configuration for this primitive
            // type.
            var config = (opConfiguration ?? operationConfigurationFactory.GetConfiguration(OperationPrimitive.UpdateFwParametersFromDb)) as IUpdateFwParametersFromDbConfiguration;
            if (config != null)
            {
            }
        }
        public override bool HasChanges
        {
            get
            {
                var hasChanges = false;

                var config = Configuration as IUpdateFwParametersFromDbConfiguration;
                if (config != null)
                {
                }
                // hasChanges stays false here, so the result always equals base.HasChanges.
                return base.HasChanges || hasChanges;
            }
        }

        public override void Cancel()
        {
            base.Cancel();

            var config = Configuration as IUpdateFwParametersFromDbConfiguration;
            if (config != null)
            {
            }
        }

        public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            // The returned object replaces Configuration and becomes what later HasChanges and
            // Cancel calls see.
            Configuration = OperationConfigurationFactory.CreateUpdateFwParametersFromDbConfiguration(Alias, id, nextId);
            return Configuration;
        }
    }
}
