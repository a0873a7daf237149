/*
 * Runs the print manager's side of a print job: setting the job up, waiting for the main board to
 * reach the printing or in-job maintenance state, tearing the job down, and reacting to printer
 * notifications. Every public Update and ReconnectToMainBoardDone method except
 * UpdateRollerBathIsInPlace wraps its data in a ManagerArgs object and queues a private handler on
 * the general message queue of _managerExecuter, so the handlers run later on that queue rather
 * than on the caller's thread. The handlers share the current PrintJob, the status flags and the
 * precondition mask. SetupPrintJob must run before PrepareForPrint and the travel-done handlers,
 * since those use PrintJob. _waitLock and _waitingUntilMainBoardPrinting let HandlePrinterIdle
 * ignore an idle report while WaitUntilMainBoardPrinting is still polling.
 */
using Common.Business.Errors;
using Common.Business.Helpers;
using Common.Business.Interfaces;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Models.PrintJobs;
using Common.Business.Interfaces.Operations;
using Common.Business.Interfaces.Printer;
using Common.Business.Interfaces.Sync;
using Common.Business.Interfaces.Wrappers;
using Common.Business.ManagersArgs;
using Common.Business.Models.PrintJobs;
using Common.Hardware;
using Common.Hardware.Interfaces.Heater;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.Errors;
using Common.Services.Interfaces;
using Common.Services.Interfaces.GenuineMaterial;
using Common.Services.InternetDevices;
using Common.Services.LogService;
using Common.Services.UnilogIoC;
using Common.Utilities;
using Common.Utilities.Diagnostics;
using Common.Utilities.LogService;
using Common.Utilities.Wrappers;
using Common.UtilitiesInterface.ClassLibrary;
using Jaldetia.Common.Utilities;
using Jaldetia.Common.Utilities.Events;
using Jaldetia.Common.Utilities.Interfaces;
using Jaldetia.Common.Utilities.Logging;
using System;
using System.ComponentModel;
using System.Threading.Tasks;

#pragma warning disable CS0067

namespace Common.Business.Managers
{
    internal partial class PrintManager : ManagerBase, IPrintManager,
        IPrinterClient, IPrinterStatusClient,
        IPrintControllerClient, IPrinterComponentClient
    {
        #region Print Job

        private void SetupPrintJob(Interfaces.Models.PrintJobs.IPrintJobModel printJobModel)
        {
            // Any earlier cleared-job record is reset before the new job is stored. PrintJob is
            // assigned first because every later step reads it.
            ResetClearedPrintJobRecord();
            PrintJob = printJobModel;
            var modeFromPrintJobModel = WorkingMode.M450;
            try
            {
                // Enum.Parse accepts a defined mode name and also a numeric string. It throws on
                // null, an empty string or an unknown name, so the catch block chooses M360
                // whatever the text was.
                modeFromPrintJobModel = (WorkingMode)Enum.Parse(typeof(WorkingMode), printJobModel.PrintJobData.PrintMode);
            }
            catch
            {
                modeFromPrintJobModel = WorkingMode.M360;
                Logger.Log(LogLevel.Warn, $"Requested unknown print mode for the job { printJobModel.PrintJobData.PrintMode}. { modeFromPrintJobModel.ToString()} will be used instead.");
            }

            SwitchVirtualChannelsConfiguration(modeFromPrintJobModel);
            // Setting this flag here, before the slice-to-travel check, makes ClearPrintJob
            // restore the material manager's working mode even when setup is cancelled below.
            _switchVirtualChannelsConfigurationDone = true;

            //add the reconcilling call back from the latest slicer to wait for the 
            //reconcilling solution for the inkjet operations
            InitS2T();
            PrintJob.Initialize();
            _cancelledBySliceToTravelError = false;
            Logger.Log(LogLevel.Debug, "Check S2T init stage");
            if (PrintJob is SlicePrintJobModel slicePrintJobModel)
            {
                // Only slice-based jobs go through this check. If it fails, the GCP stop is sent
                // with the job's current slice id, the job is cancelled and setup ends before any
                // event handler is attached.
                if (slicePrintJobModel.SliceToTravelInitializeJobSuccessfull() == false)
                {
                    Logger.Log(LogLevel.Debug,
                        $"Send stop print to GCP due to Error");
                    _quavaVioWrapper.StopPrintJob(PrintJob.CurrentSliceId,
                  StudioError.HostTcpErrorErrorId);
                    _cancelledBySliceToTravelError = true;
                    Cancel(true);
                    return;
                }
            }

            // Handlers are attached only after a successful check. ClearPrintJob still removes
            // them on the cancel path, and removing a handler that was never attached has no
            // effect.
            PrintJob.PropertyChanged += OnPrintJobModelPropertyChanged;
            PrintJob.SliceComplete += OnPrintJobModelSliceComplete;
            NotifyPropertyChanged(nameof(this.PrintJob));

            // For a Studio job, a resumed run updates the recovery record. A new run creates the
            // job data record from the metadata name and the job id only if no record exists yet.
            if (PrintJob is StudioPrintJobModel _studioPrintJob)
            {
                if (IsResumedJob)
                {
                    UpdateRecoveryPrintJobRecord();
                }
                else
                {
                    CreatePrintJobDataRecordIfNotExist(_printJobMetadata.JobName, _studioPrintJob.JobId);
                }
            }
            // The travel-id mismatch count and the in-job-maintenance-timeout count start from
            // zero for each job. The job id is kept as the resumable id so that a later restart
            // can refer to it.
            ResetTravelIdMismatchCount();
            _startsOfIjmDueToTimeoutCount = 0;
            _resumableJobId = PrintJob.JobId;
            Logger.Log(LogLevel.Debug, $"ResumableJobId = {_resumableJobId}");
        }

        private void SetupPlatterPosition(PrintJobData printJob, bool isStudioPrintJob)
        {
            // The first matching source wins: a first-layer position already in the job data, then
            // a restart position above zero, then a value computed here. Only the last case moves
            // the platter and writes the position into the job.
            if (printJob.FirstLayerPlatterPositionMicrons.HasValue)
            {
                Logger.Log(LogLevel.Debug, $"Print job already has first layer platter position " +
                    $"{printJob.FirstLayerPlatterPositionMicrons} µm, not reading from DB");
            }
            else if (_restartJobPlatterPositionMicrons > 0f)
            {
                Logger.Log(LogLevel.Debug, $"Print job already has restart layer platter " +
                    $"position {_restartJobPlatterPositionMicrons} µm, not reading from DB");
            }
            else
            {
                // Studio jobs take their start height from GetStartZPositionForNewStudioJob. Other
                // jobs use the stored parameter for printing without job data.
                PlatterPositionMicrons = isStudioPrintJob ? GetStartZPositionForNewStudioJob() :
                    _parameterManager.GetIntegerValue(ParameterIDs.PlatterHeightForPrintingWithoutJobData, false);
                _quavaVioWrapper.SetPlatterPosition(PlatterPositionMicrons, true);
                Logger.Log(LogLevel.Debug,
                    $"FirstLayerPlatterPositionMicrons: PlatterPositionMicrons = {PlatterPositionMicrons} ; StartHeightOffsetMicrons = {printJob.StartHeightOffsetMicrons}");
                // The first layer sits at the platter position plus the job's start offset. For
                // example, 12000 µm with an offset of 300 µm stores 12300 µm.
                printJob.FirstLayerPlatterPositionMicrons = PlatterPositionMicrons + printJob.StartHeightOffsetMicrons;
            }
        }
        private void ClearPrintJob()
        {
            // Nothing here depends on a job being present except the unsubscribe, dispose and
            // channel revert steps. The counters below are reset even when PrintJob is already
            // null.
            if (PrintJob != null)
            {
                // Handlers are removed before Dispose, so a property or slice event raised while
                // the model is disposed does not reach this manager.
                PrintJob.PropertyChanged -= OnPrintJobModelPropertyChanged;
                PrintJob.SliceComplete -= OnPrintJobModelSliceComplete;
                PrintJob.Dispose();
                Logger.Log(LogLevel.Debug, "PrintJob is null");
                PrintJob = null;
                // The virtual channels go back to the material manager's current mode only when
                // SetupPrintJob switched them. The flag is then cleared so that a second clear
                // does not switch them again.
                if (_switchVirtualChannelsConfigurationDone)
                {
                    //revert back the virtual channels configuration to previous one
                    SwitchVirtualChannelsConfiguration(_materialManager.CurrentWorkingMode);
                    _switchVirtualChannelsConfigurationDone = false;
                }
            }
            ResetTravelIdMismatchCount();
            _startsOfIjmDueToTimeoutCount = 0;
            _errorManager?.ClearInPrintErrorCounters();
        }

        private void WaitUntilMainBoardPrinting(TimeSpan timeToWait)
        {
            // While this flag is set under _waitLock, HandlePrinterIdle ignores idle reports, so a
            // board that is still idle at start does not clear the job that is being started.
            lock (_waitLock)
            {
                _waitingUntilMainBoardPrinting = true;
            }

            // A cancel request made before the wait begins is discarded here. Only a request made
            // during the loop ends it.
            _cancelWaitUntilMainBoardPrinting = false;
            // The loop polls every 100 ms and checks the deadline only after each delay. With a 5
            // s wait, about 50 polls happen before the timeout.
            DateTime waitUntil = DateTime.Now + timeToWait;
            while (!(Printer.Status == PrinterStatus.Printing))
            {
                System.Threading.Tasks.Task.Delay(100).Wait();
                if (waitUntil <= DateTime.Now)
                {
                    break;
                }

                if (_cancelWaitUntilMainBoardPrinting)
                {
                    _cancelWaitUntilMainBoardPrinting = false;
                    break;
                }

                // When the board is idle and the job has already been cleared, there is nothing
                // left to wait for.
                if (Printer.Status == PrinterStatus.Idle && PrintJob == null)
                {
                    // Printing stopped and PrintJob cleared, stop waiting for printing
                    break;
                }

                // With _handleErrors set, a board error ends the wait early and is left to the
                // error handler. Without it, the loop keeps polling until the timeout.
                if ((Printer.Status == PrinterStatus.Error || Printer.Status == PrinterStatus.CriticalError) &&
                    _handleErrors)
                {
                    break;
                }
            }

            // Every exit other than reaching Printing or a handled error raises
            // PrintManagerTimeout, including the cancel and idle exits.
            if (Printer.Status != PrinterStatus.Printing)
            {
                if ((Printer.Status == PrinterStatus.Error || Printer.Status == PrinterStatus.CriticalError)
                    && _handleErrors)
                {
                    Logger.Log(LogLevel.Debug, "Could not continue to Printing state because of an error, an error handler should resolve this");
                }
                else
                {
                    RaiseErrorEvent(CycloneErrorsAlerts.PrintManagerTimeout.Code);
                    Logger.Log(LogLevel.Warn, "Timeout waiting for main board to go into printing state");
                }
            }
            else
            {
                // Once the board is printing, the job is told the printer is ready, the manager is
                // marked in progress and the start time is recorded. The job is then asked to
                // complete empty slices, a planned stop or the whole job.
                PrintJob?.PrinterReady();
                JobInProgress = true;
                PreparingJob = false;
                _printJobSummary.PrintStartTime = DateTime.Now;
                PrintJob?.CheckIfEmptySlicesShouldBeCompletedWhenPrintingStarted();
                PrintJob?.CheckIfPlannedStopIsNeededWhenPrintingStarted();
                PrintJob?.CheckIfJobShouldBeCompletedWhenPrintingStarted();
                //In rare cases the call "SliceToTravelCheckRestartAlignmentSuccessfull" in the with 
                //"CheckIfJobShouldBeCompletedWhenPrintingStarted" functions can clear the job when an empty job is sliced. 
                //Otherwise, the PrintJob will be cleared when handling FW idle. If the job is not cleared and there are no travels to be printed
                //Call StopPrinting manually. It normally supposed to be done when the first travel is done.
                if ((PrintJob as IPrintJob)?.Status == PrintJobStatus.Completed)
                {
                    Logger.Log(LogLevel.Debug, "Call to StopPrintingWhenJobCompleted when start printing for empty job...");
                    StopPrintingWhenJobCompleted();
                }
            }
            // The flag is cleared on every path, so idle handling becomes active again once the
            // wait ends.
            lock (_waitLock)
            {
                _waitingUntilMainBoardPrinting = false;
            }
        }
        /// <summary>
        /// Data transfer is stopped and the summary is built while the job still exists. The job is
        /// then cleared, the Z offset is reset and the record is closed as Planned before the
        /// restart data is dropped.
        /// </summary>
        private void StopPrintingWhenJobCompleted()
        {
            Logger.Log(LogLevel.Debug, "All travels completed");
            StopDatapathDma();
            PrintJobCompleteSummary();
            Logger.Log(LogLevel.Debug, "Clearing print job");
            ClearPrintJob();
            ResetZAxisOffset();
            AllTravelsPrinted = true;
            JobInProgress = false;
            ClosePrintJobDataRecord(MaintenanceDbStatus.Planned);
            ClearRestartData();
        }
        /// <summary>
        /// Returns true only if the board reaches InJobMaintenance. If the board is already in that
        /// state, the method returns true without any delay.
        /// </summary>
        private async Task<bool> WaitForInJobMaintenance(TimeSpan timeToWait, bool pausingForInJobMaintenance)
        {
            DateTime waitUntil = DateTime.Now + timeToWait;
            while (!(Printer.Status == PrinterStatus.InJobMaintenance))
            {
                await Task.Delay(100);
                // A user cancel ends the wait only if the board is already in Maintenance or
                // Cleaning. In any other state, polling continues so that a maintenance run
                // already starting can finish.
                if (Status == PrintManagerStatus.Cancelled)
                {
                    Logger.Log(LogLevel.Info, "Printing cancelled by user. No need to cancel wait for in-job maintenance");
                    //allow completion of any IJM that is already running when cancel command is sent
                    if (Printer.Status == PrinterStatus.Maintenance ||
                        Printer.Status == PrinterStatus.Cleaning)
                    {
                        Logger.Log(LogLevel.Info, $"Exiting WaitForInJobMaintenance due to cancel. PrintManagerStatus = {Status}; " +
                            $"PrinterStatus = {Printer.Status}");
                        return false;
                    }
                }
                // An error state or a pending error event ends the wait before the timeout check,
                // so maintenance never starts in those cases.
                if (Status == PrintManagerStatus.InError)
                {
                    Logger.Log(LogLevel.Info, $"Exiting WaitForInJobMaintenance due to error state. PrintManagerStatus = {Status}; " +
                        $"PrinterStatus = {Printer.Status}. Will not start in-job maintenance.");
                    return false;
                }
                if (ErrorPending)
                {
                    Logger.Log(LogLevel.Info, "Error event pending. Will not start in-job maintenance");
                    return false;
                }

                if (waitUntil <= DateTime.Now)
                {
                    break;
                }
                // When pausing for maintenance, printing the last travel makes the pause
                // pointless, so the wait ends without starting maintenance.
                if (pausingForInJobMaintenance && AllTravelsPrinted)
                {
                    Logger.Log(LogLevel.Info, "Last travel printed while pausing for in-job maintenance");
                    return false;
                }
            }

            // Reached only after the deadline passes without the board entering maintenance. This
            // raises the same timeout error code as the printing wait.
            if (Printer.Status != PrinterStatus.InJobMaintenance)
            {
                RaiseErrorEvent(CycloneErrorsAlerts.PrintManagerTimeout.Code);
                Logger.Log(LogLevel.Warn, "Timeout waiting for main board to go into inJobMaintenance state");
                return false;
            }
            Logger.Log(LogLevel.Debug, "Printer ready to start inJobMaintenance");
            return true;
        }
        /// <summary>
        /// Resets only the manager's flags. The job itself is cleared by ClearPrintJob.
        /// </summary>
        private void ClearPrintState()
        {
            Logger.Log(LogLevel.Debug, "Clearing print state");
            JobInProgress = false;
            PreparingJob = false;
            CanPause = false;
            IsPaused = false;
            PrePrintSequenceCompleted = false;
        }

        public override void UpdatePrinterStatus()
        {
            Logger.Log(LogLevel.Debug, "---------UpdatePrinterStatus printer manager---------");
            var act = new Action<ManagerArgsBase>(OnUpdatePrinterStatus);
            // Queued on the general message queue so that printer status changes are handled in
            // order with the other queued printer events.
            _managerExecuter.AddEventToQueue((int)ManagerQueues.GeneralMessageQueue, new ManagerArgsBase(), act);
        }
        private void OnUpdatePrinterStatus(ManagerArgsBase args)
        {
            Logger.Log(LogLevel.Trace, $"PropertyChanged; PrintManagerStatus = {Status}; PrinterStatus = {Printer?.Status}");
            // Printer status handling goes through _stateChanger.Dispatch with the Printer as
            // sender and a Status property change. The PrinterStatus property notification
            // follows.
            _stateChanger.Dispatch(UpdatePrinterStatus, Printer, new PropertyChangedEventArgs(nameof(Printer.Status)));
            NotifyPropertyChanged(nameof(PrinterStatus));
        }

        public override void UpdateDoors()
        {
            ManagerArgsBase args = new ManagerArgsBase();
            var act = new Action<ManagerArgsBase>(OnUpdateDoors);
            _managerExecuter.AddEventToQueue((int)ManagerQueues.GeneralMessageQueue, args, act);
        }

        /// <summary>
        /// An open door sets its bit (And is OR) and a closed one clears it (Or with the complement
        /// is AND). Doors[1]/[2] map to the door bit and Doors[3]/[4] to the top cover bit.
        /// </summary>
        private void OnUpdateDoors(ManagerArgsBase args)
        {
            // The field values are copied into locals so that the complement taken below does not
            // change the stored precondition values.
            uint preconditionDoors = _printingPreconditionsDoorValue;
            uint preconditionTopCover = _printingPreconditionsTopCoverValue;

            // Only Doors[1] and Doors[2] are read for the door bit. Doors[0] is not consulted
            // here.
            if (Printer.Safety.Doors[1] || Printer.Safety.Doors[2])
            {
                UpdatePrintingPreconditionsMask(BitwiseOperator.And, preconditionDoors);
            }
            else
            {
                // The complement flips every bit of the stored value. For example, 0x00000004
                // becomes 0xFFFFFFFB, which leaves all bits set except that one.
                preconditionDoors = ~preconditionDoors;
                UpdatePrintingPreconditionsMask(BitwiseOperator.Or, preconditionDoors);
            }

            if (Printer.Safety.Doors[3] || Printer.Safety.Doors[4])
            {
                UpdatePrintingPreconditionsMask(BitwiseOperator.And, preconditionTopCover);
            }
            else
            {
                preconditionTopCover = ~preconditionTopCover;
                UpdatePrintingPreconditionsMask(BitwiseOperator.Or, preconditionTopCover);
            }
        }

        public override void UpdateServiceStationOpen()
        {
            ManagerArgsBase args = new ManagerArgsBase();
            var act = new Action<ManagerArgsBase>(OnUpdateServiceStationOpen);
            _managerExecuter.AddEventToQueue((int)ManagerQueues.GeneralMessageQueue, args, act);
        }

        private void OnUpdateServiceStationOpen(ManagerArgsBase args)
        {
            // Uses the same pattern as OnUpdateDoors: an open service station passes the stored
            // value with And, and a closed one passes its complement with Or.
            uint preconditionSsBucket = _printingPreconditionsSsBucketValue;

            if (Printer.Maintenance.ServiceStationOpen)
            {
                UpdatePrintingPreconditionsMask(BitwiseOperator.And, preconditionSsBucket);
            }
            else
            {
                preconditionSsBucket = ~preconditionSsBucket;
                UpdatePrintingPreconditionsMask(BitwiseOperator.Or, preconditionSsBucket);
            }
        }

        /// <summary>
        /// Runs directly on the caller's thread rather than through the queue. The bit is set
        /// when the bath is NOT in place, the inverse condition of the door and service station
        /// checks.
        /// </summary>
        public override void UpdateRollerBathIsInPlace()
        {
            uint preconditionRollerBathIsInPlace = _printingPreconditionsRollerBathValue;

            // The condition is negated here, so a missing bath takes the same branch that an open
            // door takes in OnUpdateDoors.
            if (!Printer.RollerBathIsInPlace)
            {
                UpdatePrintingPreconditionsMask(BitwiseOperator.And, preconditionRollerBathIsInPlace);
            }
            else
            {
                preconditionRollerBathIsInPlace = ~preconditionRollerBathIsInPlace;
                UpdatePrintingPreconditionsMask(BitwiseOperator.Or, preconditionRollerBathIsInPlace);
            }
        }

        private void HandlePrinterIdle()
        {
            Logger.Log(LogLevel.Debug, "Calling HandlePrinterIdle");
            // The flag is read under _waitLock so that the check matches the state
            // WaitUntilMainBoardPrinting last set.
            lock (_waitLock)
            {
                if (_waitingUntilMainBoardPrinting)
                {
                    Logger.Log(LogLevel.Debug, "Printer idled while waiting to start job, ignoring");
                    return;
                }
            }

            Logger.Log(LogLevel.Debug, "Printer status changed to Idle, clearing print job");

            // ClearPrintJob runs before ClearPrintState, so the job's handlers are removed and the
            // channels are restored before the flags are reset. Swaths per slice is set to 0 on
            // the printer once no job is left.
            ClearPrintJob();
            ClearPrintState();
            Printer.SetCurrentSwathsPerSlice(0);

            // With an error pending, the printer's last printed travel is kept rather than reset.
            if (!ErrorPending)
                Printer.ResetLastPrintedTravel();

            ChangeStatus(PrintManagerStatus.Idle, true);
        }

        private void HandlePrinterInJobMaintenance()
        {
            Logger.Log(LogLevel.Debug,
                $"Printer entered InJobMaintenance state, stopping data path; CanPause = {CanPause}; IsPaused = {IsPaused}");
            PrintJobCompleteSummary();
            StopDatapathDma();
            // The manager counts as paused only when pausing was allowed and the application state
            // machine is waiting for a restart. Otherwise, IsPaused is set to false.
            IsPaused = CanPause && StateMachine.State == ApplicationState.WaitForRestart;
            // The status changes before the in-job-maintenance event is raised, so listeners of
            // that event see InJobMaintenance as the status.
            ChangeStatus(PrintManagerStatus.InJobMaintenance, true);
            OnPrintManagerStatusChangedToIjm.RaiseEvent(this);
        }

        private void PrepareForPrint()
        {
            // Held under _statusLock so that the preparing flag, travel setup and status change
            // happen as one step. PrintJob is used without a null check, so SetupPrintJob must
            // have set it.
            lock (_statusLock)
            {
                PreparingJob = true;
                Logger.Log(LogLevel.Debug, $"PrinterStatus = {Printer.Status}");
                Logger.Log($"Calling PrintJob.SetupTravels(), PrintJobStatus = {PrintJob.Status}");
                // Travels are built from the restart travel id and the Studio restart slice id.
                // Only the travel id is reset to 0 afterwards, so a later job starts from the
                // first travel unless the id is set again.
                PrintJob.SetupTravels(_jobRestartTravelId, _studioRestartSliceId);
                _jobRestartTravelId = 0;
                // Only the True readiness value counts as ready. Any other value moves the manager
                // to WaitingForHeaters.
                if (HeaterManager.AreHeatersReady == HeatersReadyStatus.True)
                {
                    Logger.Log(LogLevel.Debug, "Heaters are ready, starting print job");
                    // A cancel or shutdown that has already happened is not overwritten with
                    // ReadyToPrint. The heater wait below is set whatever the status.
                    if (Status != PrintManagerStatus.Cancelled && Status != PrintManagerStatus.ShuttingDown)
                        ChangeStatus(PrintManagerStatus.ReadyToPrint, false);
                }
                else
                {
                    Logger.Log(LogLevel.Debug, "Waiting for heaters before starting print job");
                    ChangeStatus(PrintManagerStatus.WaitingForHeaters, false);
                }
            }
        }

        private void SendWithValuePropertyChanged(string propertyName)
        {
            // Only the four listed property names produce an event that carries a value. Any other
            // name is ignored.
            switch (propertyName)
            {
                case nameof(PercentComplete):
                    WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs(propertyName, PercentComplete));
                    break;
                case nameof(TimeRemaining):
                    WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs(propertyName, TimeRemaining));
                    break;
                case nameof(LastPrintedTravelId):
                    WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs(propertyName, LastPrintedTravelId));
                    break;
                case nameof(PlatterPositionMicrons):
                    WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs(propertyName, PlatterPositionMicrons));
                    break;
            }
            return;
        }

        private void OnPrintJobModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The handler reads the manager's current PrintJob, not the sender. The four progress
            // values are forwarded under the same name, both as a plain notification and with
            // their value.
            if (e.PropertyName == nameof(PrintJob.PercentComplete) ||
                e.PropertyName == nameof(PrintJob.TimeRemaining) ||
                e.PropertyName == nameof(PrintJob.LastPrintedTravelId) ||
                e.PropertyName == nameof(PrintJob.PlatterPositionMicrons))
            {
                NotifyPropertyChanged(e.PropertyName);
                SendWithValuePropertyChanged(e.PropertyName);
            }
            else if (e.PropertyName == nameof(PrintJob.Status))
                NotifyPropertyChanged(nameof(PrintJobStatus));
            else if (e.PropertyName == nameof(PrintJob.CurrentSwathsPerSlice))
                Printer.SetCurrentSwathsPerSlice(PrintJob.CurrentSwathsPerSlice);
        }

        private void OnPrintJobModelSliceComplete(uint numOfSkippedSlices)
        {
            // The material manager is told about every completed slice, including the count of
            // skipped slices, whether or not the job is loaded tough.
            _materialManager.SliceCompleted(numOfSkippedSlices);
            if (_isToughLoaded)
            {
                // PrintJob is read once into a local, so the null check and the pedestal check
                // work on the same object even if the job is cleared in between.
                var printJob = PrintJob;
                if (printJob != null)
                {
                    if (printJob.IsNearInJobMaintenanceAfterPedestal())
                    {
                        Logger.Log(LogLevel.Debug, "In Job Maintenance After Pedestal Completed: InJobMaintenanceAfterPedestalCompletedIsRaisedNear raised.");
                        IsNearInJobMaintenanceAfterPedestalCompletedIsRaised?.RaiseEvent(this);
                    }
                }
            }
        }

        public override void UpdateMainBoardTravelQueueEmpty()
        {
            ManagerArgsBase args = new ManagerArgsBase();
            var act = new Action<ManagerArgsBase>(OnMainBoardTravelQueueEmpty);
            _managerExecuter.AddEventToQueue((int)ManagerQueues.GeneralMessageQueue, args, act);
        }

        private void OnMainBoardTravelQueueEmpty(ManagerArgsBase args)
        {
            Logger.Log(LogLevel.Debug, "Call to ResetTravelsInMainBoard from OnMainBoardTravelQueueEmpty");
            // A queue-empty report that arrives after the job has been cleared is logged and
            // dropped.
            if (PrintJob != null)
                PrintJob.ResetTravelsInMainBoard();
            else
                Logger.Log(LogLevel.Debug, "PrintJob is null");

        }


        public override void UpdateMechPlatterMoveZ(float platterPosition)
        {
            var args = new ManagerArgsMechPlatterMoveZ(platterPosition);
            var act = new Action<ManagerArgsBase>(OnMechPlatterMoveZ);
            _managerExecuter.AddEventToQueue((int)ManagerQueues.GeneralMessageQueue, args, act);
        }

        private void OnMechPlatterMoveZ(ManagerArgsBase args)
        {
            // The queue hands back the base args type. Anything other than the platter-move args
            // is logged with its type and dropped.
            var argsTypeConverted = args as ManagerArgsMechPlatterMoveZ;
            if (argsTypeConverted == null)
            {
                Logger.Log(LogLevel.Warn, $"got arguments as {args.GetType()}");
                return;
            }
            // Only the absolute position reported by the firmware is recorded here. The platter is
            // not moved again.
            CurrentPlatterAbsolutePositionMicrons = argsTypeConverted.PlatterPosition;
            Logger.Log(LogLevel.Debug, $"FW moved platter absolute position to CurrentPlatterAbsolutePositionMicrons = {argsTypeConverted.PlatterPosition}");

        }
        public override void UpdateLastTravelBeforeIjm(int travelId)
        {
            var args = new ManagerArgsLastTravelBeforeIjm(travelId);
            var act = new Action<ManagerArgsBase>(OnLastTravelBeforeIjm);
            _managerExecuter.AddEventToQueue((int)ManagerQueues.GeneralMessageQueue, args, act);
        }
        private void OnLastTravelBeforeIjm(ManagerArgsBase args)
        {
            var argsTypeConverted = args as ManagerArgsLastTravelBeforeIjm;
            if (argsTypeConverted == null)
            {
                Logger.Log(LogLevel.Warn, $"got arguments as {args.GetType()}");
                return;
            }
            // The travel id is stored before the check, so -1 is also kept as the last travel
            // before maintenance.
            _lastTravelBeforeIjm = argsTypeConverted.TravelId;
            Logger.Log(LogLevel.Debug, $"FW sent LastTravelIdBeforeIjm  = {_lastTravelBeforeIjm}");
            if (_lastTravelBeforeIjm == -1)
            {
                //workaround : until jamming is fixed when travelIdMismatch we were waiting for end of IJM from FW
                //(MB reboots) because FW stopped jet operation and velocity threshold was triggered.
                //Now that we added 3 models (probablly robust to some degree)
                //the MB will continue normally the IJM but DMA channels are not stopped and travels is not updated
                //doing the below piece of code, seem to fix some issues and allow continuing ok (IJM was not yet done in MB)
                //it looks like in some cases the IJM was actually stopped inside FW
                StopPrint();
            }
        }

        public override void ReconnectToMainBoardDone()
        {
            ManagerArgsBase args = ManagerArgsBase.NoArgs;
            var act = new Action<ManagerArgsBase>(OnReconnectToMainBoardDone);
            _managerExecuter.AddEventToQueue((int)ManagerQueues.GeneralMessageQueue, args, act);
        }

        private void OnReconnectToMainBoardDone(ManagerArgsBase args)
        {
            // The travel-done sync request is sent to the firmware only in the PrePrint state with
            // a job present. Reconnects in other states do nothing here.
            if (StateMachine.State == ApplicationState.PrePrint && PrintJob != null)
            {
                Logger.Log(LogLevel.Debug, "Send TravelDoneSync message to FW");
                Printer.SendTravelDoneSyncMessage();
            }
        }

        public override void UpdateTravelDoneSync(int travelId, float platterPosition)
        {
            var args = new ManagerArgsTravelDone(travelId, platterPosition);
            var act = new Action<ManagerArgsBase>(OnPrinterTravelDoneSync);
            _managerExecuter.AddEventToQueue((int)ManagerQueues.GeneralMessageQueue, args, act);
        }

        private void OnPrinterTravelDoneSync(ManagerArgsBase args)
        {
            var argsTypeConverted = args as ManagerArgsTravelDone;
            if (argsTypeConverted == null)
            {
                Logger.Log(LogLevel.Warn, $"got arguments as {args.GetType()}");
                return;
            }

            // A sync report that arrives after the job is cleared is logged at Info level and
            // ignored. The non-sync path logs the same case as a warning.
            if (PrintJob == null)
            {
                Logger.Log(LogLevel.Info,
                $"Received Sync Travel {argsTypeConverted.TravelId} (Z={argsTypeConverted.PlatterPosition}) done after print job complete. Ignore...");
                return;
            }
            Logger.Log(LogLevel.Info,
                $"Sync TravelComplete for all travels before travelId = {argsTypeConverted.TravelId} (Z={argsTypeConverted.PlatterPosition}).");
            // The lower of the manager's platter position and the reported one is used. For
            // example, 5000 µm held and 5200 µm reported passes 5000 µm.
            DoTravelCompleteLogic(argsTypeConverted.TravelId,
            Math.Min(PlatterPositionMicrons, argsTypeConverted.PlatterPosition));
            return;

        }

        public override void UpdateTravelDone(int travelId, float platterPosition)
        {
            var args = new ManagerArgsTravelDone(travelId, platterPosition);
            var act = new Action<ManagerArgsBase>(OnPrinterTravelDone);
            _managerExecuter.AddEventToQueue((int)ManagerQueues.GeneralMessageQueue, args, act);
        }

        private void OnPrinterTravelDone(ManagerArgsBase args)
        {
            var argsTypeConverted = args as ManagerArgsTravelDone;
            if (argsTypeConverted == null)
            {
                Logger.Log(LogLevel.Warn, $"got arguments as {args.GetType()}");
                return;
            }

            if (PrintJob == null)
            {
                Logger.Log(LogLevel.Warn,
                $"Received Travel {argsTypeConverted.TravelId} (Z={argsTypeConverted.PlatterPosition}) done after print job complete!");
                return;
            }

            // Unlike the sync path, the reported platter position is passed through unchanged.
            DoTravelCompleteLogic(argsTypeConverted.TravelId, argsTypeConverted.PlatterPosition);
        }

        #endregion
    }
}
