/*
 * Turns a print file into the current print job and drives that job from preparation to the start
 * of printing. SetNextPrintJob picks a travel or slice parser by file type, builds the job model,
 * _jobDataInfo and _travelData, and zeroes the per-job fault counters. PrePrintSequenceComplete or
 * Prepare then sends JobPrepare to the printer. Start needs ReadyToPrint or Paused before it sends
 * JobStart. Play and CheckForFailedPrintJob compare _printJobId with records stored in the
 * maintenance database, so a Studio job that failed in the last session can be found and
 * recovered.
 */
using Common.Business.Exceptions;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Machine;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Models;
using Common.Business.Interfaces.Models.Printables;
using Common.Business.Interfaces.Models.PrintJobs;
using Common.Business.Interfaces.Operations;
using Common.Business.Interfaces.Printer;
using Common.Business.Interfaces.StateMachines;
using Common.Business.Interfaces.Wrappers;
using Common.Business.Machine;
using Common.Business.Models;
using Common.Business.Models.PrintJobs;
using Common.Business.Utilities;
using Common.DataAccess.Interfaces;
using Common.Hardware;
using Common.Hardware.Interfaces.Printer;
using Common.Hardware.Interfaces.SliceExposure;
using Common.Hardware.Printer;
using Common.Services;
using Common.Services.Errors;
using Common.Services.Interfaces;
using GenuineMaterial;
using Newtonsoft.Json;
using Jaldetia.Common.Utilities;
using Jaldetia.Common.Utilities.Events;
using Jaldetia.Common.Utilities.Logging;
using StudioApi.Model;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using Common.UniLogger.Logging;

namespace Common.Business.Managers
{
    internal partial class PrintManager : ManagerBase, IPrintManager, IPrintManagerPrimitiveApi
    {
        /// <inheritdoc />
        public void SetNextPrintJob(string printFilePath, bool isMaintenance)
        {
            // The error-cancel flag is cleared before the offline check, so it is reset even when
            // no job is set.
            _cancelFromError = false;
            // When offline, the method returns before parsing. PrintJobParsed is not raised,
            // PrintFileError keeps its old value and the per-job counters are not reset.
            if(PrinterOffline)
            {
                Logger.Log(LogLevel.Info, "Printer offline. Cannot submit print job.");
                return;
            }

            var fileType = DeterminePrintFileType(printFilePath);
            string errorMessage;
            // This is passed by value to InitializeFromFile, so both successful branches store 0
            // in _printJobId. Play later overwrites it from _printJobMetadata.
            uint tmpPrintJobId = 0U;
            const string sliceSource = "Cyclone";

            // Maintenance jobs ignore CurrentPrintMode and use the material manager's standard
            // maintenance mode name.
            string printMode = isMaintenance ? _materialManager.StandardMaintenancePrintModeName : CurrentPrintMode;
            PlannedStopCompleted = false;

            if (fileType == PrintFileType.TravelFile)
            {
                var travelPlanParser = _planParserFactory.CreateTravelPlanParser(_parameterManager, _materialManager);
                // If parsing fails, errorMessage holds the parser's reason, and no model is built
                // or handed to SetupPrintJob.
                if (travelPlanParser.InitializeFromFile(printFilePath, tmpPrintJobId, printMode, out errorMessage))
                {
                    _printJobId = tmpPrintJobId;
                    var jobName = travelPlanParser.PrintJobData.JobName;
                    var printJobModel = _modelFactory.CreateTravelFilePrintJobModel(Printer, _printController, travelPlanParser, _parameterManager, _repository, _travelBufferSize, _printJobId, jobName, sliceSource);
                    // _jobDataInfo is kept for the life of the job. PrePrintSequenceComplete logs
                    // it and reads it for path data, and Prepare writes the start height and
                    // resume slice into it.
                    _jobDataInfo = new PrintJobDataInfo(travelPlanParser.PrintJobData, _printJobMetadata, _parameterManager,  Printer, _materialManager, _machineConfiguration, _printJobId);
                    _travelData = PrintTravelHelper.CreatePrintTravelData(travelPlanParser.PrintJobData, _parameterManager, _machineConfiguration);
                    
                    // The bounding ring limits are read when the job is set and kept as the
                    // last-print values. The same read appears in the slice branch.
                    LastPrintBoundingRMin = _parameterManager.GetFloatValue(ParameterIDs.ProtocolBoundingRing_RMinMicrons, false);
                    LastPrintBoundingRMax = _parameterManager.GetFloatValue(ParameterIDs.ProtocolBoundingRing_RMaxMicrons, false);
                    Logger.Log(LogLevel.Info, $"PrintFileType.TravelFile - LastPrintBoundingRMin {LastPrintBoundingRMin}, LastPrintBoundingRMax {LastPrintBoundingRMax}");

                    SetupPrintJob(printJobModel);
                    PrintJobReceived.RaiseEvent(this);
                }
            }
            else if (fileType == PrintFileType.SliceFile)
            {

                var slicePlanParser = _planParserFactory.CreateSlicePlanParser(_parameterManager, _materialManager);
                if (slicePlanParser.InitializeFromFile(printFilePath, tmpPrintJobId, printMode, out errorMessage))
                {
                    _printJobId = tmpPrintJobId;
                    // These material flags are captured once per job. _flexPrintMode later widens
                    // the tolerance in AssertIsSliceAndZPlatterMatch from 3.1 to 4.1 layers.
                    _flexPrintMode = _materialManager.IsFlexPrintModeEnabled();
                    _isToughLoaded = _materialManager.IsToughLoaded(); 

                    var printJobModel = _modelFactory.CreateSliceFilePrintJobModel(slicePlanParser, _parameterManager, _slice2TravelsWrapper, slicePlanParser.PrintJobMetadata, Printer, _printController, slicePlanParser.PrintJobData, _repository, _travelBufferSize, tmpPrintJobId, slicePlanParser.PrintJobData.JobName, sliceSource, _flexPrintMode, _isToughLoaded, this);
                    _jobDataInfo =  new PrintJobDataInfo(slicePlanParser.PrintJobData, _printJobMetadata, _parameterManager, Printer, _materialManager, _machineConfiguration, _printJobId);
                    _travelData = PrintTravelHelper.CreatePrintTravelData(slicePlanParser.PrintJobData, _parameterManager, _machineConfiguration);

                    LastPrintBoundingRMin = _parameterManager.GetFloatValue(ParameterIDs.ProtocolBoundingRing_RMinMicrons, false);
                    LastPrintBoundingRMax = _parameterManager.GetFloatValue(ParameterIDs.ProtocolBoundingRing_RMaxMicrons, false);
                    Logger.Log(LogLevel.Info, $"PrintFileType.SliceFile - LastPrintBoundingRMin {LastPrintBoundingRMin}, LastPrintBoundingRMax {LastPrintBoundingRMax}");

                    SetupPrintJob(printJobModel);
                    // The slice-to-travel cancel flag is read right after SetupPrintJob. When it
                    // is set, PrintJobReceived is not raised, but PrintJobParsed below still is.
                    Logger.Log(LogLevel.Info, $"Cancelled by S2T: {_cancelledBySliceToTravelError}");
                    if (!_cancelledBySliceToTravelError)
                    {
                        Logger.Log(LogLevel.Info, "Raising print job received event");
                        PrintJobReceived.RaiseEvent(this);
                    }
                }
            }
            else
            {
                // This also gives errorMessage a value on the path where neither parser runs, so
                // PrintFileError reports the unknown type.
                errorMessage = "Unknown print file type";
            }

            // The event is raised on every path that passed the offline check: success, parse
            // failure and unknown file type.
            PrintJobParsed.RaiseEvent(this);
            PrintFileError = errorMessage;

            // Each counter and its AtStart copy are both set to 0, so counts for the new job begin
            // from zero and not from the previous job's totals.
            _knockCountForCurrJobAtStart = _knockCountForCurrJob = 0;
            // The timeout counters are cleared in place, and the array keeps its length.
            for (int index = 0; index < _timeoutCountForCurrentJob.Length; index++)
            {
                _timeoutCountForCurrentJob[index] = 0;
            }

            _thetaEncoderErrorForCurrentJobAtStart = _thetaEncoderErrorForCurrentJob = 0;
            _thetaStallForCurrentJobAtStart = _thetaStallForCurrentJob = 0;
            _airSliceOffsetForCurrJob = 0F;

            // Create Print Job Summary
            InitializePrintJobSummary();
        }

        /// <summary>
        /// Signals the print manager that pre print complete.
        /// </summary>
        public void PrePrintSequenceComplete()
        {
            // A missing job is accepted only once the job has been stopped. Any other call without
            // a job is treated as a caller error.
            if (PrintJob == null)
            {	
                if (JobStopped)
                {
                    //The job has been stopped - it's reasonable to receive this signal after the print manager has cleared the job
                    Logger.Log(LogLevel.Warning, "PrePrintSequenceComplete; PrintJob was cleared");
                    return;
                }
                throw new InvalidOperationException("No print job");
            }

			// A stopped job skips JobPrepare and leaves PrePrintSequenceCompleted false, so
			// nothing further is sent to the printer.
			if (JobStopped)
                {
                //The job has been stopped - it's reasonable to receive this signal after the print manager has cleared the job
                Logger.Log(LogLevel.Info, "PrePrintSequenceComplete; Skipping JobPrepare");
                return;
			}

            // Setting this flag makes a later Prepare skip ClearPrintState, platter setup and
            // start-height calculation. The pre-print sequence has already been handled.
            PrePrintSequenceCompleted = true;
                
            Logger.Log(LogLevel.Info, "PrePrintSequenceComplete; Sending JobPrepare to printer for " + PrintJob?.PrintJobData.JobName);
            // PrintJob cannot be null here, because of the check above.
            Printer.JobPrepare(PrintJob?.PrintJobData);

            UnifiedLogger.Log(LogLevel.Info, $"Sending PrintPrepare {_jobDataInfo}");
            
            // Only Studio jobs publish path execution data: job name, id, slice total, current
            // slice, start and end times, and time remaining.
            if (PrintJob is StudioPrintJobModel)
            {
                PathExecutionDataChanged?.RaiseEvent(
                    this,
                    new PathExecutionDataChangedEventArgs(
                        MTConnectCycloneAdapter.MTConnectCommon.DataItemIds.TelneDexSolvato_PrintPath,
                        new MTConnectCycloneAdapter.MtConnectPathExecutionData(
                            jobName: _jobDataInfo.JobName,
                            printJobId: _jobDataInfo.PrintJobId,
                            sliceTotal: _jobDataInfo.SliceTotal,
                            currentSliceId: PrintJob.CurrentSliceId,
                            startTime: PrintJob.StartTime,
                            endTime: PrintJob.EndTime,
                            timeRemaining: PrintJob.TimeRemaining)));
            }

            // The trigger is queued after JobPrepare has been sent. ReadyToPrint is set last, and
            // it is the state Start requires.
            _systemDirector.EnqueueTrigger(TelnedexSolvatoTriggerId.PrintManagerRequestJobPrepare);
            Logger.Log(LogLevel.Info, "PrePrintSequenceComplete; Setting PrintManagerStatus to ReadyToPrint");

            ChangeStatus(PrintManagerStatus.ReadyToPrint);
        }

        /// <summary>
        /// Signals the print manager that post print is complete.
        /// </summary>
        public void PostPrintSequenceComplete()
        {
            // The printer job is cancelled before JobEnd runs the manager's own end-of-job
            // handling.
            Printer.JobCancel();
            JobEnd();
        }

        #region Printer Operations methods

        /// <inheritdoc />
        public bool Prepare()
        {
            // Each precondition failure throws instead of returning false. False is kept for a
            // consumed pending error or a failed status change.
            ThrowOnDisposed();

            if (!IsInitialized)
                throw new InvalidOperationException("The print manager must be initialized before calling Prepare.");

            if (!IsEnabled)
                throw new InvalidOperationException("The print manager is not enabled.");

            if (PrintJob == null)
                throw new InvalidOperationException("The print manager has no print job.");

            // A pending error is consumed here. Prepare stops and returns false, unless a Studio
            // job is waiting to restart, in which case preparation goes on.
            if (ErrorPending)
            {
                ErrorPending = false;
                if (!WaitingToRestartStudioPrintJob)
                {
                    Logger.Log(LogLevel.Info,"Error is pending, exiting without preparing");
                    return false;
                }

                Logger.Log(LogLevel.Info, "Error is pending while waiting to restart Studio job, continuing prepare");
            }

            // The allowed-state check and the move to Preparing happen under _statusLock. Other
            // code that takes the same lock cannot change Status in between.
            lock (_statusLock)
            {
                if (Status != PrintManagerStatus.Idle &&
                    Status != PrintManagerStatus.Stopped &&
                    Status != PrintManagerStatus.Aborted &&
                    Status != PrintManagerStatus.Error &&
                    Status != PrintManagerStatus.ReadyToPrint)
                {
                    throw new InvalidOperationException("Cannot Prepare in current PrintManagerStatus; Current PrinterManagerStatus = " + Status);
                }

                ChangeStatus(PrintManagerStatus.Preparing);
            }

            // Status is read again after the lock is released. Any value other than Preparing
            // returns false without sending JobPrepare.
            if (Status != PrintManagerStatus.Preparing)
                return false;

            try
            {
                // Skipped when PrePrintSequenceComplete has already run for this job.
                if (!PrePrintSequenceCompleted)
                {
                    ClearPrintState();
                    Logger.Log(LogLevel.Info, $"Reading startup Z position, is resuming failed job : {_printJobMetadata.IsResumedJob}");

                    SetupPlatterPosition(PrintJob.PrintJobData, PrintJob is StudioPrintJobModel);

                    float zOffsetMicrons = 0;
                    // A positive restart platter position has priority, then the job's first-layer
                    // position, then 0. For example, a restart position of 0 and a first layer at
                    // 1500 gives 1500 µm.
                    if (_restartJobPlatterPositionMicrons > 0)
                    {
                        zOffsetMicrons = _restartJobPlatterPositionMicrons;
                    }
                    else if (PrintJob.PrintJobData.FirstLayerPlatterPositionMicrons != null)
                    {
                        zOffsetMicrons = (float)PrintJob.PrintJobData.FirstLayerPlatterPositionMicrons;
                    }
                    Logger.Log(LogLevel.Info, $"Startup Z position : {zOffsetMicrons} um ");

                    // The chosen height is written back into the job data, so the JobPrepare below
                    // carries it to the printer.
                    PrintJob.PrintJobData.FirstLayerPlatterPositionMicrons = zOffsetMicrons;
                    _jobDataInfo.StartHeightOffsetMicrons = zOffsetMicrons;
                    // The resume slice comes from the Studio restart slice id set elsewhere in the
                    // manager.
                    _jobDataInfo.SliceToResume = _studioRestartSliceId;
                }

                // This is effectively the start of printing. Inform the printer of the job preparations.
                Logger.Log(LogLevel.Info, "Sending JobPrepare to printer for " + PrintJob.PrintJobData.JobName);
                Printer.JobPrepare(PrintJob.PrintJobData);

                _systemDirector.EnqueueTrigger(TelnedexSolvatoTriggerId.PrintManagerRequestJobPrepare);
            }
            catch (Exception e)
            {
                // The exception is logged and rethrown. Status stays Preparing, because nothing
                // here reverts it.
                Logger.Log(e);
                throw;
            }

            return true;
        }

        #endregion Printer Operations methods

        /// <summary>
        /// The start height of a new Studio job is the preferred zero-slice platter position minus
        /// the user Z offset. For example, 5000 − 200 gives 4800 µm.
        /// </summary>
        private int GetStartZPositionForNewStudioJob()
        {
            return _parameterManager.GetIntegerValue(ParameterIDs.PreferredPlatterPositionForZeroSlicesMicrons) -
                   _parameterManager.GetIntegerValue(ParameterIDs.StudioAutomation_UserZOffsetMicrons);
        }

        /// <summary>
        /// Only a Studio record for the current _printJobId is checked. A null record, a non-Studio
        /// record or a different job id returns true.
        /// </summary>
        private bool AssertIsSliceAndZPlatterMatch(RecoverablePrintJob printData)
        {
            if (printData != null && printData.IsStudioPrintJob && printData.JobId == _printJobId)
            {
                // Each knock, theta stall and theta encoder error counts as one extra layer of
                // platter travel.
                int delta = printData.KnockCountForCurrJob + printData.ThetaStallForCurrentJob + printData.ThetaEncoderErrorForCurrentJob;

                float zOffset = (float)(GetStartZPositionForNewStudioJob() - printData.ZAxisPosition);
                // LastSlice −1 is treated as 0, so both give one slice. For example, LastSlice 9,
                // delta 1, 50 µm layers and no air offset gives (9+1+1)×50 = 550 µm.
                float zOffsetViaLastSlice =
                    ((printData.LastSlice == -1 ? 0 : printData.LastSlice) + 1 + delta) * PrintJob.PrintJobData.LayerHeightMicrons + printData.AirSliceOffset;

                // The tolerance is 4.1 layers in flex mode and 3.1 layers otherwise. With 50 µm
                // layers that is 205 or 155 µm.
                float threshold = _flexPrintMode ? (float)(PrintJob.PrintJobData.LayerHeightMicrons * 4.1) : (float)(PrintJob.PrintJobData.LayerHeightMicrons * 3.1);

                // With the example above, a platter at 4250 µm gives zOffset 4800 − 4250 = 550,
                // which matches. A gap at or beyond the threshold raises SliceAndZOrderMismatch
                // and returns false.
                if (Math.Abs(zOffset - zOffsetViaLastSlice) < threshold)
                {
                    Logger.Log(LogLevel.Info, $"Z Platter Offset: zOffset = {zOffset}, sliceOffset = {zOffsetViaLastSlice}, delta = {zOffset - zOffsetViaLastSlice}, LastSlice: {printData.LastSlice}");
                    return true;
                }
                else
                {
                    Logger.Log(LogLevel.Error,
                               $"Z Platter offset: {zOffset}, Calculated Z offset via Slices position: {zOffsetViaLastSlice}, SliceID: {printData.LastSlice}");
                    RaiseErrorEvent(CycloneErrorsAlerts.SliceAndZOrderMismatch.Code);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Function to get back print job record based on the print job ID.
        /// </summary>
        /// <param name="jobId">print job ID in the DB</param>
        /// <param name="saveRecordId">If true, save the recordId and job name with the stored record</param>
        /// <returns>Print job record</returns>
        private IPrintJobMaintenanceData GetPrintJobRecord(uint jobId, bool saveRecordId = false)
        {
            Logger.Log(LogLevel.Info, $"GetPrintJobRecord for jobId: {jobId}");

            // Only active records are searched. They are tried newest first by StartDateTime, and
            // the first one that parses as PrintJobMaintenanceData with a matching
            // RecoverablePrintJob.JobId is returned.
            var data = (_maintenanceDataManager.GetPrintJobRecords(MaintenanceDbStatus.Active));

            if (data != null)
            {
                // should return from first loop, but iterate until we find the right record
                foreach (var record in data.OrderByDescending(i => i.StartDateTime))
                {
                    if (MaintenanceDataBase.FromJson(record) is PrintJobMaintenanceData printJobRecord && printJobRecord.RecoverablePrintJob != null &&  printJobRecord.RecoverablePrintJob.JobId == jobId)
                    {
                        if (saveRecordId)
                        {
                            // The saved id and name are what CheckForFailedPrintJob later uses to
                            // delete the record.
                            _dbRecordId = record.Id;
                            _dbJobName = printJobRecord.Name;
                            Logger.Log(LogLevel.Info, $"GetPrintJobRecord sets: _dbRecordId: {_dbRecordId}, _dbJobName:{_dbJobName}");
                        }

                        Logger.Log(LogLevel.Info, "GetPrintJobRecord returns: " + printJobRecord.DisplayData);

                        return printJobRecord;
                    }
                }
            }
            // Null is returned when the query gives null or no record matches.
            Logger.Log(LogLevel.Info, "GetPrintJobRecord returns: null");

            return null;
        }

        /// <summary>
        /// Function to return back a boolen value to determines if data exists in db or not
        /// </summary>
        /// <param name="jobId">print job ID in the DB</param>
        ///<returns>Boolean true if data exist in db, otherwise false</returns>
        private bool DoesJobDataExistInDb(uint jobId)
        {
            var record = GetPrintJobRecord(jobId);
            if (record != null && record.RecoverablePrintJob != null)
                return true;

            return false;
        }

        public void CheckForFailedPrintJob()
        {
           
            // Only the record from the returned pair is used here.
            var lastPrintJob = GetFailedPrintJob(false, false).Item1;

            // Found crashed from last session record
            if (lastPrintJob != null)
            {
                //Studio prints are handled differently. If the last print job was aborted return - no more processing
                if (!lastPrintJob.RecoverablePrintJob.IsStudioPrintJob)
                {
                    Logger.Log(LogLevel.Info, $"Last print jobs is not a Studio Print Job: {lastPrintJob}");
                    ResetFailedPrintJobRecord();
                    return;
                }
            }
            else
            {
                Logger.Log(LogLevel.Info, "Record of lost print jobs doesn't exist or missing RecoverablePrintJob data");
                // When no record is found, a database record id saved earlier is deleted. The
                // wrapper's last slice id is then set to 0, and the saved id and name are cleared.
                if (_dbRecordId > 0)
                {
                    Logger.Log(LogLevel.Info,
                               $"CheckForFailedPrintJob: no RecoverablePrintJob data found for the Last Print Job => Delete record from DB for _dbRecordId = {_dbRecordId}, _dbJobName = {_dbJobName}");
                    _maintenanceDataManager.DeletePrintJobRecord(_dbRecordId);
                    _quavaVioWrapper.SetLastSliceId(0);

                    _dbRecordId = -1;
                    _dbJobName = null;
                }

                // Clearing the restart position makes Prepare fall back to the job's first-layer
                // platter position.
                _restartJobPlatterPositionMicrons = 0;
                return;
            }

            // Found crashed from last session record
            if (lastPrintJob.RecoverablePrintJob == null)
            {
                Logger.Log(LogLevel.Info, $"Recoverable PrintJob == null: {lastPrintJob}");
                _restartJobPlatterPositionMicrons = 0;
            }
            else if (lastPrintJob.RecoverablePrintJob.IsStudioPrintJob)
            {
                // Studio records from the last session go through the recovery path.
                RecoverFailedPrintJob();
            }
        }

        /// <summary>
        /// Tell the print manager start printing
        /// </summary>
        public void Play()
        {
            // Without a job name in the metadata, Play does nothing.
            if (_printJobMetadata.JobName == null) return;

            // The job id is copied from the metadata before the failed-job check, because
            // comparisons against stored records use _printJobId.
            _printJobId = _printJobMetadata.JobId;
            CheckForFailedPrintJob();
            PrintJobOnBoard("Play");
        }

        /// <inheritdoc />
        public void Start()
        {
            ThrowOnDisposed();

            if (!IsInitialized)
                throw new InvalidOperationException("The print manager must be initialized before calling Start.");

            if (!IsEnabled)
                throw new InvalidOperationException("The print manager is not enabled.");

            if (PrintJob == null)
                throw new InvalidOperationException("The print manager has no print job.");

            lock (_statusLock)
            {
                // A second Start while printing returns silently. Any state other than
                // ReadyToPrint or Paused throws.
                if (Status == PrintManagerStatus.Printing)
                    return;

                if(Status != PrintManagerStatus.ReadyToPrint && Status != PrintManagerStatus.Paused)
                    throw new InvalidOperationException($"Cannot Start if the printer is not prepared. Current PrinterStatus = {Printer.Status}, Current PrintManagerStatus = {Status}");
                
                AllTravelsPrinted = false;
            }

            // If the controller fails to initialize, Start returns after logging. It leaves Status
            // unchanged and does not clear the critical section.
            _printController.Initialize();
            if (!_printController.IsInitialized)
            {
                Logger.Log(LogLevel.Error, "Failed to initialize print controller");
                return;
            }

            // With an error pending, the job and printer are not started, but the critical section
            // below is still cleared.
            if (!ErrorPending)
            {
                PrintJob.Start();
                // The resumable job id is cleared once the job has started.
                _resumableJobId = 0;
                // Swaths per slice are sent to the printer before JobStart.
                Printer.SetCurrentSwathsPerSlice(PrintJob.CurrentSwathsPerSlice);
                Logger.Log(LogLevel.Info, "Sending JobStart to printer");
                Printer.JobStart();

                // The wait for the main board runs on the thread pool with _printStartTimeout, so
                // Start returns without waiting for printing to begin.
                Task.Run(() => WaitUntilMainBoardPrinting(_printStartTimeout));
            }

            StateMachine.SetCriticalSection(false);
        }
        
        /// <summary>
        /// A stop from Studio is forwarded to the wrapper only while the current job is not a
        /// Studio model. The stop uses the restart slice id and the user-abort error id. The method
        /// returns true only when that stop was sent.
        /// </summary>
        public bool CancelNotPrintingJobIfNeeded()
        {
            Logger.Log(LogLevel.Info, "CancelNotPrintingJobIfNeeded - Start");

            if (!IsStopFromStudio)
            {
                Logger.Log(LogLevel.Info, "CancelNotPrintingJobIfNeeded - Cancel is not from Studio API. Ignore...");
                return false;
            }
            else if (PrintJob != null && PrintJob is StudioPrintJobModel)
            {
                Logger.Log(LogLevel.Info, "CancelNotPrintingJobIfNeeded - job started to print. Ignore...");
                return false;
            }

            _quavaVioWrapper.StopPrintJob(_studioRestartSliceId, StudioError.PrintAbortedByUserErrorId);

            Logger.Log(LogLevel.Info, "CancelNotPrintingJobIfNeeded - completed.");
            return true;
        }
    }
}
