namespace Common.Business.StateMachines.States
{
    using System;
    using System.ComponentModel;
    using Common.Business.Interfaces.Factories;
    using Common.Business.Interfaces.Managers;
    using Common.Business.Interfaces.Service;
    using Common.Business.Interfaces.StateMachines;
    using Common.Business.Operations;
    using Common.Services;
    using Common.Services.Errors;
    using Common.Services.Interfaces.Errors;
    using Jaldetia.Common.Utilities.Logging;

    /// <summary>
    /// Represents a state where the application is waiting for the in-job-maintenance process to end
    /// </summary>
    public class InJobMaintenanceState : StateBase
    {
        private readonly string _maintenanceOperation;
        private IMaintenanceManager _maintenanceManager;
        private readonly IPrintManager _printManager;
        /// <summary>
        /// The operation name that means no operation, used when the user goes back.
        /// </summary>
        private const string None = "None";
        private readonly IInJobMaintenanceManager _inJobMaintenanceManager;
        private readonly IStateMachine _stateMachine;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="InJobMaintenanceState"/> class
        /// </summary>
        /// <param name="stateMachine">The state machine</param>
        /// <param name="operationFactory">The operation factory</param>
        /// <param name="maintenanceManager">The maintenance manager</param>
        /// <param name="printManager">The print manager</param>
        /// <param name="errorHandler">The error handler</param>
        /// <param name="maintenanceOperation">The maintenance operation</param>
        public InJobMaintenanceState(IStateMachine stateMachine, IOperationFactory operationFactory,  IMaintenanceManager maintenanceManager,  IPrintManager printManager, IErrorHandler errorHandler,
            string maintenanceOperation, IInJobMaintenanceManager inJobMaintenanceManager)
            : base(stateMachine, operationFactory, ApplicationState.InJobMaintenance, errorHandler)
        {
            if (maintenanceManager == null) throw new ArgumentNullException(nameof(maintenanceManager));
            if (printManager == null) throw new ArgumentNullException(nameof(printManager));

            _maintenanceManager = maintenanceManager;
            _printManager = printManager;
            _maintenanceOperation = maintenanceOperation;
            _inJobMaintenanceManager = inJobMaintenanceManager;
            _stateMachine = stateMachine;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Actions that are taken when entering the state
        /// </summary>
        public override void Enter()
        {
            // Nothing is subscribed or reset on this path, so the state stays until it is changed
            // from outside.
            if (_maintenanceOperation == None) return; // if the user hit the back button then just go back to the pause state

            Logger.Log(LogLevel.Info, "InJobMaintenanceSequenceIsRunning - Reset indicator");
            // The running indicator is cleared before the checks, so a throw below leaves it
            // unset.
            _inJobMaintenanceManager.InJobMaintenanceSequenceIsRunning.Reset();

            // Any of these throws before subscribing, so no handler is left attached.
            if (!_maintenanceManager.IsInitialized) throw new InvalidOperationException("In-job Maintenance manager not initialized");
            if (!_maintenanceManager.IsEnabled) throw new InvalidOperationException("In-job Maintenance manager not enabled");
            if (_maintenanceManager.InMaintenance) throw new InvalidOperationException("In-job Maintenance manager not ready");

            Subscribe();
            // The IndexToStartValue start index runs the sequence from its first operation.
            // Success sets the running indicator and leaves the critical section. Failure
            // unsubscribes and goes back to Pause.
            if (_maintenanceManager.PrepareForMaintenance(_maintenanceOperation, true, OperationRunner.IndexToStartValue, true))
            {
                Logger.Log(LogLevel.Info, "InJobMaintenanceSequenceIsRunning - Set indicator");
                _inJobMaintenanceManager.InJobMaintenanceSequenceIsRunning.Set();
                _stateMachine.SetCriticalSection(false);
            }
            else
            {
                Logger.Log(LogLevel.Error, "Prepare For In-job Maintenance failed");
                UnSubscribe();
                StateMachine.ChangeState(ApplicationState.Pause);
            }
        }

        /// <summary>
        /// a user response
        /// </summary>
        /// <param name="response">The response</param>
        /// <param name="parameter">params tha defined for some actions</param>
        public override bool HandleUserResponse(UserResponse response, object parameter = null)
        {
            return _maintenanceManager.HandleUserResponse(response, parameter);
        }

        /// <summary>
        /// Acts only when InMaintenance turns false. The handlers are removed at once so a later
        /// change cannot fire twice. The critical section is re-entered and the state returns to
        /// Pause only if the run neither asked not to resume nor was cancelled by an error.
        /// </summary>
        public virtual void OnMaintenanceManagerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != nameof(IMaintenanceManager.InMaintenance)) return;
            if (_maintenanceManager.InMaintenance) return;
            UnSubscribe();
            if (_maintenanceManager.DoNotResume || _maintenanceManager.CancelledByError) return;
            Logger.Log(LogLevel.Info, $"PropertyChanged; _maintenanceManager.InMaintenance = {_maintenanceManager.InMaintenance}; " +
                $"PrintManagerStatus = {_printManager.Status}; PrinterStatus = {_printManager.Printer.Status}");
            _stateMachine.SetCriticalSection(true);
            //restart the user action again if not doing some other maintenance operation in the queue
            StateMachine.ChangeState(ApplicationState.Pause);
        }

        private void OnPromptUser(object sender, PromptUserEventArgs e)
        {
            RaisePromptUser(e.PromptName, e.UserAction, e.Parameter);
        }

        private void Subscribe()
        {
            _maintenanceManager.PropertyChanged += OnMaintenanceManagerPropertyChanged;
            _maintenanceManager.PromptUser += OnPromptUser;
        }

        private void UnSubscribe()
        {
            // Resets the running indicator on every detach, including the failure and
            // end-of-maintenance paths.
            Logger.Log(LogLevel.Info, "InJobMaintenanceSequenceIsRunning - Reset indicator");
            _inJobMaintenanceManager.InJobMaintenanceSequenceIsRunning.Reset();
            _maintenanceManager.PropertyChanged -= OnMaintenanceManagerPropertyChanged;
            _maintenanceManager.PromptUser -= OnPromptUser;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The manager is set to null after unsubscribing, so a second Dispose does not
                // unsubscribe again.
                if (_maintenanceManager != null)
                {
                    UnSubscribe();
                    _maintenanceManager = null;
                }
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
