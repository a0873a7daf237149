namespace Common.Business.StateMachines.States
{
    using System;
    using Common.Business.Interfaces.Factories;
    using Common.Business.Interfaces.Managers;
    using Common.Business.Interfaces.StateMachines;
    using Common.Services;
    using Common.Services.Errors;
    using Common.Services.Interfaces.Errors;
    using Jaldetia.Common.Utilities.Logging;

    /// <summary>
    /// Represents a state where the application is updating the firmware
    /// </summary>
    public class FirmwareUpdateState : StateBase
    {
        private readonly IMaintenanceManager _maintenanceManager;
        private readonly IPrintManager _printManager;
        private readonly IStateMachine _stateMachine;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="FirmwareUpdateState"/> class
        /// </summary>
        /// <param name="stateMachine">The state machine</param>
        /// <param name="operationFactory">The operation factory</param>
        /// <param name="printManager">The print manager</param>
        /// <param name="errorHandler">The error handler</param>
        /// <param name="maintenanceManager">Maintenance Manager</param>
        public FirmwareUpdateState(IStateMachine stateMachine, IOperationFactory operationFactory,  IPrintManager printManager,  
            IErrorHandler errorHandler, IMaintenanceManager maintenanceManager)
            : base(stateMachine, operationFactory, ApplicationState.FirmwareUpdate, errorHandler)
        {
            if (maintenanceManager == null) throw new ArgumentNullException(nameof(maintenanceManager));
            _maintenanceManager = maintenanceManager;
            _printManager = printManager;
            _stateMachine = stateMachine;
        }
        #endregion

        #region Public Methods
        public override async void Enter()
        {
            // Set on every entry, even when the board flash below is skipped.
            _stateMachine.IsCycloneInitialized = true;
            // Attached on each Enter and never detached here, so repeated entries add duplicate
            // handlers.
            _maintenanceManager.PromptUser += OnPromptUser;
            Logger.Log(LogLevel.Info, $"Entering FirmwareUpdateState. IsMaterialBoardLoading = {_printManager.IsSecondaryBoardLoading}.");
            // While a secondary board is loading, the state only records that the update started
            // and does not flash.
            if (_printManager.IsSecondaryBoardLoading)
            {
                _printManager.Printer.UpdateIsStartedFwUpdate();
                return;
            } // just save
            // An upgrade that needs no board flash ends here, and no error is raised.
            if (_printManager.IsUpgradeWithoutBoardsFlash)
            {
                Logger.Log(LogLevel.Info, "No need to flash the boards");
                return;
            }
            // The firmware update gets one minute. A false result raises the upgrade error code,
            // so the state machine reacts to it through the error handler. As an async void
            // method, exceptions after the await do not reach the caller.
            if (!await _printManager.EnterFirmwareUpdate(TimeSpan.FromMinutes(1)))
            {
                RaiseError(CycloneErrorsAlerts.FirmwareUpgradeError.Code);
            }
        }

        private void OnPromptUser(object sender, PromptUserEventArgs e)
        {
            RaisePromptUser(e.PromptName, e.UserAction, e.Parameter);
        }

        /// <summary>
        /// a user response
        /// </summary>
        /// <param name="response">The response</param>
        /// <param name="parameter">params tha defined for some actions</param>
        public override bool HandleUserResponse(UserResponse response, object parameter = null)
        {
            // Depending on logic, this may need to handled by print or maintenance manager
            return _maintenanceManager.HandleUserResponse(response, parameter);
        }
        #endregion
    }
}
