/*
 * Reacts while the print job is paused: a Continue response from the user moves the machine to
 * Resuming, and a print manager Status change to Ready moves it to PostPrint. Enter subscribes to
 * print manager notifications before doing anything else, so the Status handler is live for the
 * whole time the state is active.
 */
using System.ComponentModel;
using Jaldetia.Common.Utilities.Logging;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.StateMachines;
using Common.Hardware;
using Common.Services;
using Common.Services.Errors;
using Common.Services.Interfaces;
using Common.Services.Interfaces.Errors;
using Common.Services.Logging;
using Exception = System.Exception;

namespace Common.Business.StateMachines.States
{
    public class PausedState : PrintStateBase
    {
        private readonly IAlertManager _alertManager;
        private readonly IPrintManager _printManager;

        public PausedState(IStateMachine stateMachine, IOperationFactory operationFactory,
            IPrintManager printManager, IAlertManager alertManager, IErrorHandler errorHandler)
            : base(stateMachine, operationFactory, ApplicationState.Paused, printManager, errorHandler)
        {
            if (alertManager == null) throw new ArgumentNullException("alertManager");
            _alertManager = alertManager;
            _printManager = printManager;
        }

        /// <summary>
        /// Every response other than Continue is refused by returning false and leaves the state
        /// unchanged; Continue requests Resuming and reports the response as handled.
        /// </summary>
        public override bool HandleUserResponse(UserResponse response, object parameter = null)
        {
            if (response != UserResponse.Continue)
            {
                return false;
            }

            ChangeState(ApplicationState.Resuming, true);
            return true;
        }

        public override void Enter()
        {
            Subscribe();

            Logger.Log(LogLevel.Trace, "Entering PausedState");
            _printManager.IsPaused = false;
        }

        protected override void OnPrintManagerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "Status")
                return;
            
            Logger.Log(LogLevel.Trace, $"PropertyChanged; PrintManagerStatus = {PrintManager?.Status}; PrinterStatus = {PrintManager?.Printer.Status}");
            // The pattern fails both when PrintManager is null and when its Status is anything but
            // Ready, so a null manager never triggers PostPrint.
            if (PrintManager is not { Status: PrintManagerStatus.Ready })
                return;

            Logger.Log(LogLevel.Trace, "Sending request to change state to PostPrint");
            ChangeState(ApplicationState.PostPrint, true);
        }
    }
}
