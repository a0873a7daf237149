/*
 * View model for the DisablePrintheadAxis primitive, which holds nothing editable itself. Its
 * constructor hands the primitive kind, the cancellation source, the factory, any existing
 * configuration and any drag canvas to the base class, and both of the last two default to null.
 */
using System.Threading;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Factories;
using Common.Business.Operations;
using Cyclone.UserInterface.Interfaces;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
    public class DisablePrintheadAxisViewModel : PrimitiveViewModel
    {
        public DisablePrintheadAxisViewModel(CancellationTokenSource tokenSource,
            IOperationConfigurationFactory operationConfigurationFactory,
            IOperationConfiguration opConfiguration = null, IDragCanvas dragCanvas = null)
            : base(OperationPrimitive.DisablePrintheadAxis, tokenSource, operationConfigurationFactory, opConfiguration,
                dragCanvas)
        {
        }

        public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            // Uses the same disable-axis factory method as the other disable primitives, and
            // stores the result in Configuration before returning it.
            Configuration = OperationConfigurationFactory.CreateDisableAxisConfiguration(OperationPrimitive.DisablePrintheadAxis, Alias, id, nextId);
            return Configuration;
        }
    }
}
