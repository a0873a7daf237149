/*
 * Runs one maintenance operation from a given start index and then decides where the application
 * goes next. Enter checks the maintenance manager's readiness, subscribes to its PropertyChanged
 * and PromptUser events and to the repository's operation-data updates, and then calls
 * PrepareForMaintenance. If the operation does not start, the handlers are removed and the state
 * moves to PrePrint, Service or Idle. If it does start, the state waits until InMaintenance turns
 * false. The property-changed handler then unsubscribes and makes the same choice, with a door
 * check before Idle. Prompts and operation-data updates reach listeners through RaisePromptUser
 * while subscribed.
 */
namespace Common.Business.StateMachines.States
{
    using System;
    using System.ComponentModel;
    using Common.Business.Interfaces.Factories;
    using Common.Business.Interfaces.Managers;
    using Common.Business.Interfaces.Service;
    using Common.Business.Interfaces.StateMachines;
    using Common.DataAccess;
    using Common.DataAccess.Interfaces;
    using Common.Services;
    using Common.Services.Errors;
    using Common.Services.Interfaces.Errors;
    using Jaldetia.Common.Utilities.Logging;

    /// <summary>
    /// Represents a state where the application is waiting for the maintenence process to end
    /// </summary>
    public class MaintenanceState : StateBase
    {
        /// <summary>
        /// Operation name passed to PrepareForMaintenance; the value "None" makes Enter return
        /// without subscribing or changing state.
        /// </summary>
        private readonly string _maintenanceOperation;
        /// <summary>
        /// Start index within the operation's sequence, taken from the tuple's second item.
        /// </summary>
        private readonly int _startupIndex;
        /// <summary>
        /// Not readonly; the Dispose and property-changed paths check it for null before use.
        /// </summary>
        private IMaintenanceManager _maintenanceManager;
        private readonly IMaintenanceOperationRepository _repository;
        private readonly IPrintManager _printManager;
        /// <summary>
        /// Set only by the three-item constructor; with the two-item constructor it stays false, so
        /// the next state is Service or Idle and never PrePrint.
        /// </summary>
        private readonly bool _resumePrePrintState;
        private const string None = "None";
        private readonly IStateMachine _stateMachine;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MaintenanceState"/> class
        /// </summary>
        /// <param name="stateMachine">The state machine</param>
        /// <param name="operationFactory">The operation factory</param>
        /// <param name="maintenanceManager">The maintenance manager</param>
        /// <param name="repository">The maintenance operation repository</param>
        /// <param name="errorHandler">The error handler</param>
        /// <param name="maintenanceOperationIndex">The maintenance operation</param>
        /// <param name="printManager">The print manager</param>
        public MaintenanceState(IStateMachine stateMachine, IOperationFactory operationFactory, IMaintenanceManager maintenanceManager, IMaintenanceOperationRepository repository, 
            IErrorHandler errorHandler, Tuple<string, int> maintenanceOperationIndex, IPrintManager printManager)
            : base(stateMachine, operationFactory, ApplicationState.Maintenance, errorHandler)
        {
            // Both constructors reject the same null arguments and differ only in whether the
            // pre-print flag is supplied.
            if (maintenanceManager == null) throw new ArgumentNullException(nameof(maintenanceManager));
            if (maintenanceOperationIndex == null) throw new ArgumentNullException(nameof(maintenanceOperationIndex));
            if (repository == null) throw new ArgumentNullException(nameof(repository));
            if (printManager == null) throw new ArgumentNullException(nameof(printManager));
            _maintenanceManager = maintenanceManager;
            _repository = repository;
            _maintenanceOperation = maintenanceOperationIndex.Item1;
            _startupIndex = maintenanceOperationIndex.Item2;
            _printManager = printManager;
            _stateMachine = stateMachine;
        }

        /// <summary>
        /// For example, a tuple (op, 2, true) starts op at index 2 and sends the application to
        /// PrePrint after it finishes or fails to start.
        /// </summary>
        public MaintenanceState(IStateMachine stateMachine, IOperationFactory operationFactory, IMaintenanceManager maintenanceManager, IMaintenanceOperationRepository repository, 
            IErrorHandler errorHandler, Tuple<string, int, bool> maintenanceOperationIndex, IPrintManager printManager)
            : base(stateMachine, operationFactory, ApplicationState.Maintenance, errorHandler)
        {
            if (maintenanceManager == null) throw new ArgumentNullException(nameof(maintenanceManager));
            if (maintenanceOperationIndex == null) throw new ArgumentNullException(nameof(maintenanceOperationIndex));
            if (repository == null) throw new ArgumentNullException(nameof(repository));
            if (printManager == null) throw new ArgumentNullException(nameof(printManager));
            _maintenanceManager = maintenanceManager;
            _repository = repository;
            _printManager = printManager;
            _maintenanceOperation = maintenanceOperationIndex.Item1;
            _startupIndex = maintenanceOperationIndex.Item2;
            _resumePrePrintState = maintenanceOperationIndex.Item3;
            _stateMachine = stateMachine;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Actions that are taken when entering the state
        /// </summary>
        public override void Enter()
        {
            // This early return leaves the state machine in Maintenance with no subscriptions and
            // no pending transition.
            if (_maintenanceOperation == None)
            {
                Logger.Log(LogLevel.Info, "MaintenanceState enter - no operation to run");
                return; // if the user hit the back button then just go back to the pause state. OR Maintenance Operation SetDiagnosticCleaning
            }

            // These checks throw instead of changing state; a manager already InMaintenance means
            // another operation is running.
            if (!_maintenanceManager.IsInitialized) throw new InvalidOperationException("Maintenance manager not initialized");
            if (!_maintenanceManager.IsEnabled) throw new InvalidOperationException("Maintenance manager not enabled");
            if (_maintenanceManager.InMaintenance) throw new InvalidOperationException("Maintenance manager not ready");

            // We only need to subscribe if we thought the app was actually able to start maintenance
            Subscribe();
            // A true result means the operation started; completion is then handled by
            // OnMaintenanceManagerPropertyChanged when InMaintenance goes false.
            if (_maintenanceManager.PrepareForMaintenance(_maintenanceOperation, true, _startupIndex, true)) return; // ok

            // we failed to run the maintenance operation
            Logger.Log(LogLevel.Error, "PrepareForMaintenance  failed");
            // Handlers are removed before the state changes, so that a later InMaintenance change
            // cannot start a second transition from this state.
            UnSubscribe();
            // Priority order: the pre-print flag wins over service mode, and service mode wins
            // over Idle; the completion handler uses the same order.
            if (_resumePrePrintState)
            {   
                EnterPrePrintState();
                Logger.Log(LogLevel.Trace, $"Chasing after the bug - PrepareForMaintenance  EnterPrePrintState");
            }
            else if (_maintenanceManager.IsSystemInService)
            {
                Logger.Log(LogLevel.Info, "MaintenanceState enter - call to EnterServiceState");
                StateMachine.ChangeState(ApplicationState.Service, true);
                Logger.Log(LogLevel.Trace, $"Chasing after the bug - PrepareForMaintenance  EnterServiceState");
            }
            else
            {
                Logger.Log(LogLevel.Info, "MaintenanceState enter - call to EnterIdleState");
                // After Idle is requested, the running-maintenance-service flag is also cleared on
                // this path.
                EnterIdleState(true);
                _maintenanceManager.IsRunningMaintenanceService = false;
                Logger.Log(LogLevel.Trace, $"Chasing after the bug - PrepareForMaintenance  EnterIdleState");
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
        /// Acts only when the InMaintenance property changes to false, which marks the end of the
        /// operation that Enter started.
        /// </summary>
        protected virtual void OnMaintenanceManagerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != nameof(IMaintenanceManager.InMaintenance) || _maintenanceManager == null || _maintenanceManager.InMaintenance) return;
            // Unsubscribing first means one completion causes at most one transition, even if
            // InMaintenance is raised again.
            UnSubscribe();
            var logLevel = LogLevel.Info;
            Logger.Log(logLevel, $"PropertyChanged; ApplicationState = {_stateMachine.State}; PrintManagerStatus = {_printManager.Status}; " +
                $"PrinterStatus = {_printManager.Printer.Status}; InMaintenance = {_maintenanceManager?.InMaintenance}; DoNotResume = {_maintenanceManager?.DoNotResume}; ResumePrePrint = {_resumePrePrintState}");
            // DoNotResume leaves the application in its current state with no follow-up
            // transition.
            if (_maintenanceManager?.DoNotResume ?? false) return;
            if ((_stateMachine.ErrorCancelInProcess) || (_stateMachine.State == ApplicationState.ErrorHandler)) return; //avoid try to start pre-print or idle states when ErrorCancelInProcess
            // Same order of targets as the failure path in Enter: PrePrint, then Service, then
            // Idle.
            if (_resumePrePrintState) EnterPrePrintState();
            else
            {
                if (_maintenanceManager.IsSystemInService)
                {
                    Logger.Log(LogLevel.Info, "MaintenanceState - call to EnterServiceState");
                    StateMachine.ChangeState(ApplicationState.Service, true);
                }
                else
                {
                    // Check if the doors are open
                    if (_printManager.Printer.Safety.Doors[(byte) Services.Hardware.CarouselPosition.Left] 
                        || _printManager.Printer.Safety.Doors[(byte) Services.Hardware.CarouselPosition.Right])
                    {
                        // Either door being open raises the AxesInitWithDoorOpen error instead of
                        // initializing the system and going to Idle.
                        RaiseError(CycloneErrorsAlerts.AxesInitWithDoorOpen.Code);
                    }
                    else
                    {
                        Logger.Log(LogLevel.Info, "MaintenanceState - call to Printer.SystemInit and EnterIdleState");
                        // System initialization and the move to Idle happen only when both the
                        // left and right doors report closed.
                        _printManager.Printer?.SystemInit();
                        EnterIdleState(true);
                    }
                }
            }
        }

        /// <summary>
        /// Forwards maintenance-manager prompts unchanged while this state is subscribed.
        /// </summary>
        private void OnPromptUser(object sender, PromptUserEventArgs e)
        {
            RaisePromptUser(e.PromptName, e.UserAction, e.Parameter);
        }

        private void Subscribe()
        {
            _maintenanceManager.PropertyChanged += OnMaintenanceManagerPropertyChanged;
            _maintenanceManager.PromptUser += OnPromptUser;
            // Operation-data updates are forwarded only between Subscribe and UnSubscribe.
            _repository.MaintenanceOperationDataUpdate += OnMaintenanceOperationUpdate;
        }

        private void UnSubscribe()
        {
            _maintenanceManager.PropertyChanged -= OnMaintenanceManagerPropertyChanged;
            _maintenanceManager.PromptUser -= OnPromptUser;
            _repository.MaintenanceOperationDataUpdate -= OnMaintenanceOperationUpdate;
        }
        /// <summary>
        /// The update's JSON data becomes the prompt name, with a Continue action and no parameter.
        /// </summary>
        private void OnMaintenanceOperationUpdate(object sender, MaintenanceOperationDataEventArgs e)
        {
            RaisePromptUser(e.JsonData, UserAction.Continue, null);
        }
        private void EnterPrePrintState()
        {
            Logger.Log(LogLevel.Info, "EnterPrePrintState.");
            StateMachine.ChangeState(ApplicationState.PrePrint);
        }

        /// <summary>
        /// Handles method for disposing object
        /// </summary>
        /// <param name="disposing">is managed</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_maintenanceManager != null)
                {
                    // All three handlers are detached on managed disposal whether or not Enter
                    // subscribed them; base disposal runs in every case.
                    UnSubscribe();
                }
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
