/*
 * Keeps the per-job theta stall limit of the CancelOnThetaStall primitive editable and tracks it
 * against a stored configuration. The constructor seeds MaxThetaStalls from the configuration it
 * is given, or from the factory's configuration for this primitive when given none.
 * CreateConfiguration builds a new configuration from the current limit and stores it as
 * Configuration. HasChanges compares against that stored object and Cancel restores from it, so an
 * edit counts as a change until CreateConfiguration is called again.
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

    public class CancelOnThetaStallViewModel : PrimitiveViewModel, ICancelOnThetaStall
    {
        #region fields

        #endregion //fields

        #region constructors

        public CancelOnThetaStallViewModel(
            CancellationTokenSource tokenSource,
            IOperationConfigurationFactory operationConfigurationFactory,
            IOperationConfiguration opConfiguration = null,
            IDragCanvas dragCanvas = null)
            : base(
                OperationPrimitive.CancelOnThetaStall,
                tokenSource,
                operationConfigurationFactory,
                opConfiguration,
                dragCanvas)
        {
            // A configuration of another type becomes null through the as cast, so the limit then
            // stays at the int default of zero.
            ICancelOnThetaStallConfiguration configuration = opConfiguration == null
                ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.CancelOnThetaStall) as ICancelOnThetaStallConfiguration
                : opConfiguration as ICancelOnThetaStallConfiguration;
            if (configuration != null)
            {
                MaxThetaStalls = configuration.MaxThetaStalls;
            }
        }

        #endregion //constructors

        #region properties

        private int  _maxThetaStalls;
        [DisplayName("Max # theta stalls (per job)")]
        public int MaxThetaStalls
        {
            get { return _maxThetaStalls; }
            set
            {
                _maxThetaStalls = value; 
                NotifyPropertyChanged("", "MaxThetaStalls");
            }
        }

        #endregion properties

        #region methods

        #region public

        public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            // Storing the result in Configuration makes the current limit the new baseline; after
            // saving a limit of 5, HasChanges sees 5 on both sides.
            Configuration = OperationConfigurationFactory.CreateCancelOnThetaStallConfiguration(Alias, id, nextId, MaxThetaStalls);
            return Configuration;
        }

        public override bool HasChanges
        {
            get
            {
                ICancelOnThetaStallConfiguration config = Configuration as ICancelOnThetaStallConfiguration;
                // The null-conditional read yields int?, and an int never equals null, so a
                // missing or mistyped Configuration always counts as a change.
                return base.HasChanges
                          || MaxThetaStalls != config?.MaxThetaStalls;
            }
        }

        public override void Cancel()
        {
            // When nothing has changed, nothing is reset, so an unedited primitive skips
            // base.Cancel as well.
            if (HasChanges)
            {
                base.Cancel();
                ICancelOnThetaStallConfiguration config = Configuration as ICancelOnThetaStallConfiguration;
                if (config != null)
                {
                    // The limit is copied back after base.Cancel, from whatever Configuration
                    // holds at that point.
                    MaxThetaStalls = config.MaxThetaStalls;
                }
            }
        }
        #endregion //public

        #endregion //methods
    }
}
