/*
 * PrePrintState prepares a print job and decides when printing may start. On Enter it subscribes
 * to print-manager and maintenance-manager events, then asks the print manager to prepare while
 * holding the state machine's critical section. When the print manager reports ReadyToPrint, it
 * moves to Printing, unless a pre-print maintenance sequence is configured and not yet completed.
 * In that case it first switches the printer into in-job maintenance and starts the sequence, with
 * _startedPrePrintSequence stopping a second start. When maintenance ends cleanly the print
 * manager is told the sequence is complete. A Ready status sends the machine to Idle, and a
 * Continue response retries preparation.
 */
using System;
using System.ComponentModel;

using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.StateMachines;
using Common.Business.Interfaces.Sync;
using Common.Hardware;
using Common.Services;
using Common.Services.Errors;
using Common.Services.Interfaces.Errors;

using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.StateMachines.States
{
    /// <summary>
    /// The PrePrint state.
    /// </summary>
    public class PrePrintState : PrintStateBase
    {
        #region Fields

        /// <summary>
        /// The maintenanceManager instance.
        /// </summary>
        private readonly IMaintenanceManager _maintenanceManager;

        /// <summary>
        /// True if PrePrintSequence was started.
        /// </summary>
        private bool _startedPrePrintSequence;
        /// <summary>
        /// Used only to route maintenance-manager PropertyChanged handling through its Dispatch
        /// method.
        /// </summary>
        private readonly ICentralStateChanger  _stateChanger;
        /// <summary>
        /// Holds the constructor's state machine argument, read here for ErrorCancelInProcess;
        /// critical-section calls go through the inherited StateMachine property instead.
        /// </summary>
        private readonly IStateMachine _stateMachine;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates an instance of the PrePrint state.
        /// </summary>
        /// <param name="stateMachine">The parent's state machine.</param>
        /// <param name="operationFactory">The <see cref="IOperationFactory" /> instance.</param>
        /// <param name="printManager">The <see cref="IPrintManager" /> instance.</param>
        /// <param name="maintenanceManager">The <see cref="IMaintenanceManager" /> instance.</param>
        /// <param name="errorHandler">The IErrorHandler instance.</param>
        /// <param name="centralStateChanger">The ICentralStateChanger instance.</param>
        public PrePrintState(IStateMachine stateMachine,
                             IOperationFactory operationFactory,
                             IPrintManager printManager,
                             IMaintenanceManager maintenanceManager,
                             IErrorHandler errorHandler,
                             ICentralStateChanger centralStateChanger)
            : base(stateMachine, operationFactory, ApplicationState.PrePrint, printManager, errorHandler)
        {
            if (maintenanceManager == null)
                throw new ArgumentNullException(nameof(maintenanceManager));
            _maintenanceManager = maintenanceManager;
            _stateChanger = centralStateChanger ?? throw new ArgumentNullException(nameof(centralStateChanger));
            // Stored without its own null check, unlike the two managers above.
            _stateMachine = stateMachine;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The enter method.
        /// </summary>
        public override void Enter()
        {
            // Subscribing before preparing means a Status change raised while Prepare runs reaches
            // OnPrintManagerPropertyChanged.
            Subscribe();
            Prepare();
        }

        /// <summary>
        /// Handles user response.
        /// </summary>
        /// <param name="response">The <see cref="UserResponse"/> value.</param>
        /// <param name="parameter">The parameter.</param>
        /// <returns>True if success.</returns>
        public override bool HandleUserResponse(UserResponse response, object parameter = null)
        {
            if (response == UserResponse.Continue)
            {
                // The current operation is cleared before preparing again; any response other than
                // Continue is left unhandled and reported as false.
                CurrentOperation = null;
                Prepare();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Prepares for commencement of a print job.
        /// </summary>
        private void Prepare()
        {
            // Bails out before taking the critical section, so nothing needs releasing on this
            // path.
            if (_stateMachine.ErrorCancelInProcess || PrintManager.ErrorPending)
            {
                Logger.Log(LogLevel.Debug,
                           $"Prepare ignored due to error; PrintManagerStatus = {PrintManager?.Status}; PrinterStatus = {PrintManager?.Printer.Status}");
                return;
            }

            // The error check is repeated after entering the critical section because the flags
            // can change between the first check and this call; the repeat path must release the
            // section itself.
            StateMachine.SetCriticalSection(true);

            if (_stateMachine.ErrorCancelInProcess || PrintManager.ErrorPending)
            {
                Logger.Log(LogLevel.Debug,
                           $"Prepare ignored due to error; PrintManagerStatus = {PrintManager?.Status}; PrinterStatus = {PrintManager?.Printer.Status}");
                StateMachine.SetCriticalSection(false);
                return;
            }

           
            // Stays false on every branch except the one that calls PrintManager.Prepare, which
            // decides whether the critical section is released below.
            var success = false;
            var status = PrintManager.Status;

            switch (status)
            {
                // No connected device: an error is raised and preparation is not attempted.
                case PrintManagerStatus.NotConnected:
                    RaiseError(CycloneErrorsAlerts.DeviceNotConnected.Code);
                    break;

                // These five statuses are the only ones from which the print manager is asked to
                // prepare.
                case PrintManagerStatus.Ready:
                case PrintManagerStatus.InJob:
                case PrintManagerStatus.PrePrint:
                case PrintManagerStatus.InManualMaintenance:
                case PrintManagerStatus.ReadyToPrint:
                    Logger.Log(LogLevel.Debug, $"Prepare; PrintManagerStatus = {PrintManager?.Status}; PrinterStatus = {PrintManager?.Printer.Status}");
                    try
                    {
                        success = PrintManager.Prepare();
                    }
                    catch
                    {
                        // Released before rethrowing so an exception from Prepare does not leave
                        // the critical section set.
                        StateMachine.SetCriticalSection(false);
                        throw;
                    }

                    break;

                // A print manager that is aborting cannot be prepared, so a state error is raised.
                case PrintManagerStatus.Aborting:
                    RaiseError(CycloneErrorsAlerts.PrintManagerStateError.Code);
                    break;
                // Any other status is only logged; the machine stays in PrePrint.
                default:
                    Logger.Log(LogLevel.Error, "Cannot enter PrePrint when print manager in current state: " + PrintManager.Status);
                    break;
            }

            // The section is kept only when Prepare succeeded and the status read earlier was
            // PrePrint. Example: status Ready, Prepare returns true, so !true || Ready != PrePrint
            // is true and it is released; status PrePrint with success gives false, so it stays
            // set.
            var needUnlockCriticalSection = !success || status != PrintManagerStatus.PrePrint;
            if (needUnlockCriticalSection)
            {
                StateMachine.SetCriticalSection(false);
            }
        }

        /// <summary>
        /// Called when the PrintManager.PrintEngine's PropertyChanged event is raised.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event args.</param>
        protected override async void OnPrintManagerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Being async void, this handler returns to the event raiser at the first await, and
            // the rest of it runs when that await completes.
            if (e.PropertyName == "Status")
            {
                Logger.Log(LogLevel.Debug,
                           $"PropertyChanged; PrintManagerStatus = {PrintManager?.Status}; PrinterStatus = {PrintManager?.Printer.Status}");
                // A null print manager gives a null status, which matches no case and does
                // nothing.
                var status = PrintManager?.Status;

                switch (status)
                {
                    case PrintManagerStatus.ReadyToPrint:
                        Logger.Log(LogLevel.Debug,
                            $"PropertyChanged; PrePrintSequence = {_maintenanceManager.PrePrintSequence?.UniqueName}; "
                            + $"PrePrintSequenceCompleted = {PrintManager.PrePrintSequenceCompleted}; startedPrePrintSequence = {_startedPrePrintSequence}");
                        // The maintenance sequence runs only if one is configured and the print
                        // manager has not recorded it as completed; otherwise printing starts
                        // directly.
                        if (_maintenanceManager.PrePrintSequence != null && !PrintManager.PrePrintSequenceCompleted)
                        {
                            // A second ReadyToPrint while the sequence is under way must not start
                            // it again.
                            if (_startedPrePrintSequence)
                            {
                                Logger.Log(LogLevel.Warning,
                                    "PrintManager state changed to ReadyToPrint, but PrePrint sequence already running. Ignoring.");
                                break;
                            }

                            // Mark that PrePrint sequence has been started:
                            _startedPrePrintSequence = true;
                            Logger.Log(LogLevel.Debug, "PrePrintState putting printer into in-job maintenance state");
                            var success = await PrintManager.EnterInJobMaintenance();
                            if (!success)
                            {
                                Logger.Log(LogLevel.Error,
                                    "Error putting printer into in-job maintenance state");
                                // Cleared on failure so a later ReadyToPrint can try the sequence
                                // again.
                                _startedPrePrintSequence = false;
                                break;
                            }

                            // Holding the maintenance manager's SequenceCreationLock keeps the
                            // check and the sequence start together against other code taking the
                            // same lock.
                            lock (_maintenanceManager.SequenceCreationLock)
                            {
                                Logger.Log(LogLevel.Debug,
                                    $"Check before running a sequence: PrinterStatus = {PrintManager?.Printer.Status}; "
                                    + $"ErrorPending = {PrintManager.ErrorPending}");
                                // The conditions are checked again after the await, since an error
                                // may have arisen meanwhile, and the sequence starts only on an
                                // idle printer; otherwise the flag is cleared so a later
                                // ReadyToPrint retries.
                                if (!_stateMachine.ErrorCancelInProcess && !PrintManager.ErrorPending
                                    && PrintManager?.Printer.Status == PrinterStatus.Idle)
                                {
                                    Logger.Log(LogLevel.Debug, "PrePrintState running PrePrint maintenance");
                                    _maintenanceManager.PrepareForMaintenance(
                                        _maintenanceManager.PrePrintSequence.UniqueName, logToDb: false);
                                }
                                else
                                    _startedPrePrintSequence = false;
                            }
                        }
                        else
                        {
                            Logger.Log(LogLevel.Debug, "Change ApplicationState to Printing");
                            // ChangeState unsubscribes this state from its events before
                            // switching.
                            ChangeState(ApplicationState.Printing);
                        }

                        break;
                    case PrintManagerStatus.Ready:
                        Logger.Log(LogLevel.Debug, "Change ApplicationState to Idle");
                        // Ready means the job went away before printing, so the machine returns to
                        // Idle with permit true.
                        ChangeState(ApplicationState.Idle, true);
                        break;
                }
            }
        }

        /// <summary>
        /// Subscribes to events.
        /// </summary>
        protected override void Subscribe()
        {
            // The maintenance handlers come first, then the base adds the print-manager handlers
            // guarded by its _subscribed flag.
            _maintenanceManager.PropertyChanged += OnMaintenanceManagerPropertyChanged;
            _maintenanceManager.PromptUser += OnPromptUser;

            base.Subscribe();
        }

        /// <summary>
        /// Unsubscribes from events.
        /// </summary>
        protected override void UnSubscribe()
        {
            // Called by the base ChangeState, so leaving this state also detaches the
            // maintenance-manager handlers.
            _maintenanceManager.PropertyChanged -= OnMaintenanceManagerPropertyChanged;
            _maintenanceManager.PromptUser -= OnPromptUser;

            base.UnSubscribe();
        }


        protected virtual void OnMaintenanceManagerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The work is handed to the state changer with this state as sender and the original
            // event args.
            _stateChanger.Dispatch(OnMaintenanceManagerPropertyChangedWork, this, e);
        }

        private void OnMaintenanceManagerPropertyChangedWork(object sender, EventArgs e)
        {
            Logger.Log(LogLevel.Debug,
                       $"PropertyChanged; e.PropertyName = {(e as PropertyChangedEventArgs)?.PropertyName}; InMaintenance = {_maintenanceManager.InMaintenance}; DoNotResume = {_maintenanceManager.DoNotResume}");
            // Acts only on an InMaintenance change to false with DoNotResume unset, that is, when
            // maintenance has ended and may resume the job.
            if ((e as PropertyChangedEventArgs)?.PropertyName != "InMaintenance"
                || _maintenanceManager.InMaintenance || _maintenanceManager.DoNotResume) return;

            // Completion is reported only if no error cancel is running, no error is pending and
            // the maintenance manager was not cancelled by an error.
            if (!_stateMachine.ErrorCancelInProcess && !PrintManager.ErrorPending
                                                    &&
                                                    !_maintenanceManager.CancelledByError)
            {
                Logger.Log(LogLevel.Debug, "PrePrint sequence complete");
                PrintManager?.PrePrintSequenceComplete();
            }
            else
            {
                // Clearing the flag lets the next ReadyToPrint start the pre-print sequence again.
                _startedPrePrintSequence = false;
                Logger.Log(LogLevel.Debug,
                           $"PrePrint sequence is not complete - Need to restart PrePrint sequence: " +
                           $"ErrorCancelInProcess = {_stateMachine.ErrorCancelInProcess}, " +
                           $"ErrorPending = {PrintManager.ErrorPending}, " +
                           $"CancelledByError = {_maintenanceManager.CancelledByError}");
            }
        }


        /// <summary>
        /// Called when the maintenance manager requires prompting of the user.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event args.</param>
        private void OnPromptUser(object sender, PromptUserEventArgs e)
        {
            // Maintenance-manager prompts are passed on unchanged through this state's own prompt
            // event.
            RaisePromptUser(e.PromptName, e.UserAction, e.Parameter);
        }

        #endregion
    }
}
