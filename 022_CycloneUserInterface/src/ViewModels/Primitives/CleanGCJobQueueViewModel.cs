/*
 * Edits the single WithHistory flag of the CleanGCJobQueue primitive and tracks it against a
 * stored configuration. The constructor copies the flag from the configuration passed in, or from
 * the factory's configuration for this primitive when the argument is null. CreateConfiguration
 * sends the flag to the factory and keeps the result in Configuration. HasChanges compares with
 * that baseline and Cancel restores from it.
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
    using System.ComponentModel;
    using System.Threading;

    #endregion //using statements

    public class CleanGCJobQueueViewModel : PrimitiveViewModel , ICleanGCJobQueue
    {
        #region fields

        #endregion //fields

        #region constructors

        public CleanGCJobQueueViewModel(
          CancellationTokenSource tokenSource,
          IOperationConfigurationFactory operationConfigurationFactory,
          IOperationConfiguration opConfiguration, 
          Interfaces.IDragCanvas dragCanvas = null)
            : base(
                OperationPrimitive.CleanGCJobQueue,
                tokenSource,
                operationConfigurationFactory,
                opConfiguration,
                dragCanvas)
        {
            ICleanGCJobQueueConfiguration configuration = opConfiguration == null
                ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.CleanGCJobQueue) as ICleanGCJobQueueConfiguration
                : opConfiguration as ICleanGCJobQueueConfiguration;

            // A configuration of another type casts to null, leaving WithHistory false.
            if (configuration != null)
            {
                WithHistory = configuration.WithHistory;               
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
                ICleanGCJobQueueConfiguration config = Configuration as ICleanGCJobQueueConfiguration;
                if (config != null)
                {
                    // With no matching configuration, result stays false and base.HasChanges alone
                    // decides.
                    result = WithHistory != config.WithHistory;                   
                }

                return base.HasChanges
                            || result;
            }
        }


        public override void Cancel()
        {
            // No HasChanges check guards this, so base.Cancel runs on each call. Restoring
            // WithHistory is silent when the value is already equal, since the setter returns
            // early.
            base.Cancel();
            ICleanGCJobQueueConfiguration config = Configuration as ICleanGCJobQueueConfiguration;
            if (config != null)
            {
                WithHistory = config.WithHistory;                
            }
        }

        public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            // Reads the backing field, which always matches what WithHistory returns.
            Configuration = OperationConfigurationFactory.CreateCleanGCJobQueueConfiguration(Alias, id, nextId, _withHistory);
            return Configuration;
        }
        #endregion //public

        #region properties

        private bool _withHistory;
        [DisplayName("WithHistory")]
        public bool WithHistory
        {
            get => _withHistory;
            set
            {
                // Assigning the current value returns before any notification; otherwise the first
                // argument passed is the new value as text, True or False.
                if (value == _withHistory) return;
                _withHistory = value;
                NotifyPropertyChanged(WithHistory.ToString(), "WithHistory");
            }
        }

        #endregion //properties
        #endregion //methods
    }
}
