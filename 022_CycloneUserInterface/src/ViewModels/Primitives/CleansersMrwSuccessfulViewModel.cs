/*
 * Represents the CleansersMrwSuccessful primitive, which carries no settings of its own beyond
 * what PrimitiveViewModel holds. The constructor resolves a configuration from the argument or the
 * factory but copies nothing from it. HasChanges and Cancel likewise add nothing to the base
 * behavior. CreateConfiguration asks the factory for a configuration from the alias and ids alone
 * and stores it in Configuration.
 */
namespace Cyclone.UserInterface.ViewModels.Primitives
{
    #region using statements

    using Common.Business;
    using Common.Business.Interfaces.Configuration.Operation;
    using Common.Business.Interfaces.Configuration.Primitives;
    using Common.Business.Interfaces.Factories;
    using Common.Business.Interfaces.Operations;
    using Common.Business.Operations;
    using System.Threading;

    #endregion //using statements

    public class CleansersMrwSuccessfulViewModel : PrimitiveViewModel, ICleansersMrwSuccessful
    {
        #region fields

        #endregion //fields

        #region constructors

        public CleansersMrwSuccessfulViewModel(
          CancellationTokenSource tokenSource,
          IOperationConfigurationFactory operationConfigurationFactory,
          IOperationConfiguration opConfiguration, 
          Interfaces.IDragCanvas dragCanvas = null)
            : base(
                OperationPrimitive.CleansersMrwSuccessful,
                tokenSource,
                operationConfigurationFactory,
                opConfiguration,
                dragCanvas)
        {
            // Both sources go through the same as cast, so a configuration of another type yields
            // null; either way, no value is taken from it.
            ICleansersMrwSuccessfulConfiguration configuration = opConfiguration == null
                ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.CleansersMrwSuccessful) as ICleansersMrwSuccessfulConfiguration
                : opConfiguration as ICleansersMrwSuccessfulConfiguration;

            if (configuration != null)
            {
            }
        }

        #endregion //constructors

        #region properties       
        #endregion properties

        #region methods

        #region public

        public override bool HasChanges
        {
            get
            {
                bool result = false;
                ICleansersMrwSuccessfulConfiguration config = Configuration as ICleansersMrwSuccessfulConfiguration;
                if (config != null)
                {
                }

                // result is never set to true, so this equals base.HasChanges.
                return base.HasChanges
                            || result;
            }
        }


        public override void Cancel()
        {
            // base.Cancel runs on every call, with no HasChanges check in front of it.
            base.Cancel();
            ICleansersMrwSuccessfulConfiguration config = Configuration as ICleansersMrwSuccessfulConfiguration;
            if (config != null)
            {
            }
        }

        public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            // Only the alias, id and nextId reach the factory, and the stored result replaces
            // Configuration.
            Configuration = OperationConfigurationFactory.CreateCleansersMrwSuccessfulConfiguration(Alias, id, nextId);
            return Configuration;
        }
        #endregion //public

        #region properties       
        #endregion //properties
        #endregion //methods
    }
}
