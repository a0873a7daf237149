/*
 * View model for the DisableRoller primitive, with no fields of its own. The existing
 * configuration is a required constructor argument, with no default, but null may be passed. It
 * goes to the base together with the token source, the factory and the optional drag canvas.
 */
using System.Threading;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Factories;
using Common.Business.Operations;
using Cyclone.UserInterface.Interfaces;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
    public class DisableRollerViewModel : PrimitiveViewModel
    {
        public DisableRollerViewModel(CancellationTokenSource tokenSource,
            IOperationConfigurationFactory operationConfigurationFactory,
            IOperationConfiguration opConfiguration, IDragCanvas dragCanvas = null)
            : base(OperationPrimitive.DisableRoller, tokenSource, operationConfigurationFactory, opConfiguration,
                dragCanvas)
        {
        }

        public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            // Overwrites Configuration with a fresh disable-axis configuration built from the
            // alias and the ids.
            Configuration = OperationConfigurationFactory.CreateDisableAxisConfiguration(OperationPrimitive.DisableRoller, Alias, id, nextId);
            return Configuration;
        }
    }
}
