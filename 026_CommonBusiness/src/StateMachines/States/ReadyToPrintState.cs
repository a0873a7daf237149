using System;
using System.Timers;

using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.StateMachines;
using Common.Services;
using Common.Services.Interfaces.Errors;

using Jaldetia.Common.Utilities.Helpers;
using Jaldetia.Common.Utilities.Helpers.Interfaces;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.StateMachines.States
{
    /// <summary>
    /// The Ready to Print state.
    /// </summary>
    public class ReadyToPrintState : StateBase
    {
        #region Fields

        /// <summary>
        /// The maintenanceManager instance.
        /// </summary>
        private IMaintenanceManager _maintenanceManager;

        /// <summary>
        /// The parameterManager instance.
        /// </summary>
        private readonly IParameterManager _parameterManager;

        /// <summary>
        /// Ready to Print state timer for printer door unlocking.
        /// </summary>
        private ITimer _readyToPrintStateTimer;

        /// <summary>
        /// The print manager instance.
        /// </summary>
        private readonly IPrintManager _printManager;

        /// <summary>
        /// Full time value that state waits before locking the printer.
        /// </summary>
        private int _timerToStop;

        /// <summary>
        /// Countdown value of the time we are waiting before locking the printer.
        /// </summary>
        private int _countdownSecondsValue;

        /// <summary>
        /// Value of 60 seconds, used in parameter conversion.
        /// </summary>
        private const int MINUTE_VALUE = 60;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates an instance of the Ready to Print state.
        /// </summary>
        /// <param name="stateMachine">The parent's state machine.</param>
        /// <param name="operationFactory">The <see cref="IOperationFactory" /> instance.</param>
        /// <param name="maintenanceManager">The <see cref="IMaintenanceManager" /> instance.</param>
        /// <param name="errorHandler">The IErrorHandler instance.</param>
        /// <param name="parameterManager">The <see cref="IParameterManager" /> instance.</param>
        /// <param name="printManager">The <see cref="IPrintManager" /> instance.</param>
        public ReadyToPrintState(IStateMachine stateMachine,
                         IOperationFactory operationFactory,
                         IMaintenanceManager maintenanceManager,
                         IErrorHandler errorHandler, IParameterManager parameterManager, IPrintManager printManager)
            : base(stateMachine, operationFactory, ApplicationState.ReadyToPrint, errorHandler)
        {
            if (maintenanceManager == null)
                throw new ArgumentNullException(nameof(maintenanceManager));
            if (parameterManager == null)
                throw new ArgumentNullException(nameof(parameterManager));
            if (printManager == null)
                throw new ArgumentNullException(nameof(printManager));

            _maintenanceManager = maintenanceManager;
            _parameterManager = parameterManager;
            _printManager = printManager;

        }

        /// <summary>
        /// Initializes timer for Printer Door unlocking via Ready To Print state.
        /// </summary>
        private void InitTimer()
        {
            // The timeout parameter is given in minutes and turned into seconds. Zero means 7200
            // seconds, and a value of 5 gives 300 seconds.
            _timerToStop = _parameterManager.GetIntegerValue(ParameterIDs.READY_TO_PRINT_TIMEOUT_MINUTES, false) == 0
                ? 7200 : _parameterManager.GetIntegerValue(ParameterIDs.READY_TO_PRINT_TIMEOUT_MINUTES, false) * MINUTE_VALUE;
            // Ticks every second, and each tick takes one second off the countdown.
            _readyToPrintStateTimer = new SaferTimer(false) { Interval = 1000 };
            _readyToPrintStateTimer.Elapsed += ReadyToPrintStateTimerElapsed;
        }

        /// <summary>
        /// Ready to Print state timer.
        /// </summary>
        private void ReadyToPrintStateTimerElapsed(object sender, ElapsedEventArgs e)
        {
            // Each tick after zero drives the count negative, so zero is reached exactly once per
            // Enter.
            if (_countdownSecondsValue == 0)
            {
                _readyToPrintStateTimer.Stop();
                Logger.Log(LogLevel.Debug, $"ReadyToPrintStateTimerElapsed: switch to Idle state after Ready to print timeout = {_timerToStop} minutes. ");
                Logger.Log(LogLevel.Debug, "ReadyToPrintStateTimerElapsed: Unlock the front door command before Idle state entering. ");
                // The door is unlocked before entering Idle.
                _printManager.Printer.LockUnlockDoor(false);
                EnterIdleState(false);
            }
            _countdownSecondsValue--;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The enter method.
        /// </summary>
        public override void Enter()
        {
            Subscribe();
            // The countdown is reset on every Enter from the value computed by InitTimer in
            // Subscribe.
            _countdownSecondsValue = _timerToStop;
            _readyToPrintStateTimer.Start();
        }

        /// <summary>
        /// Handles user response.
        /// </summary>
        /// <param name="response">The <see cref="UserResponse"/> value.</param>
        /// <param name="parameter">The parameter.</param>
        /// <returns>True if success.</returns>
        public override bool HandleUserResponse(UserResponse response, object parameter = null)
        {
            // User responses are forwarded to the maintenance manager.
            return _maintenanceManager.HandleUserResponse(response, parameter);
        }

        /// <summary>
        /// Subscribes to events.
        /// </summary>
        private void Subscribe()
        {
            _maintenanceManager.PromptUser += OnPromptUser;
            _printManager.PrintJobArrived += PrintManagerPrintJobArrived;
            // Each subscription creates a new timer and attaches the elapsed handler to it.
            InitTimer();
        }

        /// <summary>
        /// Unsubscribes from events.
        /// </summary>
        private void UnSubscribe()
        {
            _maintenanceManager.PromptUser -= OnPromptUser;
            _printManager.PrintJobArrived -= PrintManagerPrintJobArrived;

        }

        /// <summary>
        /// New job arrived: stop Ready to Print prerinter unlocking timer.
        /// </summary>
        private void PrintManagerPrintJobArrived(object sender, EventArgs e)
        {
            Logger.Log(LogLevel.Debug, "ReadyToPrint: Stop timer after new job arrived.");
            // Stopping keeps the countdown where it is, so a later Start continues from that
            // value.
            _readyToPrintStateTimer.Stop();
        }

        /// <summary>
        /// Clean-up when being disposed.
        /// </summary>
        /// <param name="disposing">True if disposing.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The maintenance manager is set to null to mark cleanup as done, so Dispose can
                // run again without detaching twice.
                if (_maintenanceManager != null)
                {
                    UnSubscribe();
                    _maintenanceManager = null;
                }

                if (_readyToPrintStateTimer != null)
                {
                    _readyToPrintStateTimer.Dispose();
                    _readyToPrintStateTimer = null;
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Called when the maintenance manager requires prompting of the user.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event args.</param>
        private void OnPromptUser(object sender, PromptUserEventArgs e)
        {
            RaisePromptUser(e.PromptName, e.UserAction, e.Parameter);
        }

        #endregion
    }
}
