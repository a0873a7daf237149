/*
 * View model for the DisablePlatterTheta primitive, with no settings of its own. The constructor
 * requires the existing configuration as an argument, though null can still be passed. It forwards
 * that configuration with the token source, the factory and the drag canvas to the base.
 */
using System.Threading;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Factories;
using Common.Business.Operations;
using Cyclone.UserInterface.Interfaces;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
    public class DisablePlatterThetaViewModel : PrimitiveViewModel
    {
        public DisablePlatterThetaViewModel(CancellationTokenSource tokenSource,
            IOperationConfigurationFactory operationConfigurationFactory,
            IOperationConfiguration opConfiguration, IDragCanvas dragCanvas = null)
            : base(OperationPrimitive.DisablePlatterTheta, tokenSource, operationConfigurationFactory, opConfiguration,
                dragCanvas)
        {
        }

        public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            // The new configuration replaces whatever Configuration held before, and then it is
            // returned.
            Configuration = OperationConfigurationFactory.CreateDisableAxisConfiguration(OperationPrimitive.DisablePlatterTheta, Alias, id, nextId);
            return Configuration;
        }
    }
}
