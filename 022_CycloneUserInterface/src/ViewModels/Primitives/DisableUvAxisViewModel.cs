/*
 * View model for the DisableUvAxis primitive, with no settings of its own. The constructor passes
 * the primitive kind, the token source, the factory and the optional configuration and drag canvas
 * on to the base class.
 */
using System.Threading;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Factories;
using Common.Business.Operations;
using Cyclone.UserInterface.Interfaces;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
    public class DisableUvAxisViewModel : PrimitiveViewModel
    {
        public DisableUvAxisViewModel(CancellationTokenSource tokenSource,
            IOperationConfigurationFactory operationConfigurationFactory,
            IOperationConfiguration opConfiguration = null, IDragCanvas dragCanvas = null)
            : base(OperationPrimitive.DisableUvAxis, tokenSource, operationConfigurationFactory, opConfiguration,
                dragCanvas)
        {
        }

        public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            // Creates the disable-axis configuration from the alias and the ids, and keeps it in
            // Configuration as well as returning it.
            Configuration = OperationConfigurationFactory.CreateDisableAxisConfiguration(OperationPrimitive.DisableUvAxis, Alias, id, nextId);
            return Configuration;
        }
    }
}
