namespace Common.Business.StateMachines.States
{
    using System;
    using Common.Business.Interfaces.Factories;
    using Common.Business.Interfaces.Managers;
    using Common.Business.Interfaces.StateMachines;
    using Common.DataAccess.Interfaces;
    using Common.Services;
    using Common.Services.Interfaces.Errors;
    using Common.Services.Interfaces;
    using Common.Hardware;
    using Jaldetia.Common.Utilities.Logging;

    /// <summary>
    /// Represents the application state where the printer is idle
    /// </summary>
    public class IdleState : StateBase
    {
        /// <summary>
        /// Used to resume or cancel a print started from maintenance.
        /// </summary>
        private readonly IMaintenanceManager _maintenanceManager;
        private readonly IShutdownStateRepository _repository;
        private readonly IPrintManager _printManager;
        private readonly IParameterManager _parameterManager;
        /// <summary>
        /// Defaults to true. False keeps shutdown states even after a stopped job.
        /// </summary>
        private readonly bool _clearShutdownState;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="IdleState"/> class
        /// </summary>
        /// <param name="stateMachine">The state machine</param>
        /// <param name="operationFactory">The operation factory</param>
        /// <param name="printManager">The print manager</param>
        /// <param name="maintenanceManager">The maintenance manager</param>
        /// <param name="repository">The shutdown state repositpory</param>
        /// <param name="parameterManager">The parameter manager</param>
        /// <param name="clearShutdownState">Clear shut down state</param>
        /// <param name="errorHandler">The error handler</param>
        public IdleState(IStateMachine stateMachine, IOperationFactory operationFactory,  IPrintManager printManager,  IMaintenanceManager maintenanceManager,
            IShutdownStateRepository repository, IErrorHandler errorHandler, IParameterManager parameterManager, bool clearShutdownState = true)
            : base(stateMachine, operationFactory, ApplicationState.Idle, errorHandler)
        {
            if (maintenanceManager == null) throw new ArgumentNullException(nameof(maintenanceManager));
            if (repository == null) throw new ArgumentNullException(nameof(repository));
            if (printManager == null) throw new ArgumentNullException(nameof(printManager));
            if (parameterManager == null) throw new ArgumentNullException(nameof(parameterManager));

            _maintenanceManager = maintenanceManager;
            _repository = repository;
            _printManager = printManager;
            _parameterManager = parameterManager;
            _clearShutdownState = clearShutdownState;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Actions that are taken when entering the state
        /// </summary>
        public override void Enter()
        {
            // Shows every flag that picks the branch below, before any of them is reset.
            Logger.Log(LogLevel.Info, $"JobStopped = {_printManager.JobStopped}; clearShutdownState = {_clearShutdownState}; PrintFromMaintenance = {_maintenanceManager.PrintFromMaintenance}; CancelledByUser = {_maintenanceManager.CancelledByUser}");
            // Only clear shutdown states if no print job is ongoing.
            if (_printManager.JobStopped)
            {
                // the "job stopped" flag is set in the Pre-Print states, so WE need to clear it
                _printManager.JobStopped = false;
                // Read before ClearAllShutdownStates, so the print is cancelled with the stored
                // startup sequence before that data is lost.
                if (_clearShutdownState)
                {
                    var startupSequence = _repository.GetStartupSequence();
                    _maintenanceManager.CancelPrintFromMaintenance(startupSequence);
                    _repository.ClearAllShutdownStates();
                }
            }

            // Environment control is made operational only outside a maintenance print.
            if (!_maintenanceManager.IsPrintFromMaintenance)
            {
                _printManager.SetEnvironmentControlState(EnvironmentControlState.Operational);
            }
            // When a maintenance print is pending, the flag is cleared before resuming. Otherwise
            // the next entry into Idle would resume again. The state then moves straight to
            // Maintenance with the index from the snapshot.
            if (_maintenanceManager.PrintFromMaintenance)
            {
                _maintenanceManager.ClearPrintFromMaintenance();
                Logger.Log(LogLevel.Info, "Continuing from snapshot.");
                var maintOpIndex = _maintenanceManager.ContinueFromSnapshot();
                StateMachine.ChangeState(ApplicationState.Maintenance, maintOpIndex);                
            }
            else
            {
                // A stop from studio is a one-time flag and is reset when idle is reached.
                if (_printManager.IsStopFromStudio)
                {
                    _printManager.IsStopFromStudio = false;
                }
                // Check if the last print job ended in an error - so we can report it to studio
                _printManager.CheckForFailedPrintJob();
            }
        }

        /// <summary>
        /// a user response
        /// </summary>
        /// <param name="response">The response</param>
        /// <param name="parameter">params tha defined for some actions</param>
        public override bool HandleUserResponse(UserResponse response, object parameter = null)
        {

            // Play is handled directly; every other response is treated as a parameter update.
            if (response == UserResponse.Play)
            {
                _printManager.Play();
                return true;
            }
            
            var newParams = parameter as IParameter[];
            // Anything that is not an IParameter array, including null, is refused and returns
            // false.
            if (newParams == null) return false;

            // True only when the parameter manager answers Success; any other code gives false.
            return _parameterManager.SetParameters(newParams, true, false) == ResponseCode.Success;
        }
        #endregion
    }
}
