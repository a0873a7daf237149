/*
 * Edits an alert-masking primitive that has no settings of its own. CreateConfiguration builds its
 * configuration from Alias and the two ids only, and stores it as Configuration.
 */
using Cyclone.UserInterface.Interfaces;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Factories;
using Common.Business.Operations;
using System.Threading;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
    public class MaskAlertViewModel : PrimitiveViewModel
    {
        /// <summary>
        /// No drag canvas parameter is offered, so null is passed to the base constructor.
        /// </summary>
        public MaskAlertViewModel(CancellationTokenSource tokenSource, IOperationConfigurationFactory operationConfigurationFactory, IOperationConfiguration opConfiguration = null)
            : base(OperationPrimitive.MaskAlert, tokenSource, operationConfigurationFactory, opConfiguration, null)
        {
           
        }

        public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            Configuration = OperationConfigurationFactory.CreateMaskAlertConfiguration(Alias, id, nextId);
            return Configuration;
        }
    }
}
