/*
 * Finishes a print job, either by running the configured post-print maintenance sequence or, when
 * none is configured, by ending the job directly. While a sequence runs, the state listens to the
 * maintenance manager's property and prompt events and treats InMaintenance turning false as the
 * end of the sequence. Both completion paths then call PrintEnded, which may switch to Maintenance
 * for an active sequence scheduled on the unscheduled-print-ended prompt; otherwise
 * EnterMaintenanceState is called. _runningPostPrintSequence records whether a sequence is under
 * way and gates user responses.
 */
using System.ComponentModel;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.StateMachines;
using Common.Business.Operations;
using Common.Hardware;
using Common.Services;
using Common.Services.Errors;
using Common.Services.Interfaces;
using Common.Services.Logging;

using Jaldetia.Common.Utilities.Logging;

using Exception = System.Exception;
using Common.Services.Interfaces.Errors;
using System;

namespace Common.Business.StateMachines.States
{
    public class PostPrintState : PrintStateBase
    {
        private readonly IMaintenanceManager _maintenanceManager;
        private readonly IStateMachine _stateMachine;
        private bool _runningPostPrintSequence;

        public PostPrintState(IStateMachine stateMachine, IOperationFactory operationFactory,
            IPrintManager printManager, IMaintenanceManager maintenanceManager, Common.Services.Interfaces.Errors.IErrorHandler errorHandler)
            : base(stateMachine, operationFactory, ApplicationState.PostPrint, printManager, errorHandler)
        {
            if (maintenanceManager == null)
                throw new ArgumentNullException("maintenanceManager");
            _maintenanceManager = maintenanceManager;
            _stateMachine = stateMachine;
        }

        /// <summary>
        /// Enter is async void, so it can return to the caller before the printer has entered
        /// in-job maintenance, and the caller cannot await or catch what happens after the await.
        /// </summary>
        public override async void Enter()
        {
            if (_maintenanceManager.PostPrintSequence != null)
            {
                Subscribe();

                _runningPostPrintSequence = true;

                Logger.Log(LogLevel.Trace, "PostPrintState putting printer into in-job maintenance state");
                var success = await PrintManager.EnterInJobMaintenance(false);

                // On failure the flag is cleared, but the state stays subscribed and no state
                // change is requested here.
                if (!success)
                {
                    Logger.Log(LogLevel.Critical, "Error putting printer into in-job maintenance state");
                    _runningPostPrintSequence = false;
                }
                else
                {
                    // Holding SequenceCreationLock makes this check and the sequence start one
                    // step with respect to other code that takes the same lock, so the error and
                    // printer-status checks still hold when PrepareForMaintenance is called.
                    lock (_maintenanceManager.SequenceCreationLock)
                    {
                        Logger.Log(LogLevel.Trace, $"Check before running a sequence: PrinterStatus = {PrintManager?.Printer.Status}; ErrorPending = {PrintManager.ErrorPending}");
                        if (!_stateMachine.ErrorCancelInProcess && !PrintManager.ErrorPending &&
                            PrintManager?.Printer.Status == PrinterStatus.InJobMaintenance)
                        {
                            Logger.Log(LogLevel.Trace, "PostPrintState running post-print maintenance");
                            // Arguments false, IndexToStartValue, true are passed as they stand, the same as for
                            // the ReadyToPrint sequence.
                            _maintenanceManager.PrepareForMaintenance(_maintenanceManager.PostPrintSequence.UniqueName,
                                false, OperationRunner.IndexToStartValue, true);
                        }
                        else
                        {
                            // An error cancel in progress, a pending error or a printer not in
                            // InJobMaintenance means no sequence starts, and clearing the flag
                            // makes HandleUserResponse refuse responses.
                            _runningPostPrintSequence = false;
                        }
                    }
                }
            }
            else
            {
                PrintManager.JobEnd();

                if (!PrintEnded())
                {
                    EnterMaintenanceState();
                }
            }
        }

        public override bool HandleUserResponse(UserResponse response, object parameter = null)
        {
            // While no sequence is running, every response is refused; otherwise the response is
            // passed to the base handler.
            return _runningPostPrintSequence ? base.HandleUserResponse(response) : false;
        }


        protected override void Subscribe()
        {
            _maintenanceManager.PropertyChanged += OnMaintenanceManagerPropertyChanged;
            _maintenanceManager.PromptUser += OnPromptUser;
            base.Subscribe();
        }

        protected override void UnSubscribe()
        {
            _maintenanceManager.PropertyChanged -= OnMaintenanceManagerPropertyChanged;
            _maintenanceManager.PromptUser -= OnPromptUser;
            base.UnSubscribe();
        }

        protected virtual void OnMaintenanceManagerPropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            // Only the transition of InMaintenance to false is handled; notifications while
            // maintenance is still running are ignored.
            if (e.PropertyName != "InMaintenance" || _maintenanceManager.InMaintenance)
                return;

            // The error conditions are checked once before entering the critical section and again
            // inside it, because an error or cancel can start between the first check and
            // SetCriticalSection(true); the sequence is treated as complete only if both checks
            // pass.
            if (!_stateMachine.ErrorCancelInProcess && !PrintManager.ErrorPending)
            {
                StateMachine.SetCriticalSection(true);

                if (!_stateMachine.ErrorCancelInProcess && !PrintManager.ErrorPending)
                {
                    Logger.Log(LogLevel.Trace, "Post-print sequence complete");
                    _runningPostPrintSequence = false;
                    PrintManager.PostPrintSequenceComplete();

                    if (!PrintEnded())
                    {
                        EnterMaintenanceState();
                    }
                }
                else
                {
                        Logger.Log(LogLevel.Trace,
                        "PostPrint sequence is not complete - Need to restart PostPrint sequence");
                }

                StateMachine.SetCriticalSection(false);
            }
            else
            {
                    Logger.Log(LogLevel.Trace,
                    "PostPrint sequence is not complete - Need to restart PostPrint sequence");
                StateMachine.SetCriticalSection(false);
            }
        }

        private void OnPromptUser(object sender, PromptUserEventArgs e)
        {
            RaisePromptUser(e.PromptName, e.UserAction, e.Parameter);
        }

        private bool PrintEnded()
        {
            // When printing was started from maintenance, the alert lookup is skipped and the
            // caller goes on to EnterMaintenanceState.
            if (_maintenanceManager.PrintFromMaintenance)
                return false;

            // The first active sequence whose ScheduledAlert equals the unscheduled-print-ended
            // prompt code wins; its name is passed with the value 1 to the Maintenance state, and
            // returning true stops the caller from also calling EnterMaintenanceState.
            var sequenceConfiguration = OperationFactory.ActiveSequences.FirstOrDefault(i =>
                i.ScheduledAlert == CycloneErrorsAlerts.UnscheduledPrintEndedPrompt.Code);

            if (sequenceConfiguration != null)
            {
                StateMachine.ChangeState(ApplicationState.Maintenance,
                    new Tuple<string, int>(sequenceConfiguration.Name, 1), true);
                return true;
            }

            return false;
        }
    }
}
