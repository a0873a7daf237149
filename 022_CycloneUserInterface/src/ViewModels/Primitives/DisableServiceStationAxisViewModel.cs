/*
 * View model for the DisableServiceStationAxis primitive, which has no editable settings. The
 * constructor forwards the primitive kind, the token source and the factory, plus an optional
 * configuration and drag canvas, to the base. CreateConfiguration produces the configuration
 * through the shared disable-axis factory method.
 */
using System.Threading;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Factories;
using Common.Business.Operations;
using Cyclone.UserInterface.Interfaces;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
    public class DisableServiceStationAxisViewModel : PrimitiveViewModel
    {
        public DisableServiceStationAxisViewModel(CancellationTokenSource tokenSource,
            IOperationConfigurationFactory operationConfigurationFactory,
            IOperationConfiguration opConfiguration = null, IDragCanvas dragCanvas = null)
            : base(OperationPrimitive.DisableServiceStationAxis, tokenSource, operationConfigurationFactory, opConfiguration,
                dragCanvas)
        {
        }

        public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            // The returned configuration is the one just assigned, so the caller and Configuration
            // refer to the same result.
            Configuration = OperationConfigurationFactory.CreateDisableAxisConfiguration(OperationPrimitive.DisableServiceStationAxis, Alias, id, nextId);
            return Configuration;
        }
    }
}
