/*
 * Asks the print manager to pause when the state is entered, then waits for Status notifications
 * to confirm the pause before moving to Paused. Subscribing happens before Pause is called, so a
 * Status change raised during the call is not missed. If Pause reports failure, the state backs
 * out at once instead of waiting.
 */
using System.ComponentModel;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.StateMachines;
using Common.Hardware;
using Common.Services;
using Common.Services.Interfaces;
using Common.Services.Logging;

using Jaldetia.Common.Utilities.Logging;

using Exception = System.Exception;
using Common.Services.Interfaces.Errors;

namespace Common.Business.StateMachines.States
{
    public class PausingState : PrintStateBase
    {
        public PausingState(IStateMachine stateMachine, IOperationFactory operationFactory,
            IPrintManager printManager, Common.Services.Interfaces.Errors.IErrorHandler errorHandler)
            : base(stateMachine, operationFactory, ApplicationState.Pausing, printManager, errorHandler)
        {
        }

        public override void Enter()
        {
            Subscribe();

            Logger.Log(LogLevel.Debug, "Entering PausingState");
            var success = PrintManager.Pause();

            if (!success)
            {
                Logger.Log(LogLevel.Critical, "PrintManager Pause - failed");
                // Unsubscribing before the state change keeps a late Status notification from
                // pushing the machine to Paused after the fallback; the fallback returns to
                // Printing while a job is still in progress and to Ready otherwise.
                UnSubscribe();
                ChangeState(PrintManager.JobInProgress ? ApplicationState.Printing : ApplicationState.Ready, false);
            }
            else
            {
                Logger.Log(LogLevel.Debug, "PrintManager Pause - success");
            }
        }

        protected override void OnPrintManagerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "Status")
                return;

            Logger.Log(LogLevel.Trace, $"PropertyChanged; PrintManagerStatus = {PrintManager?.Status}; PrinterStatus = {PrintManager?.Printer.Status}; IsPaused = {PrintManager?.IsPaused}");
            // A Status change counts as the pause completing only when IsPaused is true; otherwise
            // the state keeps waiting for a later notification.
            if (PrintManager is { IsPaused: true })
            {
                Logger.Log(LogLevel.Trace, "Sending request to change state to Paused");
                ChangeState(ApplicationState.Paused, true);
            }
            else
            {
                Logger.Log(LogLevel.Debug, "Request to change state to Paused was ignored");
            }
        }
    }
}
