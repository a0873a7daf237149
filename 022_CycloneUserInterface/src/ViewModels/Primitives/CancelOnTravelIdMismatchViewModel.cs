/*
 * Lets the user edit how many travel ID mismatches the CancelOnTravelIdMismatch primitive
 * tolerates per job, and tracks that number against a stored configuration. The constructor takes
 * the limit from the configuration passed in, or asks the factory for this primitive's
 * configuration when none is passed. CreateConfiguration turns the current limit into a new
 * configuration and keeps it in Configuration. HasChanges compares with that object and Cancel
 * copies back from it.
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
    using Cyclone.UserInterface.Controls.Operations;
    using Cyclone.UserInterface.Interfaces;
    using Cyclone.UserInterface.Interfaces.Operations;
    using Cyclone.UserInterface.Interfaces.Primitives;
    using System.ComponentModel;
    using System.Threading;

    #endregion //using statements

    public class CancelOnTravelIdMismatchViewModel : PrimitiveViewModel, ICancelOnTravelIdMismatch
    {
        #region fields

        #endregion //fields

        #region constructors

        public CancelOnTravelIdMismatchViewModel(
            CancellationTokenSource tokenSource,
            IOperationConfigurationFactory operationConfigurationFactory,
            IOperationConfiguration opConfiguration = null,
            IDragCanvas dragCanvas = null)
            : base(
                OperationPrimitive.CancelOnTravelIdMismatch,
                tokenSource,
                operationConfigurationFactory,
                opConfiguration,
                dragCanvas)
        {
            // The as cast yields null for a configuration of the wrong type, and
            // MaxTravelIdMismatches then keeps its default of zero.
            ICancelOnTravelIdMismatchConfiguration configuration = opConfiguration == null
                ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.CancelOnTravelIdMismatch) as ICancelOnTravelIdMismatchConfiguration
                : opConfiguration as ICancelOnTravelIdMismatchConfiguration;
            if (configuration != null)
            {
                MaxTravelIdMismatches = configuration.MaxTravelIdMismatches;
            }
        }

        #endregion //constructors

        #region properties

        private int  _maxTravelIdMismatches;
        [DisplayName("Max # travel ID mismatches (per job)")]
        public int MaxTravelIdMismatches
        {
            get { return _maxTravelIdMismatches; }
            set
            {
                _maxTravelIdMismatches = value; 
                NotifyPropertyChanged("", "MaxTravelIdMismatches");
            }
        }

        #endregion properties

        #region methods

        #region public

        public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            // Replacing Configuration commits the edit: after a limit of 2 is saved here,
            // HasChanges compares 2 with 2 and Cancel restores 2.
            Configuration = OperationConfigurationFactory.CreateCancelOnTravelIdMismatchConfiguration(Alias, id, nextId, MaxTravelIdMismatches);
            return Configuration;
        }

        public override bool HasChanges
        {
            get
            {
                ICancelOnTravelIdMismatchConfiguration config = Configuration as ICancelOnTravelIdMismatchConfiguration;
                // config?.MaxTravelIdMismatches is an int? that is null when no matching
                // configuration is stored, and an int compared with null is unequal, so that case
                // reads as changed.
                return base.HasChanges
                          || MaxTravelIdMismatches != config?.MaxTravelIdMismatches;
            }
        }

        public override void Cancel()
        {
            if (HasChanges)
            {
                // Base state is reset first, then the limit is copied back from Configuration if
                // it has the expected type; when there are no changes, neither step runs.
                base.Cancel();
                ICancelOnTravelIdMismatchConfiguration config = Configuration as ICancelOnTravelIdMismatchConfiguration;
                if (config != null)
                {
                    MaxTravelIdMismatches = config.MaxTravelIdMismatches;
                }
            }
        }

        #endregion //public

        #endregion //methods
    }
}
