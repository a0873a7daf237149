/*
 * Edits which errors the ClearErrorState primitive clears, through three flags kept mutually
 * exclusive: setting any one of them true makes its setter set the other two false. Assigning
 * false does not cascade, so all three may be false at once. The constructor defaults
 * ClearOfflineErrors to true and then applies the configuration's three flags in turn.
 * CreateConfiguration stores a configuration built from the three fields in Configuration, which
 * is the baseline for HasChanges and the source that Cancel restores from.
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
    using System.Windows.Controls;
    using System.Threading;

    #endregion //using statements

    public class ClearErrorStateViewModel : PrimitiveViewModel, IClearErrorState
    {
        #region fields

        #endregion //fields

        #region constructors

        public ClearErrorStateViewModel(
          CancellationTokenSource tokenSource,
          IOperationConfigurationFactory operationConfigurationFactory,
          IOperationConfiguration opConfiguration = null, 
          Interfaces.IDragCanvas dragCanvas = null)
            : base(OperationPrimitive.ClearErrorState,
                tokenSource,
                operationConfigurationFactory,
                opConfiguration,
                dragCanvas)
        {
            IClearErrorStateConfiguration configuration = opConfiguration == null
                ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.ClearErrorState) as IClearErrorStateConfiguration
                : opConfiguration as IClearErrorStateConfiguration;

            // This default survives only when no matching configuration is found; otherwise the
            // three assignments below decide the result.
            ClearOfflineErrors = true;
            if (configuration != null)
            {
                // The order matters: each true flag clears the others, so the last true one wins.
                // For a configuration with Any and Offline both true, ClearAnyError first clears
                // Offline. ClearOfflineErrors then sets it again and clears Any, leaving Offline
                // as the only true flag.
                ClearAnyError = configuration.ClearAnyError;
                ClearOfflineErrors = configuration.ClearOfflineErrors;
                ClearActiveErrors = configuration.ClearActiveErrors;
            }
        }
        #endregion //constructors

        #region properties
        private bool _clearAnyError;
        [DisplayName("Clear Any Error")]
        public bool ClearAnyError
        {
            get { return _clearAnyError; }
            set
            {
                _clearAnyError = value;
                // The cascade ends here: the other setters receive false, which does not trigger
                // their own clearing, so there is no recursion back into this setter.
                if (_clearAnyError)
                {
                    ClearOfflineErrors = false;
                    ClearActiveErrors = false;
                }
                NotifyPropertyChanged("", "ClearAnyError");
            }
        }

        private bool _clearOfflineError;
        [DisplayName("Clear Offline Errors")]
        public bool ClearOfflineErrors
        {
            get { return _clearOfflineError; }
            set
            {
                _clearOfflineError = value;
                // For example, checking Offline while Any is true turns Any false, then sets the
                // already false Active to false again, which still notifies.
                if (_clearOfflineError)
                {
                    ClearAnyError = false;
                    ClearActiveErrors = false;
                }
                NotifyPropertyChanged("", "ClearOfflineErrors");
            }
        }

        private bool _clearActiveErrors;
        [DisplayName("Clear Active Errors")]
        public bool ClearActiveErrors
        {
            get { return _clearActiveErrors; }
            set
            {
                _clearActiveErrors = value;
                if (_clearActiveErrors)
                {
                    ClearAnyError = false;
                    ClearOfflineErrors = false;
                }
                NotifyPropertyChanged("", "ClearActiveErrors");
            }
        }

        #endregion properties

        #region methods

        #region public

        public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            // Passes the three fields as they are, in the order any, offline, active.
            Configuration = OperationConfigurationFactory.CreateClearErrorStateConfiguration(Alias, id, nextId, _clearAnyError, _clearOfflineError, _clearActiveErrors);
            return Configuration;
        }

        public override bool HasChanges
        {
            get
            {
                IClearErrorStateConfiguration config = Configuration as IClearErrorStateConfiguration;
                // A difference in any one of the three flags counts as a change.
                return base.HasChanges
                          || (_clearAnyError != config?.ClearAnyError
                             || _clearOfflineError != config.ClearOfflineErrors
                             || _clearActiveErrors != config.ClearActiveErrors);
            }
        }

        public override void Cancel()
        {
            if (HasChanges)
            {
                // base.Cancel and the restore run only when HasChanges is true.
                base.Cancel();
                IClearErrorStateConfiguration config = Configuration as IClearErrorStateConfiguration;
                if (config != null)
                {
                    // Fields are written directly, which bypasses the exclusivity rules; the
                    // notifications are raised afterwards.
                    _clearAnyError = config.ClearAnyError;
                    _clearOfflineError = config.ClearOfflineErrors;
                    _clearActiveErrors = config.ClearActiveErrors;
                    NotifyPropertyChanged("", "ClearAnyError");
                    NotifyPropertyChanged("", "ClearOfflineErrors");
                    NotifyPropertyChanged("", "ClearActiveErrors");
                }
            }
        }

        #endregion //public

        #endregion //methods
    }
}
