/*
 * View model for the DisablePlatterAxis primitive, with no settings beyond those the base class
 * keeps. The constructor passes the primitive kind, the token source, the factory, the optional
 * configuration and the optional drag canvas to the base.
 */
using System.Threading;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Factories;
using Common.Business.Operations;
using Cyclone.UserInterface.Interfaces;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
    public class DisablePlatterAxisViewModel : PrimitiveViewModel
    {
        public DisablePlatterAxisViewModel(CancellationTokenSource tokenSource,
            IOperationConfigurationFactory operationConfigurationFactory,
            IOperationConfiguration opConfiguration = null, IDragCanvas dragCanvas = null)
            : base(OperationPrimitive.DisablePlatterAxis, tokenSource, operationConfigurationFactory, opConfiguration,
                dragCanvas)
        {
        }

        public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            // Builds a new disable-axis configuration from the alias and the ids and keeps it in
            // Configuration before returning it, replacing whatever was held there.
            Configuration = OperationConfigurationFactory.CreateDisableAxisConfiguration(OperationPrimitive.DisablePlatterAxis, Alias, id, nextId);
            return Configuration;
        }
    }
}
