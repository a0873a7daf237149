/*
 * Handles the end of each printed travel and the print manager events around it.
 * DoTravelCompleteLogic drops stale travel IDs and replays missed ones through TravelComplete. It
 * can halt printing at the travel marked in _lastTravelBeforeIjm through StopPrint, and on the
 * last travel it runs the summary, telemetry and cleanup. TravelComplete stores the platter
 * position, fills the shared _travelData snapshot, books per-cartridge material use, then advances
 * the job model and the print controller. The remaining handlers move Status to ReadyToPrint under
 * _statusLock when heaters are ready, accept or reject submitted jobs and their maintenance
 * records, and set or clear the start-permission wakeup.
 */
using static MTConnectCycloneAdapter.MTConnectCommon;
using System;

#pragma warning disable CS0067

namespace Common.Business.Managers
{
    using System.Diagnostics;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Timers;
    using Common.Business.Factories;
    using Common.Business.Interfaces.Factories;
    using Common.Business.Interfaces.Managers;
    using Common.Business.Interfaces.Models;
    using Common.Business.Interfaces.Models.PrintJobs;
    using Common.Business.Interfaces.StateMachines;
    using Common.Business.Interfaces.Stations;
    using Common.Business.Interfaces.Wrappers;
    using Common.Business.Models;
    using Common.Business.Models.PlatformAlignments;
    using Common.Business.Models.PrintJobs;
    using Common.Hardware;
    using Common.Hardware.Interfaces.Printer;
    using Common.Hardware.Interfaces.Stations;
    using Common.Services;
    using Common.Services.Errors;
    using Common.Services.Interfaces;
    using Common.Services.Interfaces.FaultMonitor;
    using Jaldetia.Common.Utilities.Events;
    using Jaldetia.Common.Utilities.Helpers;
    using Jaldetia.Common.Utilities.Logging;
    using Common.UniLogger.Logging;

    /// <summary>
    /// Print manager for multiple cartridges.
    /// </summary>
    internal partial class PrintManager : ManagerBase, IPrintManager
    {
        /// <summary>
        /// Travel done event handler.
        /// </summary>
        /// <param name="travelId">Travel ID for the finished travel</param>
        /// <param name="platterPosition">Current Z position (in microns)</param>
        private void DoTravelCompleteLogic(int travelId, float platterPosition)
        {
            // A travel ID at or below LastPrintedTravelId has already been processed, so it is
            // dropped and its material is never booked twice. Example: LastPrintedTravelId = 10
            // and travelId = 10 or 7 both return here.
            if (travelId <= PrintJob.LastPrintedTravelId)
            {
                Logger.Log(LogLevel.Warn, $"Received Travel {travelId} (Z={platterPosition}) which is less or equal to LastPrintedTravelId {PrintJob.LastPrintedTravelId}. Ignore...");
                return;
            }

            // Gap handling: with LastPrintedTravelId = 10 and travelId = 13, the loop runs
            // TravelComplete for 11 and 12, and 13 itself is handled below. Every replayed travel
            // gets the Z of the current event, because no other position is known for it.
            if (travelId > PrintJob.LastPrintedTravelId + 1)
            {
                Logger.Log(LogLevel.Warn, $"Travel done missed!!! LastPrintedTravelId = {PrintJob.LastPrintedTravelId}, travelId = {travelId}");
                for (var i = PrintJob.LastPrintedTravelId + 1; i < travelId; i++)
                {
                    Logger.Log(LogLevel.Warn, $"Call TravelComplete for missed travelId = {i} (Z={platterPosition}).");
                    TravelComplete(i, platterPosition);
                }
            }

            // A pending IJM start or IJM cancel takes effect once the travel recorded in
            // _lastTravelBeforeIjm arrives. StopPrint runs before that travel is completed and
            // resets the marker to -1, so no later travel matches it.
            if ((Status == PrintManagerStatus.IJMStarting || Status == PrintManagerStatus.IJMCancelling) && travelId == _lastTravelBeforeIjm )
            {
                StopPrint();
            }

            // TravelComplete may finish the job, so the status is read only after it. The
            // null-conditional covers a job that is cleared or missing.
            TravelComplete(travelId, platterPosition);
            if (PrintJob?.Status == PrintJobStatus.PrintingHasCompleted)
            {
                Logger.Log(LogLevel.Info, "All travels completed");
                // The order matters here: DMA stops first, and the summary is written while
                // PrintJob is still set because it reads the job. Only non-Studio jobs then report
                // PROGRAM_COMPLETED and are cleared; a Studio job model stays assigned.
                StopDatapathDma();
                // report print job completion
                PrintJobCompleteSummary();
                // MTConnect Cyclone telemetry report - PROGRAM_COMPLETED (compatible with previous production system)
                if ((PrintJob != null) && (PrintJob.PrintJobData.GetType() != typeof(StudioPrintJobModel)))
                {
                    Logger.Log(LogLevel.Info, $"PrintJob type = {PrintJob.PrintJobData.GetType()}. Clearing print job");
                    UnifiedLogger.Log(LogLevel.Info, $"Job is completed. Job name: {PrintJob.JobName}, ID: {PrintJob.JobId}");

                    Logger.Log(LogLevel.Info, "MT CONNECT: PathExecution : PROGRAM_COMPLETED");
                    PathExecutionDataChanged?.RaiseEvent(this, new PathExecutionDataChangedEventArgs(DataItemIds.EXECUTION, MTConnectAdditionalStatuses.PROGRAM_COMPLETED));
                    ClearPrintJob();
                }

                // These steps run for both job types: Z offset reset, completion flags, closing
                // the maintenance record as End, then the stop sequence.
                ResetZAxisOffset();

                AllTravelsPrinted = true;
                JobInProgress = false;

                ClosePrintJobDataRecord(MaintenanceDbStatus.End);

                Logger.Log(LogLevel.Info, "Call to StopPrintingWhenJobCompleted from OnPrinterTravelDone...");
                StopPrintingWhenJobCompleted();
            }
        }

        /// <summary>
        /// Halts printing at the planned IJM point. The timeout timer is stopped first, so it
        /// cannot raise a timeout error once the awaited travel has arrived. Then the controller
        /// and job pause and head-board writing is cancelled, and the current Status chooses
        /// between entering maintenance and cancelling.
        /// </summary>
        private void StopPrint()
        {
            Logger.Log(LogLevel.Info, "Stop waitForLastTravelBeforeIjmTimer timer.");
            _waitForLastTravelBeforeIjmTimer.Stop();

            Logger.Log(LogLevel.Info, "Pausing the print controller");
            _printController.Pause();
            PrintJob?.Pause();

            Logger.Log(LogLevel.Info, "Stop writing data to head board");
            _printController.CancelPrint();

            // Only a log entry; an unexpected status does not stop the steps below.
            if (Status != PrintManagerStatus.Pausing)
            {
                Logger.Log(LogLevel.Info, "Current PrintManagerStatus is not Pausing!");
            }

            if (Status == PrintManagerStatus.IJMStarting)
            {
                // The critical section is set on the calling thread before the task starts, so it
                // is already active when EnterInJobMaintenance runs. The task is not awaited, and
                // its failures are not observed here.
                StateMachine.SetCriticalSection(true);
                Task.Run(() => EnterInJobMaintenance(true));
            }
            else if (Status == PrintManagerStatus.IJMCancelling)
            {
                PrintJob?.Cancel();

                Logger.Log(LogLevel.Info, "PrintManagerCancel - Sending request to printer to enter IJM state");
                // The status change is made under _statusLock so it cannot interleave with other
                // status changes that take the same lock.
                lock (_statusLock)
                {
                    Logger.Log(LogLevel.Info, "Send request to change PrintManagerStatus to Cancelling");
                    ChangeStatus(PrintManagerStatus.Cancelling, true);
                }
            }

            // -1 clears the marker so the IJM check in DoTravelCompleteLogic cannot fire again for
            // this request.
            _lastTravelBeforeIjm = -1;
        }

        /// <summary>
        /// Runs when the travel awaited before IJM does not arrive in time. The counter is
        /// pre-incremented, so it includes this timeout. With a maximum of M, timeouts 1 to M raise
        /// StartIjmDueToTimeoutError, and timeout M+1 onward raises
        /// IjmStartsDueToTimeoutThresholdExceeded.
        /// </summary>
        private void OnWaitForLastTravelBeforeIjmTimer(object sender, ElapsedEventArgs e)
        {
            Logger.Log(LogLevel.Info, "OnWaitForLastTravelBeforeIjmTimer - timeout. Start in-job maintenance due to a timeout (raise error!)");
            Logger.Log(LogLevel.Info, "Stop waitForLastTravelBeforeIjmTimer timer.");
            _waitForLastTravelBeforeIjmTimer.Stop();
            if (++_startsOfIjmDueToTimeoutCount <= MaxNumOfIjmStartsDueToTimeoutInJob)
            {
                Logger.Log(LogLevel.Info, $"{_startsOfIjmDueToTimeoutCount} times of IJM starts due to a timeout in current job <= configured max (6), continuing print job");
                RaiseErrorEvent(CycloneErrorsAlerts.StartIjmDueToTimeoutError.Code);
            }
            else
            {
                Logger.Log(LogLevel.Error, $"{_startsOfIjmDueToTimeoutCount} times of IJM starts due to a timeout in current job > configured max (6)");
                RaiseErrorEvent(CycloneErrorsAlerts.IjmStartsDueToTimeoutThresholdExceeded.Code);
            }
        }
        /// <summary>
        /// Record printing summary.
        /// </summary>
        private void PrintJobCompleteSummary()
        {
            // No summary is written without a job or while CurrentSliceId is still 0, so a job
            // that never reached a slice logs nothing here.
            if (!(PrintJob is null) && PrintJob.CurrentSliceId > 0)
            {
                _printJobSummary.PrintEndTime = DateTime.Now;
                _printJobSummary.JobCompletionStatus = Enum.GetName(typeof(PrintJobStatus), PrintJob.Status);
                _printJobSummary.LastSlicePrintedOnStop = PrintJob.CurrentSliceId;
                _printJobSummary.LastTravelPrintedOnStop = PrintJob.LastPrintedTravelIdForDisplay;

                // One entry per cartridge index from 0 to _numCartridge - 1, formatted as index,
                // licence name, and accumulated consumption.
                for (int i = 0; i < _numCartridge; i++)
                {
                    var info = _materialManager.GetMaterialForCartridge(i).CartridgeInfo;
                    _printJobSummary.MaterialConsumption[i] = $"{i} {info.LicenseName} {_materialManager.GetAccumulatedConsumption(i)}";
                }

                Logger.Log(LogLevel.Info, $"{_printJobSummary}");
                UnifiedLogger.Log(LogLevel.Info, $"{_printJobSummary}");

                // Print the average time for each slice
                (PrintJob as StudioPrintJobModel)?.PrintAverageSliceDuration();

                // Output the channels activation rates in the last job
                _materialManager.PrintChannelsConsumption();

                // Write error summary
                _errorManager.PrintErrorInProcessDuringJob();
            }
        }

        /// <summary>
        /// Overwrites the shared _travelData snapshot with the current machine readings for one
        /// travel. It reads PlatterPositionMicrons, which TravelComplete sets just before calling
        /// it. Values it cannot find, such as a missing named axis, keep whatever the previous
        /// travel left.
        /// </summary>
        private void TravelDataFill(int travelId, int[] drops)
        {
            _travelData.TravelNumber = travelId;
            _travelData.DropsPerChannel = drops;
            _travelData.AxisActivationData[(int)AxesNames.Platter][1] = PlatterPositionMicrons;

            // Axes are looked up by their string names; if either name is absent, that field is
            // left unchanged.
            var platterTheta = Printer.AxisStatuses.FirstOrDefault(i => i.Name == "platter_theta");
            if (platterTheta != null) _travelData.AxisActivationData[1][(int)AxisTravelProperty.Speed] = platterTheta.Speed;
            var printheadR = Printer.AxisStatuses.FirstOrDefault(i => i.Name == "printhead_r");
            if (printheadR != null) _travelData.AxisActivationData[(int)AxesNames.Head][(int)AxisTravelProperty.Move] = printheadR.Position;
            _travelData.PreHeaterTemperature = Printer.Preheater.CurrentTemperature;
            // With no block heaters reported, the earlier temperatures stay in _travelData and
            // only a log line marks it.
            if(Printer.BlockHeaters.Count == 0)
            {
                UnifiedLogger.Log("Print Block Temperatures not updated");
            }
            else
            {
                for (var i = 0; i < Printer.BlockHeaters.Count; i++)
                {
                    _travelData.PrintBlockTemperature[i] = Printer.BlockHeaters[i].CurrentTemperature;
                }
            }
            UnifiedLogger.Log($"BlockHeatersCount {Printer.BlockHeaters.Count} PrintheadsCount {Printer.Printheads.Count}");
            // The material arrays are indexed by printhead position, so they must have room for
            // Printheads.Count entries.
            for (var i = 0; i < Printer.Printheads.Count; i++)
            {
                var printhead = Printer.Printheads[i];
                _travelData.MaterialLevelThermistors[i] = printhead.MaterialReservoirStatus.Level;
                _travelData.MaterialTemperatures[i] = printhead.Heater.CurrentTemperature;
                _travelData.MaterialPumpCount[i] = printhead.MaterialReservoirStatus.PumpTurnOnCounter;
            }
            // A chamber sensor that is not present is recorded as 0, not left over from the
            // previous travel.
            _travelData.EnvironmentTemperature[(int)EnvironmentIds.ChamberTopLeft] =
                 Printer.Environments.FirstOrDefault(e => e.Id == (int)EnvironmentIds.ChamberTopLeft)?.CurrentTemperature ?? 0;

            _travelData.EnvironmentTemperature[(int)EnvironmentIds.ChamberBottomLeft] =
                 Printer.Environments.FirstOrDefault(e => e.Id == (int)EnvironmentIds.ChamberBottomLeft)?.CurrentTemperature ?? 0;
            // Fan speeds are stored in the order Printer.Fans enumerates them, starting at index
            // 0.
            int index = 0;
            foreach (IFan fan in Printer.Fans)
            {
                _travelData.FanSpeed[index] = fan.Rpm;
                index++;
            }
        }

        /// <summary>
        /// Complete material travel.
        /// </summary>
        /// <param name="travelId"></param>
        /// <param name="platterPositionMicrons">New Z position</param>
        private void TravelComplete(int travelId, float  platterPositionMicrons)
        {
            // Once processing has stopped, or when there is no job, nothing happens: no position,
            // consumption, job advance or controller notification.
            if (Status == PrintManagerStatus.ProcessingStopped)
            {
                return;
            }

            IPrintJobModel printJob = PrintJob;
            if (printJob is null)
            {
                return;
            }
            // The position is stored before TravelDataFill because TravelDataFill reads it back
            // from this property.
            this.PlatterPositionMicrons = platterPositionMicrons;
            _quavaVioWrapper.SetPlatterPosition(platterPositionMicrons, false);
            // Drops per channel for this travel. If it is null, telemetry and material booking are
            // skipped, but the job and controller are still advanced below.
            int[] channelActivations = printJob.GetDropsForTravel(travelId);

            if (channelActivations != null)
            {
                double[] materialConsumption = new double[channelActivations.Length];

                Logger.Log(LogLevel.Trace, $"Sending travel done event for travel id = {travelId}  Z = {PlatterPositionMicrons}");

                // fill travel data for telemetry for recording and MTConnect reporting
                if (_travelData != null)
                {
                    TravelDataFill(travelId, channelActivations);
                }

                _travelMonitor.TravelComplete(channelActivations);
                Logger.Log(LogLevel.Debug, $"TravelComplete() drops: " + String.Join(",", channelActivations));

                // A channel is booked only when it fired drops and its cartridge mapping is
                // neither Unused nor UnusedUnlicensed.
                for (int i = 0; i < channelActivations.Length; i++)
                {
                    var index = _materialManager.ActiveCartridge[i];

                    if (channelActivations[i] > 0
                        && index != ActiveCartridgeInChannel.Unused
                        && index != ActiveCartridgeInChannel.UnusedUnlicensed)
                    {
                        var info = _materialManager.GetMaterialForCartridge((int)index).CartridgeInfo;
                        var nameAndBatch = info.LicenseName + "-" + info.BatchNumber;

                        // Picolitres divided by 1000 twice give microlitres, so ml holds
                        // microlitres, matching MicroLitersUsed. Example: 2,000,000 drops at 5 pL
                        // give 10 µL, and materialConsumption gets 0.01 (millilitres).
                        float ml = (channelActivations[i] * printJob.PrintJobData.DropVolumePicoLiters[i] / 1000f / 1000f);
                        materialConsumption[i] = ml / 1000f;

                        // Batches are keyed by channel position; an entry is created on first use
                        // and fetched back, so later travels add to the same object.
                        var currentBatch = _cartridgeBatches.FirstOrDefault((batch) =>(batch.Position == i));

                        if (currentBatch == null)
                        {
                            _cartridgeBatches.Add(new CartridgeBatch(i));
                            currentBatch = _cartridgeBatches.First((batch) => (batch.Position == i));
                        }

                        // Within a position, usage is totalled per licence-name and batch-number
                        // pair, so a cartridge swap to a new batch starts a new total.
                        var currentMaterial = currentBatch.Info.FirstOrDefault((material) => material.NameAndBatch == nameAndBatch);

                        if (currentMaterial == null)
                        {
                            currentBatch.Info.Add(new CartridgeBatchInfo(nameAndBatch, ml));
                        }
                        else
                        {
                            currentMaterial.MicroLitersUsed += ml;
                        }
                    }
                }

                // The array has one slot per channel, and channels that were skipped stay at 0.
                _materialManager.UpdateMaterialUsed(materialConsumption);

            }

            // we update travel data with channel data per travel AFTER telemetry calls above
            printJob.GetPrintTravelData(travelId, ref _travelData);

            // The job model records the travel only after consumption and telemetry for it have
            // been taken.
            printJob.TravelComplete(travelId);

            // The pedestal-completed maintenance request is raised only when _isToughLoaded is set
            // and the job reports it is needed.
            if (_isToughLoaded && printJob.IsNeedInJobMaintenanceAfterPedestalCompleted())
            {
                string sequenceName = GenInJobMaintenanceSequenceNameAfterPedestalCompleted();
                Logger.Log(LogLevel.Info, "In Job Maintenance After Pedestal Completed: IJM request is raised with sequence " + sequenceName + ".");
                InJobMaintenanceRequestAfterPedestalCompleted?.RaiseEvent(this, new InJobMaintenanceActionAfterPedestalCompletedEventArgs(sequenceName));
            }

            // The print controller is told last, after the job model and any maintenance request.
            _printController.TravelComplete();
            UnifiedLogger.Log($"{_travelData}");
        }

        /// <summary>
        /// Maps the job's configured after-pedestal action to a sequence name. An action code
        /// missing from the dictionary falls back to the GcCleaning entry.
        /// </summary>
        private string GenInJobMaintenanceSequenceNameAfterPedestalCompleted()
        {
            if (PrintJobHelper.ActionsAfterPedestalCompletedDictionary.ContainsKey(_printJobMetadata.ActionAfterPedestalCompleted))
                return PrintJobHelper.ActionsAfterPedestalCompletedDictionary[_printJobMetadata.ActionAfterPedestalCompleted];
            else
                return PrintJobHelper.ActionsAfterPedestalCompletedDictionary[(byte)ActionAfterPedestalCompleted.GcCleaning];
        }

        /// <summary>
        /// OnHeaterManagerPropertyChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnHeaterManagerPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only changes to AreHeatersReady are handled; other properties return at once.
            if (e.PropertyName != "AreHeatersReady") return;

            // Send a message to clients to tell them that the heaters
            // are now ready.
            WithValuePropertyChanged?.RaiseEvent(this,
                new PropertyChangedWithValueEventArgs("AreHeatersReady", HeaterManager.AreHeatersReady));

            // The check and the status change happen under _statusLock, so no other locked status
            // change can slip in between them.
            lock (_statusLock)
            {
                // If we are not currently heating then we don't need
                // to progress any state further.
                if ((Status != PrintManagerStatus.Heating) ||
                    (HeaterManager.AreHeatersReady != HeatersReadyStatus.True))
                {
                    return;
                }

                // Are we current in the middle of a job? If so (and
                // heaters are ready) change state to be permitted
                // to restart job. Otherwise go to a ready to print
                // state
                if (JobInProgress)
                {
                    // Both branches end in ReadyToPrint; a job in progress only adds the cartridge
                    // level printout.
                    Logger.Log(LogLevel.Info, "Heaters ready and job in progress; " +
                               "Setting PrintManagerStatus to ReadyToPrint");
                    ChangeStatus(PrintManagerStatus.ReadyToPrint, false);
                    _materialManager.PrintCartridgeLevelData();
                }
                else
                {
                    Logger.Log(LogLevel.Info, "Heaters ready; Setting PrintManagerStatus to ReadyToPrint");
                    ChangeStatus(PrintManagerStatus.ReadyToPrint, false);
                }
            }
        }

        /// <summary>
        /// A LinedUpChannel changed handling
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnMaterialToHeadMapChange(object sender, MaterialToHeadMapEventArgs e)
        {
            // Fire and forget
            Task.Run(() =>
            {
                // Runs on the thread pool; only slice-based jobs take the new map, and a faulted
                // task is logged by the continuation.
                if (PrintJob is SlicePrintJobModel)
                    PrintJob.UpdateMaterialToHeadMap(e.MaterialToHeadMap.Length, e.MaterialToHeadMap);
            }).ContinueWith(t => LogException(t.Exception, "MaterialToHeadMapChange"), TaskContinuationOptions.OnlyOnFaulted);
        }

        /// <summary>
        /// Called when a new print job is received.
        /// </summary>
        private void OnPrintJobSubmitted(object sender, PrintJobEventArgs e)
        {
            // start a new job or resume stopped.

            _printJobId = 0;

            // _printJobId was zeroed just above, so a rejected submission leaves no job ID behind.
            // The checks run in order: offline, hardware state, then a resume whose data is no
            // longer in the database.
            PlannedStopCompleted = false;

            if (PrinterOffline)
            {
                Logger.Log(LogLevel.Info, "Printer offline. Print job cannot be submitted");
                // using Studio error code in case this is internal to MP 
                _quavaVioWrapper.RejectNewPrintJob(StudioError.FatalErrorErrorId);
            }
            else if (!CanStartStudioPrintJob()) // HW state validation
            {
                Logger.Log(LogLevel.Info, "Printer is busy. Print job cannot be submitted");
                // using Studio error code in case this is internal to MP 
                _quavaVioWrapper.RejectNewPrintJob(StudioError.CantPrintFromThisStateErrorId);

            }
            else if ((e.PrintJobMetadata.IsResumedJob) && (!DoesJobDataExistInDb(e.PrintJobMetadata.JobId)))
            {
               
                // A resume with no stored data is rejected in full: restart data cleared, the job
                // deleted from the queue, last slice set to 0, an error raised and the job
                // refused.
                Logger.Log(LogLevel.Error, $"Last Job was deleted (Z position == 0), unable to Resume printing for jobId: {e.PrintJobMetadata.JobId}");
                ClearRestartData();
                _jobQueueManager.RequestJobDelete(e.PrintJobMetadata.JobId);  // get it out of the queue and that was done in studio already but harmless here
                _quavaVioWrapper.SetLastSliceId(0);  // signal studio that slice is no more since we delete the job all together
                _errorManager.OnError(this, new ErrorEventArgs(CycloneErrorsAlerts.RejectResumeAfterClear.Code));
                _quavaVioWrapper.RejectNewPrintJob(StudioError.HostResponseErrorId);
            }
            else
            {
                // An accepted job resets the run flags before its metadata is stored.
                IsCancelEnable = true;
                CancelWasSelected = false;
                JobStopped = false;
                AllTravelsPrinted = false;
                PrePrintSequenceCompleted = false;

                _printJobMetadata = e.PrintJobMetadata;
                IsResumedJob = _printJobMetadata.IsResumedJob;
                _printJobId = _printJobMetadata.JobId;
                _printJobName = _printJobMetadata.JobName;

                // In the Ready state the job is boarded at once; otherwise it waits for Play, and
                // only the metadata and database record are prepared here.
                if (StateMachine.State == ApplicationState.Ready)
                {
                    Logger.Log("Ready To Print: PrintManager is in ready to print state.");
                    PrintJobArrived?.RaiseEvent(this);
                    PrintJobOnBoard("OnPrintJobSubmitted - ReadyToPrint");
                }
                else
                {
                    Logger.Log("PrintManager waits for Play");

                    if (!IsResumedJob)
                    {
                        CreatePrintJobDataRecordIfNotExist(_printJobName, _printJobId);

                        // These fields are reset after the record call whatever its result,
                        // including the _dbRecordId that OpenPrintJobDataRecord set.
                        _dbJobName = null;
                        _dbRecordId = -1;
                    }
                    else
                    {
                        // LastSlice == -1 is the marker that CreatePrintJobDataRecordIfNotExist
                        // writes for a new record. A resume that still holds it has no slice to
                        // resume from, so it runs as a new job.
                        IPrintJobMaintenanceData data = GetPrintJobRecord(_printJobId, true);

                        // Reset values of interest since data vacuumrecovery is done at start of job - preprint sequence is still processing at this time and ... 
                        if (data?.RecoverablePrintJob?.LastSlice == -1)
                        {
                            IsResumedJob = false;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Returns true if a record already exists or a new one opens with an ID above 0. The new
        /// record stores the start Z and LastSlice = -1, and ResumeStudioJob is created from it. It
        /// returns false when opening gives an ID of 0 or less.
        /// </summary>
        private bool CreatePrintJobDataRecordIfNotExist(string jobName, uint jobId)
        {
            IPrintJobMaintenanceData data = GetPrintJobRecord(jobId, true);
            if (data != null)
                return true;
            else
            {
                _dbRecordId = OpenPrintJobDataRecord(jobName, jobId);
                Logger.Log(LogLevel.Info, $"Created Maintenance data for printing job with jobName = {jobName}, jobId = {jobId}");

                if (_dbRecordId > 0)
                {
                    int startZPosition = GetStartZPositionForNewStudioJob();
                    var printData = new RecoverablePrintJob(true, startZPosition, -1, 0, 0, jobId, 0, 0, 0, 0f);

                    Logger.Log(LogLevel.Info, $"Set in DB: LastSlice = -1 for the recoverable data of jobId = {printData.JobId}");
                    _maintenanceDataManager.UpdatePrintJobRecord(_dbRecordId, _dbJobName, printData);
                    ResumeStudioJob = _modelFactory.CreateResumeStudioJob(_dbJobName, jobId, 0);
                    return true;
                }
                else
                    return false;
            }
        }
        /// <summary>
        /// Set permission to start print job. Render request to start print job (pressing pedal or Play button) to PrintJobOnBoard method as print job permitted (true) or non-permitted (false).
        /// </summary>
        /// <param name="isAllowed">If true, print job is allowed to run on board. If false, print job is not allowed to run on board.</param>
        public void AllowPrintJobOnBoard(bool isAllowed)
        {
            // Set signals _startPrintJobAllowedWakeup and Reset clears it; per its summary,
            // PrintJobOnBoard treats a start request as permitted or not depending on this wakeup.
            if (isAllowed)
            {
                Logger.Log(LogLevel.Info, "Set PrintJobOnBoard is allowed.");
                _startPrintJobAllowedWakeup.Set();
            }
            else
            {
                Logger.Log(LogLevel.Info, "Set PrintJobOnBoard is NOT allowed.");
                _startPrintJobAllowedWakeup.Reset();
            }
        }
    }
}
