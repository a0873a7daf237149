/*
 * Implements the print manager's stop paths: cancelling or pausing a job, scheduling in-job
 * maintenance, preparing for error handling, switching the printer into and out of maintenance and
 * service, and restoring counters and restart slice when a failed job is resumed. Most methods
 * pick a branch from the current Printer.Status or print manager Status, then send commands to the
 * printer, the print controller and the QuavaVio wrapper in a fixed order. Status changes for
 * pause and scheduled cancel go through ChangeStatus under _statusLock. Cancel stores
 * _cancelFromError so CompletePostPrintCancel can later record the job as aborted or completed.
 * CalculateSliceTimeout must set the interval of _waitForLastTravelBeforeIjmTimer before that
 * timer is started.
 */
using System;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Interfaces;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Models;
using Common.Business.Interfaces.Models.PrintJobs;
using Common.Business.Interfaces.Operations;
using Common.Business.Interfaces.StateMachines;
using Common.Business.Interfaces.Wrappers;
using Common.Business.Managers.Components;
using Common.Business.Models;
using Common.Business.Models.PrintJobs;
using Common.Business.Models.PrintJobs.Wrappers;
using Common.Business.Models.PrintJobs.Wrappers.TransformWrappers;
using Common.Hardware;
using Common.Hardware.Interfaces.QuavaVio;
using Common.Hardware.Interfaces.Printer;
using Common.Hardware.PringPositionOffsets;
using Common.Services;
using Common.Services.Interfaces;
using Common.UniLogger;
using Common.Utilities.Extensions;
using Common.Utilities.Models;

using Jaldetia.Common.Utilities.Events;
using Jaldetia.Common.Utilities.Helpers;
using Jaldetia.Common.Utilities.Logging;
using StudioApi;

namespace Common.Business.Managers
{
    /// <summary>
    /// Top-level manager for managing all PrintJobs.
    /// </summary>
    internal partial class PrintManager : ManagerBase, IPrintManager, IPrinterClient, IPrinterStatusClient, IPrintControllerClient, IPrinterComponentClient
    {
        /// <summary>
        /// Returns true in every branch except a rejected ScheduleCancel change in the PostPrint
        /// case, so callers cannot treat true as proof that the job stopped. The branch is chosen
        /// from the printer status read once at entry, not from the print manager status.
        /// </summary>
        public bool Cancel(bool cancelFromError = false)
        {
            Logger.Log(LogLevel.Alg, $"PrintManagerCancel - Start");
            ThrowOnDisposed();
            // The status is read once and reused, so the switch and the log line see the same
            // value even if the printer changes state while the method runs.
            PrinterStatus printerStatus = Printer.Status;

            Logger.Log(LogLevel.Alg, $"PrintManagerCancel - PrintManagerStatus = {Status}; " +
                  $"ApplicationState = {StateMachine.State}; " +
                  $"stopIsEnabled = {IsCancelEnable}; " +
                  $"cancelFromError = {cancelFromError};");

            // When stopping is disabled and the request did not come from an error, the request is
            // only recorded in CancelWasSelected and reported as accepted, and nothing is sent to
            // the hardware. An error-driven cancel always goes past this check.
            if (!IsCancelEnable && !cancelFromError)
            {
                Logger.Log(LogLevel.Alg, $"Stop is disabled now");
                CancelWasSelected = true;
                return true;
            }
            // CompletePostPrintCancel reads this later to close the job record as PrintAborted
            // rather than PrintCompleted.
            _cancelFromError = cancelFromError;
            JobStopped = true;
            Logger.Log(LogLevel.Alg, $"PrintManagerCancel - PrinterStatus = {printerStatus};");

            switch (printerStatus)
            {
                case PrinterStatus.NotConnected:
                    Logger.Log(LogLevel.Alg, "Cancelling print job - board not connected");
                    // With no board connected, only the local job and the data path are stopped,
                    // and nothing is sent to the printer.
                    PrintJob?.Cancel();
                    Logger.Log(LogLevel.Alg, $"Stop Data Path DMA");
                    StopDatapathDma();
                    
                    break;
                case PrinterStatus.PowerUp:
                    Logger.Log(LogLevel.Alg, $"PrintManagerCancel - PrinterStatus is PowerUp. No change.");
                    break;

                case PrinterStatus.WarmingUp:
                    Logger.Log(LogLevel.Alg, $"PrintManagerCancel - Canceling a waiting job!");
                    // A warming-up job has not started printing, so the wrapper is told to stop it
                    // as aborted by the user, using the current restart slice id.
                    _quavaVioWrapper.StopPrintJob(_studioRestartSliceId, StudioError.PrintAbortedByUserErrorId);
                    StopDatapathDma();

                    Logger.Log(LogLevel.Alg, "Send JobCancel to printer");
                    Printer.JobCancel();
                    // The job is ended outright here, so JobStopped and PlannedStopCompleted are
                    // cleared again for the next job.
                    JobEnd();
                    JobStopped = false;
                    PlannedStopCompleted = false;
                    break;

                case PrinterStatus.Idle:
                case PrinterStatus.Printing:
                case PrinterStatus.Scheduled:
                    
                    
                    Logger.Log(LogLevel.Alg, "Cancelling print job");
                    var printJob = PrintJob;
                    if (printJob != null)
                    {
                        // The cancel reason is taken from the error currently being processed and
                        // set before Cancel, so the job records why it stopped.
                        printJob.CancelReason = _errorManager.CurrentErrorInProcessCode();
                        printJob.Cancel();
                    }

                    Logger.Log(LogLevel.Alg, "Stop writing data to head board");
                    _printController.CancelPrint();
                    StopDatapathDma();
                    Printer.JobCancel();
                    break;

                case PrinterStatus.PrePrinting:
                case PrinterStatus.Paused:
                    Logger.Log(LogLevel.Alg, "Stop Slice timeout timer.");
                    // The slice timeout timer is stopped before the status moves to Cancelling, so
                    // it cannot expire during the cancel.
                    PrintJob?.StopTimer();

                    Logger.Log(LogLevel.Alg, "Send request to change PrintManagerStatus to Cancelling");
                    ChangeStatus(PrintManagerStatus.Cancelling);

                    Logger.Log(LogLevel.Alg, "Cancelling print job");
                    PrintJob?.Cancel();
                    Logger.Log(LogLevel.Alg, "Stop writing data to head board");
                    _printController.CancelPrint();

                    if (printerStatus == PrinterStatus.PrePrinting)
                    {
                        //** HACK - this sleep allows time for the Pause and CancelPrint commands to make it
                        // all the way down to the head board... This sometimes takes more than 100msec  **
                        Logger.Log(LogLevel.Alg, "Before wait due to PrePrint");
                        Thread.Sleep(1000);
                        Logger.Log(LogLevel.Alg, "After wait due to PrePrint");
                    }

                    Logger.Log(LogLevel.Alg, "Send JobCancel to printer");
                    Printer.JobCancel();
                    break;

                case PrinterStatus.PostPrint:
                    // A PostPrint application state means a post-print cancel is already in
                    // progress, so a second request returns at once without sending anything.
                    if (StateMachine.State == ApplicationState.PostPrint)
                    {
                        Logger.Log(LogLevel.Alg, "PrintManagerCancel - ApplicationState is already in PostPrint. Wait...");
                        return true;
                    }

                    // The job id is kept before the job is cancelled or cleared, so the job can be
                    // found again for resuming.
                    _resumableJobId = PrintJob.JobId;

                    Logger.Log(LogLevel.Alg, "Stop Slice timeout timer.");
                    PrintJob?.StopTimer();

                    if (printerStatus != PrinterStatus.Paused)
                    {
                        // A cancel caused by an error stops at once: it halts the timer, pauses
                        // the controller and the job, stops head board writes, cancels the job,
                        // and only then moves the status to Cancelling under the lock.
                        if (cancelFromError)
                        {
                            Logger.Log(LogLevel.Alg, "Cancel by Error");

                            Logger.Log(LogLevel.Alg, "Stop waitForLastTravelBeforeIjmTimer timer.");
                            _waitForLastTravelBeforeIjmTimer.Stop();

                            Logger.Log(LogLevel.Alg, "Pausing the print controller");
                            _printController.Pause();

                            PrintJob?.Pause();

                            Logger.Log(LogLevel.Alg, "Stop writing data to head board");
                            _printController.CancelPrint();

                            PrintJob?.Cancel();

                            lock (_statusLock)
                            {
                                Logger.Log(LogLevel.Alg, "Send request to change PrintManagerStatus to Cancelling");
                                ChangeStatus(PrintManagerStatus.Cancelling);

                            }
                        }
                        else
                        {
                            // A user cancel during printing is scheduled instead: the timer
                            // interval is derived from platter speed so the last slice can finish
                            // before the printer enters in-job maintenance.
                            CalculateSliceTimeout();

                            SetScheduleCancelState();

                            // ChangeStatus can leave the status unchanged, so the status is read
                            // back. If it did not become ScheduleCancel, the method returns false
                            // and the timer is never started.
                            if (Status != PrintManagerStatus.ScheduleCancel)
                            {
                                Logger.Log(LogLevel.Alg, $"PrintManager Status is {Status}, change to PrintManagerStatus.ScheduleCancel failed");
                                return false;
                            }

                            Logger.Log(LogLevel.Alg, $"Start waitForLastTravelBeforeIjmTimer timer for {_waitForLastTravelBeforeIjmTimer.Interval / 1000d:0.00} seconds.");
                            _waitForLastTravelBeforeIjmTimer.Start();

                            // sets appropriate bit to printer
                            Printer.EnteringScheduledIJM();

                            // If the planned stop is already done or no travels are queued, there
                            // is nothing left to wait for, so StopPrint runs now instead of
                            // waiting for the timer.
                            if (PlannedStopCompleted || !AnyTravelsInQueue)
                            {
                                Logger.Log(LogLevel.Alg, PlannedStopCompleted
                                    ? @"""Planned stop"" case - continue to StopPrint() immediately"
                                    : @"""No travels to print"" case - continue to StopPrint() immediately");
                                StopPrint();

                            }
                        }
                    }

                    break;

                case PrinterStatus.PrintingDone:
                    Logger.Log(LogLevel.Alg, $"PrintManagerCancel - Stop is disabled now");
                    return true;
                // Any printer status not listed above forces the print manager back to Idle.
                default:
                    Logger.Log(LogLevel.Err, "PrintManagerCancel - No case found! Change to Idle");
                    ChangeStatus(PrintManagerStatus.Idle);
                    break;
            }

            return true;
        }

        /// <summary>
        /// Finishes a cancel after post-print. If the job turns out to be Completed, the normal
        /// completion path takes over and the teardown below is skipped, apart from setting
        /// _cancelWaitUntilMainBoardPrinting.
        /// </summary>
        private void CompletePostPrintCancel()
        {
            Logger.Log(LogLevel.Alg, $@"{nameof(CompletePostPrintCancel)};");
            if (PrintJob != null)
            {
                if (this.PrintJob.Status == PrintJobStatus.Completed) // It is possible to get into this function without passing the isCompletePrintingReceived here correctly
                {
                    Logger.Log(LogLevel.Alg, "Call to StopPrintingWhenJobCompleted from CompletePostPrintCancel...");
                    StopPrintingWhenJobCompleted();
                    _cancelWaitUntilMainBoardPrinting = true;
                    return;
                }
            }

            // Teardown order: stop the data path, close the job record, clear the job and print
            // state, reset the Z offset, and raise PrintJobCancelled last, so handlers see the
            // state already cleared.
            StopDatapathDma();
            ClosePrintJobDataRecord(_cancelFromError ? MaintenanceDbStatus.PrintAborted : MaintenanceDbStatus.PrintCompleted);
            _cancelWaitUntilMainBoardPrinting = true;

            Logger.Log(LogLevel.Alg, "Clearing print job");
            ClearPrintJob();

            ClearPrintState();
            ResetZAxisOffset();

            PrintJobCancelled.RaiseEvent(this);
        }

        /// <summary>
        /// The whole decision runs under _statusLock, so the status read by the switch cannot
        /// change before the Pausing transition is made. Returns false only for statuses that
        /// cannot be paused.
        /// </summary>
        public bool Pause()
        {
            lock (_statusLock)
            {
                Logger.Log(LogLevel.Alg, $"PrintManagerPause - PrintManagerStatus = {Status}; " +
                      $"PrinterStatus = {Printer.Status}");

                switch (Status)
                {
                    case PrintManagerStatus.Scheduled:
                        // Scheduled can be paused only while the printer is pre-printing or
                        // warming up. In that case it jumps to the shared pause path; otherwise it
                        // falls out to the failure log and returns false.
                        if (Printer.Status == PrinterStatus.PrePrinting ||
                            Printer.Status == PrinterStatus.WarmingUp)
                        {
                            goto case PrintManagerStatus.PrintingPaused;
                        }

                        break;

                    case PrintManagerStatus.PrintingPaused:
                    case PrintManagerStatus.PrintingPaused_TimeExpired:
                    case PrintManagerStatus.Printing:
                    case PrintManagerStatus.Cancelling:
                    case PrintManagerStatus.Pausing:
                    case PrintManagerStatus.ReadyToResume:
                    case PrintManagerStatus.SchedulePause:
                    case PrintManagerStatus.ScheduleCancel:
                        Logger.Log(LogLevel.Wrn, $"Send request to change PrintManagerStatus to Pausing; " +
                                                 $"PrintManagerStatue = {Status}");
                        ChangeStatus(PrintManagerStatus.Pausing);

                        Logger.Log(LogLevel.Alg, "Stop waitForLastTravelBeforeIjmTimer timer.");
                        // The scheduled-maintenance timer is stopped so it cannot start a second
                        // transition while the pause is in progress.
                        _waitForLastTravelBeforeIjmTimer.Stop();

                        _printController.Pause();
                        PrintJob?.Pause();

                        Logger.Log(LogLevel.Alg, "Stop writing data to head board");
                        _printController.CancelPrint();
                        CanPause = true;

                        // EnterInJobMaintenanceState is sent only if the printer is not already
                        // Paused, so the command is not repeated.
                        if (Printer.Status != PrinterStatus.Paused)
                        {
                            Logger.Log(LogLevel.Alg, "PrintManagerPause - Entering InJobMaintenance");
                            Printer.EnterInJobMaintenanceState();
                        }

                        return true;
                }

                Logger.Log(LogLevel.Err, $"PrintManager cannot pause! " +
                                         $"Current PrintManagerStatus = {Status}");
                return false;
            }
        }

        public void JobEnd()
        {
            Logger.Log(LogLevel.Alg, "Sending JobEnd");
            Printer.JobEnd();
        }

        /// <summary>
        /// EnableStop runs first, so stopping stays possible even when the printer status stops the
        /// rest of the preparation.
        /// </summary>
        public void PrepareForErrorHandling()
        {
            Logger.Log(LogLevel.Alg, "PrepareForErrorHandling - Start");

            EnableStop(true);

            string doorFront;
            string doorSide;

            // PressVac and the service-station move are sent only while the printer is Idle or
            // Paused. Any other status logs an error and returns.
            if (Printer.Status != PrinterStatus.Idle &&
                !(Printer.Status == PrinterStatus.Paused))
            {
                Logger.Log(LogLevel.Err, $@"Can't perform PressVac enable = true and sending Heads block to Service Station; PrinterStatus = {Printer.Status}; PrintManagerStatus = {Status}. ");
                return;
            }

            Logger.Log(LogLevel.Alg, $"Sending PressVac enable = true. PrintManagerStatus = {Status} ");
            Printer.ConfigurePressVac(true);

            // A true door flag means open. Index 1 is logged as the front door and index 2 as the
            // side door, and both feed the safety check below.
            doorFront = Printer.Safety.Doors[1] ? "Open" : "Closed";
            doorSide = Printer.Safety.Doors[2] ? "Open" : "Closed";
            Logger.Log(LogLevel.Alg, $@"{string.Join(",\t", Printer.AxisStatuses.Select(i => i.Name))}");
            Logger.Log(LogLevel.Alg, $@"{string.Join(",\t", Printer.AxisStatuses.Select(i => i.Enabled))}");

            var printheadR = Printer.AxisStatuses.FirstOrDefault(i => i.Name == "printhead_r");
            Logger.Log(LogLevel.Alg, $@"Safety: FrontDoorA = {doorFront} ," +
                                     $@"FrontDoorB = {doorSide} ," +
                                     $@"PrintheadR axis: Enable = {printheadR?.Enabled}");

            // The heads move to the service station only when the printhead_r axis is present and
            // enabled and both checked doors are closed. If the axis is missing, printheadR is
            // null and the move is skipped.
            if (printheadR != null && printheadR.Enabled && !Printer.Safety.Doors[1] && !Printer.Safety.Doors[2])
            {
                Logger.Log(LogLevel.Alg, $@"PrintheadR enabled and Safety is OK. Sending Heads block to Service Station");
                Printer.MaintMoveToSSAsync();
            }
            else
            {
                Logger.Log(LogLevel.Alg, $@"Can't move PrintheadR axis because safety.");
            }
        }

        public void EnterErrorState()
        {
            // The trigger is queued to the system director on every call. Only the printer command
            // is skipped when the status is already Error.
            _systemDirector.EnqueueTrigger(TelnedexSolvatoTriggerId.PrintManagerRequestEnterErrorState);
            if (Status == PrintManagerStatus.Error)
            {
                Logger.Log(LogLevel.Alg, "Current PrintManagerStatus is Error and we don't send to Printer EnterErrorState");
                return;
            }

            Printer.EnterErrorState();
        }

        public void StartInMaintenance(string sequence, int index)
        {
            // An empty sequence or an index of -99 returns without raising MaintenanceStartup.
            if (sequence == string.Empty || index == -99)
            {
                return;
            }

            MaintenanceStartup.RaiseEvent(this, new StartupInMaintenanceEventArgs(sequence, index));
        }

        public void EnterMaintenance()
        {
            Printer.EnterMaintenanceState();
        }

        public void LeaveMaintenance()
        {
            Printer.LeaveMaintenanceState();
        }

        public void EnterService()
        {
            // The printer is asked to enter maintenance only if the print manager is not already
            // in Maintenance.
            if (Status != PrintManagerStatus.Maintenance)
            {
                Logger.Log(LogLevel.Alg, "Sending request to printer to EnterMaintenanceState");
                Printer.EnterMaintenanceState();
            }

            // The saved state object is created once and reused. Its values are overwritten on
            // each call, so only the state before the latest EnterService call is kept.
            if (_previousServiceState == null)
            {
                _previousServiceState = new PreviousServiceState();
            }
            // The current values are saved before the Set calls below change them, so LeaveService
            // can restore them.
            _previousServiceState.EnvironmentMode = Printer.EnvironmentControlState;
            _previousServiceState.HeaterState = Printer.HeaterState;
            _previousServiceState.LevelSenseState = MdsLevelSenseState.Low;
            Printer.SetEnvironmentControlState(EnvironmentControlState.Off);
            Printer.SetHeaterState(5);
            Printer.SetLevelSenseState(MdsLevelSenseState.Off);

        }

        /// <summary>
        /// Assumes EnterService has run first and filled _previousServiceState, and restores the
        /// saved environment mode, heater state and level sense state.
        /// </summary>
        public void LeaveService()
        {
            Printer.SetEnvironmentControlState(_previousServiceState.EnvironmentMode);
            Printer.SetHeaterState((int)_previousServiceState.HeaterState);
            Printer.SetLevelSenseState(_previousServiceState.LevelSenseState);
        }

        /// <summary>
        /// Interval in ms is 2000 / platter speed in rev/s × revolutions per slice × timeout
        /// factor. For example, 0.5 rev/s, 1 revolution per slice and a factor of 2 give 2000 / 0.5
        /// × 1 × 2 = 8000 ms, logged as 8.00 seconds.
        /// </summary>
        private void CalculateSliceTimeout()
        {
            // The default speed is used when there is no job or no job data.
            var platterSpeedRps = PrintJob?.PrintJobData?.PlatterSpeedRps ?? MinPlatterSpeedRpsDefault;
            this._waitForLastTravelBeforeIjmTimer.Interval = 
                2000f
                / platterSpeedRps
                * _parameterManager.GetFloatValue(ParameterIDs.PlattenRevolutionsPerSlice)
                * _parameterManager.GetIntegerValue(ParameterIDs.SliceTimeoutFactor);

            var sliceExpiration = DateTime.Now + TimeSpan.FromMilliseconds(this._waitForLastTravelBeforeIjmTimer.Interval);

            Logger.Log(LogLevel.Alg, $@"Wait for printing of last slice; sliceExpiration: {sliceExpiration}");
        }
        /// <summary>
        /// Schedules in-job maintenance without stopping at once. It sets the timer and
        /// SchedulePause, then tells the printer, so printing can finish the current slice first.
        /// Returns false unless the manager is Printing and the status change took effect.
        /// </summary>
        public async Task<bool> PauseForInJobMaintenance()
        {
            // Task.Delay(0) returns an already completed task, so the method carries on without
            // yielding.
            await Task.Delay(0);

            // Verify print manager is able to enter IJM
            if (Status != PrintManagerStatus.Printing)
            {
                Logger.Log(LogLevel.Err, "Printer must be printing to start in-job maintenance!");
                return false;
            }
            CalculateSliceTimeout();
            Logger.Log(LogLevel.Alg, "Sending request to printer to enter IJM state");
            SetSchedulePauseState();

            // The status is read back because ChangeStatus may not apply the transition. The timer
            // and the printer bit are only set once SchedulePause is confirmed.
            if (Status != PrintManagerStatus.SchedulePause)
            {
                Logger.Log(LogLevel.Alg, $"PrintManager Status is {Status}, change to PrintManagerStatus.SchedulePause failed");
                return false;
            }

            Logger.Log(LogLevel.Alg, $"Start waitForLastTravelBeforeIjmTimer timer for {_waitForLastTravelBeforeIjmTimer.Interval / 1000d:0.00} seconds.");
            _waitForLastTravelBeforeIjmTimer.Start();

            // sets appropriate bit to printer
            Printer.EnteringScheduledIJM();

            return true;
        }

        /// <summary>
        /// Wraps the SchedulePause transition in _statusLock, the same lock Pause and the
        /// error-driven cancel use.
        /// </summary>
        public void SetSchedulePauseState()
        {
            lock (_statusLock)
            {
                Logger.Log(LogLevel.Alg, "Send request to change PrintManagerStatus to SchedulePause");
                ChangeStatus(PrintManagerStatus.SchedulePause, false);
            }
        }

        /// <summary>
        /// Used by the non-error PostPrint cancel. The caller checks afterwards whether
        /// ScheduleCancel was actually reached.
        /// </summary>
        public void SetScheduleCancelState()
        {
            lock (_statusLock)
            {
                Logger.Log(LogLevel.Alg, "Send request to change PrintManagerStatus to ScheduleCancel");
                ChangeStatus(PrintManagerStatus.ScheduleCancel);
            }
        }



        /// <summary>
        /// Returns true only if the printer reaches in-job maintenance within _pauseCancelTimeout
        /// and no error is pending. The flag is passed unchanged to the wait.
        /// </summary>
        public async Task<bool> EnterInJobMaintenance(bool pausingForInJobMaintenance)
        {
            // If the printer is already Paused, the command is not sent again, but the wait below
            // still runs to confirm the transition.
            if (Printer.Status != PrinterStatus.Paused)
            {
                Logger.Log(LogLevel.Alg, "Sending InJobMaintenanceState message to printer");
                Printer.EnterInJobMaintenanceState();
            }
            else
            {
                Logger.Log(LogLevel.Alg, "Skip sending InJobMaintenanceState message to printer - already in InJobMaintenance");
            }

            Logger.Log(LogLevel.Alg, "Waiting for to receive in-job maintenance state transition from printer");
            if (!await WaitForInJobMaintenance(this._pauseCancelTimeout, pausingForInJobMaintenance))
            {
                Logger.Log(LogLevel.Alg, "Timed out while waiting for printer to go to InJobMaintenanceState or exit for other reason.");
                return false;
            }

            // An error that arrives during the wait takes priority, so maintenance is refused even
            // though the printer reached the state.
            if (ErrorPending)
            {
                Logger.Log(LogLevel.Wrn, "Error event pending. Will not start in-job maintenance");
                return false;
            }


            return true;
        }

        /// <summary>
        /// Ends the controller's job before clearing the head board SPI interrupts. The cancel,
        /// pause and completion paths above all call this.
        /// </summary>
        private void StopDatapathDma()
        {
            Logger.Log(LogLevel.Alg, "Send StopDatapathDma");
            _printController.JobEnd();
            Printer.ClearHdbSpiInterrupts();
        }

        private void SetResumedJob()
        {
            Logger.Log(LogLevel.Alg, $@"Run {nameof(SetResumedJob)}");
            // Only the first item of the returned tuple is used.
            var failedJob = this.GetFailedPrintJob(true).Item1;

            // With no failed job, or a failed job with no recoverable data, both restart ids are
            // reset to 0, so printing starts from the beginning.
            if (failedJob == null)
            {
                Logger.Log(LogLevel.Alg, "failedPrintJob is null");
                _studioRestartSliceId = 0;
                _jobRestartTravelId = 0;
            }

            else if (failedJob.RecoverablePrintJob == null)
            {
                Logger.Log(LogLevel.Alg, "RecoverablePrintJob is null");

                _studioRestartSliceId = 0;
                _jobRestartTravelId = 0;
            }

            else if (failedJob.RecoverablePrintJob.IsStudioPrintJob)
            {
                Logger.Log(LogLevel.Alg, "SlicePrintJobModel - SetResumedJob");

                // A LastSlice above -1 shows that slices were already recorded, so the job is
                // marked as resumed even if it was not flagged as one.
                if (!this.IsResumedJob && failedJob.RecoverablePrintJob.LastSlice > -1)
                {
                    Logger.Log(LogLevel.Wrn, "Studio job is not a resumed Job, but we have Recoverable Print Job from DB");
                    // This may happen when a printjob's slices have started uploading a new value, but the job then crashes before slices have come down onto the headboard
                    this.IsResumedJob = true;
                }

                // Restart begins at the slice after the last recorded one. For example, LastSlice
                // 41 gives 42, and LastSlice -1 gives 0.
                this._studioRestartSliceId = failedJob.RecoverablePrintJob.LastSlice + 1;
                // Each chained assignment sets both the at-start value and the running value of
                // the counter to the stored figure.
                this._knockCountForCurrJobAtStart = this._knockCountForCurrJob = failedJob.RecoverablePrintJob.KnockCountForCurrJob;
                this._thetaStallForCurrentJobAtStart = this._thetaStallForCurrentJob = failedJob.RecoverablePrintJob.ThetaStallForCurrentJob;
                this._thetaEncoderErrorForCurrentJobAtStart = this._thetaEncoderErrorForCurrentJob = failedJob.RecoverablePrintJob.ThetaEncoderErrorForCurrentJob;
                this._airSliceOffsetForCurrJob = failedJob.RecoverablePrintJob.AirSliceOffset;

                (this.PrintJob as Common.Business.Models.PrintJobs.SlicePrintJobModel)?.SetResumedJob(this._studioRestartSliceId, this.IsResumedJob);
                // A LastSlice of -1, meaning no slice was recorded, is passed to the wrapper as 0.
                // Any other value is passed unchanged.
                this._quavaVioWrapper.SetLastSliceId(failedJob.RecoverablePrintJob.LastSlice == -1 ? 0 : failedJob.RecoverablePrintJob.LastSlice);
            }
        }
    }
}
