/*
 * Edits the UseErrorModuleId flag of the DisableActiveBay primitive and tracks it against a stored
 * configuration. The constructor copies the flag from the configuration passed in, or from the
 * factory's configuration for this primitive when the argument is null. CreateConfiguration sends
 * the flag to the factory and stores the result in Configuration. HasChanges compares the flag
 * with that object and Cancel restores it from there.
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

    public class DisableActiveBayViewModel : PrimitiveViewModel, IDisableActiveBay
    {
        #region fields

        #endregion //fields

        #region constructors

        public DisableActiveBayViewModel(
            CancellationTokenSource tokenSource,
            IOperationConfigurationFactory operationConfigurationFactory,
            IOperationConfiguration opConfiguration,
            Interfaces.IDragCanvas dragCanvas = null)
            : base(
                OperationPrimitive.DisableActiveBay,
                tokenSource,
                operationConfigurationFactory,
                opConfiguration,
                dragCanvas)
        {
            IDisableActiveBayConfiguration configuration = opConfiguration == null
                ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.DisableActiveBay) as IDisableActiveBayConfiguration
                : opConfiguration as IDisableActiveBayConfiguration;

            // A configuration of another type casts to null, and the flag stays false.
            if (configuration != null)
            {
                UseErrorModuleId = configuration.UseErrorModuleId;
            }
        }

        #endregion //constructors

        #region properties
        public override bool HasChanges
        {
            get
            {
                IDisableActiveBayConfiguration config = Configuration as IDisableActiveBayConfiguration;
                // A flag that differs from the stored one is enough to report a change, whatever
                // the base says.
                return base.HasChanges
                          || _useErrorModuleId != config.UseErrorModuleId;
            }
        }

        private bool _useErrorModuleId;
        public bool UseErrorModuleId
        {
            get { return _useErrorModuleId; }
            set
            {
                _useErrorModuleId = value;
                // The setter notifies on every assignment, including one that leaves the value
                // unchanged, as Cancel's restore can.
                NotifyPropertyChanged("", "UseErrorModuleId");
            }
        }
        #endregion properties

        #region methods

        #region public

        public override void Cancel()
        {
            // An unchanged primitive skips both base.Cancel and the flag restore.
            if (HasChanges)
            {
                base.Cancel();
                IDisableActiveBayConfiguration config = Configuration as IDisableActiveBayConfiguration;
                if (config != null)
                {
                    UseErrorModuleId = config.UseErrorModuleId;
                }
            }
        }

        public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            // Reads the backing field, which is the value that UseErrorModuleId returns.
            Configuration = OperationConfigurationFactory.CreateDisableActiveBayConfiguration(Alias, id, nextId, _useErrorModuleId);
            return Configuration;
        }

        #endregion //public

        #endregion //methods
    }
}
