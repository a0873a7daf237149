/*
 * Represents a reset-mainboard operation, which has no settings of its own. Change tracking and
 * cancel defer to the base class, and CreateConfiguration builds a configuration from the alias,
 * id and next id alone.
 */
using System.Threading;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;
using Common.CommandClient.Interfaces;
using Common.Services;
using Common.Utilities;
using Cyclone.UserInterface.Interfaces;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
    public class ResetMainboardViewModel : PrimitiveViewModel, IResetMainboard
    {
        #region constructor

        public ResetMainboardViewModel(CancellationTokenSource tokenSource,
                                       IOperationConfigurationFactory operationConfigurationFactory,
                                       IOperationConfiguration opConfiguration,
                                       IDragCanvas dragCanvas = null)
            : base(OperationPrimitive.ResetMainboard, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
        {
            var configuration = (opConfiguration == null ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.ResetMainboard) : opConfiguration) as IResetMainboardConfiguration;
            if (configuration != null)
            {                
            }
        }

        #endregion

        #region properties
        public override bool HasChanges
        {
            get
            {
                var configuration = Configuration as IResetMainboardConfiguration;
                if (configuration != null)
                {              
                }
                // Only the base state can differ, since there are no fields here to compare.
                return base.HasChanges ;
            }
        }
        #endregion

        #region Overrides of PrimitiveViewModel

        public override void Cancel()
        {
            // base.Cancel runs whether or not there are changes, unlike the primitives that check
            // HasChanges first.
            base.Cancel();
            var configuration = Configuration as IResetMainboardConfiguration;
            if (configuration != null)
            {
            }
        }
        public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            // With nothing else to store, each call replaces Configuration with a new
            // configuration for the current alias and ids.
            Configuration = OperationConfigurationFactory.CreateResetMainboardConfiguration(Alias, id, nextId);
            return Configuration;
        }
        #endregion
    }
}
