/*
 * Keeps the state needed to resume a failed print job, counts per-job faults, forwards
 * firmware-update events and sets up the slice-to-travel wrapper before printing. Recovery goes
 * through the maintenance database: GetJobRecoveryData takes a snapshot of the running job's Z
 * position, slice, travel and counters, and GetFailedPrintJob reads the newest PrintJob record
 * back. RecoverFailedPrintJob copies that record into the restart fields and counter baselines,
 * and ClearRestartData zeroes the restart fields again. The reset methods first call
 * GetFailedPrintJob with saveRecordId true, so _dbRecordId and _dbJobName come from the newest
 * record before ClosePrintJobDataRecord runs. Each Get...Count method increments a per-job counter
 * and returns the count since that job's start baseline, which recovery restores from the saved
 * record.
 */
using Common.Business.Helpers;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Models;
using Common.Business.Interfaces.Operations;
using Common.Business.Models;
using Common.Business.Models.PrintJobs;
using Common.Business.Utilities;
using Common.Data;
using Common.Hardware;
using Common.Hardware.Interfaces.Printer;
using Common.Hardware.Messages;
using Common.Services;
using Common.Services.Errors;
using Common.Services.Interfaces;
using Microsoft.Win32;
using Jaldetia.Common.Utilities.Events;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Devices.Embedded.Communication;
using Jaldetia.Devices.Embedded.Sequence;
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using Common.Utilities;
using Common.Business.ManagersArgs;
using Common.Hardware.Interfaces;
using Enum = System.Enum;
using Timer = System.Timers.Timer;


namespace Common.Business.Managers
{
    internal partial class PrintManager : ManagerBase, IPrintManager
    {
 
        #region EventHandlers

        /// <summary>
        /// Raises the headboard's firmware-update event on FirmwareUpdateEventHandler at once, in
        /// the sender's call, without going through _managerExecuter's queue.
        /// </summary>
        private void OnHeadboardFirmwareUpdateEvent(object sender, FirmwareUpdateEventArgs e)
        {
            FirmwareUpdateEventHandler.RaiseEvent(this, e);
        }

        /// <summary>
        /// Puts the wrapped args on _managerExecuter's queue with OnUpdateFirmwareUpdate as the
        /// method to run for them, so subscribers are notified from the executer and not from this
        /// call.
        /// </summary>
        public override void UpdateFirmwareUpdate(FirmwareUpdateEventArgs e)
        {
            ManagerArgsFirmwareUpdate eventArg = new ManagerArgsFirmwareUpdate(e);
            Action<ManagerArgsBase> executeMethod = OnUpdateFirmwareUpdate;
            _managerExecuter.AddEventToQueue(0, eventArg, executeMethod);
        }

        /// <summary>
        /// Runs for each queued entry; args of any other type are logged as an error and dropped,
        /// and no event is raised for them.
        /// </summary>
        private void OnUpdateFirmwareUpdate(ManagerArgsBase args)
        {
            ManagerArgsFirmwareUpdate eventArgs = args as ManagerArgsFirmwareUpdate;
            if (eventArgs == null)
            {
                Logger.Log(LogLevel.Error, $"got arguments as {args.GetType()}");
                return;
            }
            FirmwareUpdateEventHandler.RaiseEvent(this, eventArgs.FirmwateUpdareEvent);
        }

        /// <summary>
        /// Polls Printer.Status every 100 ms until it reports FirmwareUpdate or the wall-clock
        /// deadline passes; a 1 second wait gives about ten polls. The status is checked once more
        /// after the loop, so a change during the last delay still counts as success. On timeout it
        /// raises PrintManagerTimeout and returns false.
        /// </summary>
        private async Task<bool> WaitForFirmwareUpdateState(TimeSpan timeToWait)
        {
            DateTime waitUntil = DateTime.Now + timeToWait;

            while (Printer.Status != PrinterStatus.FirmwareUpdate)
            {
                await Task.Delay(100);
                if (waitUntil <= DateTime.Now)
                {
                    break;
                }
            }

            if (Printer.Status != PrinterStatus.FirmwareUpdate)
            {
                RaiseErrorEvent(CycloneErrorsAlerts.PrintManagerTimeout.Code);
                Logger.Log(LogLevel.Error, "Timeout waiting for main board to go into FirmwareUpdate state");
                return false;
            }

            Logger.Log(LogLevel.Info, "Printer transition to FirmwareUpdate state");
            return true;
        }

        public async Task<bool> EnterFirmwareUpdate(TimeSpan waitStateTimeout)
        {
            // After the request, the method waits up to the given timeout for the board to reach
            // the FirmwareUpdate state and returns whether it did.
            await Task.Delay(0);
            // The request goes out before the wait starts, and the deadline is computed inside
            // WaitForFirmwareUpdateState, so the timeout counts from after the request.
            Printer.EnterFirmwareUpdateState();
            return await WaitForFirmwareUpdateState(waitStateTimeout);
        }

        #endregion


        #region Recovery

        /// <summary>
        /// Builds the snapshot saved for a later resume. With no PrintJob, the position, slice,
        /// travel and job id stay zero and studioJob stays false, but the four per-job counters are
        /// still taken from their fields.
        /// </summary>
        private RecoverablePrintJob GetJobRecoveryData()
        {
            float zAxisPosition = 0;
            int lastSlice = 0;
            int lastTravel = 0;
            int unpritedTravelInLastSclice = 0;
            uint jobId = 0;
            bool studioJob = false;

            if (PrintJob != null)
            {
                // Steps back one Z increment from the current platter position and adds the job's
                // offset from its start slice; for example platter 5000, increment 50 and
                // difference 0 give 4950 microns.
                zAxisPosition = PlatterPositionMicrons - PrintJob.ZAxisIncrementMicrons + PrintJob.ZAxisDifferenceFromStartSlicePosition;
                lastSlice = PrintJob.CurrentSliceId;
                lastTravel = PrintJob.LastPrintedTravelIdForDisplay;
                unpritedTravelInLastSclice = PrintJob.UnprintedTravelsInCurrentSlice;
                jobId = PrintJob.JobId;
                // Only a StudioPrintJobModel is marked as a studio job; every other job type is
                // later restored through the file-job branch of RecoverFailedPrintJob.
                if (PrintJob is StudioPrintJobModel)
                {
                    studioJob = true;
                }
            }

            Logger.Log(LogLevel.Info, $"GetJobRecoveryData  zAxis lastSliceId  lastTravelId: {zAxisPosition} {lastSlice} {lastTravel}");

            return new RecoverablePrintJob(studioJob, zAxisPosition, lastSlice, lastTravel, unpritedTravelInLastSclice, jobId,
                _knockCountForCurrJob, _thetaStallForCurrentJob, _thetaEncoderErrorForCurrentJob, _airSliceOffsetForCurrJob);
        }

        /// <summary>
        /// Returns (null, -1) when there is no PrintJob record or it holds no RecoverablePrintJob.
        /// It returns (null, record id) when the record is Cleared and getEvenCleared is false, so
        /// callers can tell a cleared record from a missing one. _dbRecordId and _dbJobName are
        /// only overwritten when saveRecordId is true and the record has recovery data.
        /// </summary>
        public (IPrintJobMaintenanceData PrintJobMaintenanceData, long DbRecordId) GetFailedPrintJob(bool saveRecordId = false, bool getEvenCleared = false)
        {
            IMaintenanceData failedPrintJobData = _maintenanceDataManager.GetLastRecord(MaintenanceDbAction.PrintJob);
            if (failedPrintJobData != null)
            {
                PrintJobMaintenanceData printJobData = MaintenanceDataBase.FromJson(failedPrintJobData) as PrintJobMaintenanceData;

                if (printJobData?.RecoverablePrintJob != null)
                {
                    if (saveRecordId)
                    {
                        _dbRecordId = failedPrintJobData.Id;
                        _dbJobName = printJobData.Name;
                    }

                    // With saveRecordId false this logs whatever _dbRecordId and _dbJobName held
                    // from an earlier call.
                    Logger.Log(LogLevel.Info, $"_dbRecordId: {_dbRecordId}, _dbJobName:{_dbJobName}, JobId:{printJobData.RecoverablePrintJob.JobId}, last name:{printJobData.Name} ");
                    if (!getEvenCleared && failedPrintJobData.Status == MaintenanceDbStatus.Cleared)
                        return (null, failedPrintJobData.Id);
                    else
                        return (printJobData, failedPrintJobData.Id);
                }
                else
                {
                    Logger.Log(LogLevel.Info, "GetFailedPrintJob : RecoverablePrintJob == null");
                }
            }

            return (null, -1);
        }

        /// <summary>
        /// Loads the newest record even if it was cleared, so that its id and name are stored, then
        /// closes it with status Reset and drops all restart state.
        /// </summary>
        public void ResetFailedPrintJobRecord()
        {
            Logger.Log(LogLevel.Info, "ResetFailedPrintJobRecord");
            GetFailedPrintJob(true, true);
            ClosePrintJobDataRecord(MaintenanceDbStatus.Reset);
            ClearRestartData();
        }

        /// <summary>
        /// Same sequence as ResetFailedPrintJobRecord; only the status written to the record
        /// differs (Cleared).
        /// </summary>
        public void ResetClearedPrintJobRecord()
        {
            Logger.Log(LogLevel.Info, "ResetClearedPrintJobRecord");
            GetFailedPrintJob(true, true);
            ClosePrintJobDataRecord(MaintenanceDbStatus.Cleared);
            ClearRestartData();
        }

        /// <summary>
        /// Reads the newest record including cleared ones. With no record at all, the restart state
        /// and resumable id are cleared anyway. A studio record whose JobId matches is marked
        /// Cleared and the resume flags are reset. A file-job record or a non-matching id leaves
        /// everything unchanged.
        /// </summary>
        public void CleanResumableJobId(uint jobId)
        {
            IPrintJobMaintenanceData failedPrintJob = GetFailedPrintJob(true, true).Item1;
            Logger.Log(LogLevel.Warning, "CleanResumableJobId");
            if (failedPrintJob == null)
            {
                Logger.Log(LogLevel.Warning, "failedPrintJob is null. ClearRestartData anyway.");
                ClearRestartData();
                _resumableJobId = 0;
                IsResumedJob = false;
                return;
            }

            if (failedPrintJob.RecoverablePrintJob == null)
            {
                Logger.Log(LogLevel.Warning, "RecoverablePrintJob is null");
                return;
            }

            if (failedPrintJob.RecoverablePrintJob.IsStudioPrintJob)
            {
                Logger.Log(LogLevel.Info, "CleanResumableJobId studio job");
                if (failedPrintJob.RecoverablePrintJob.JobId == jobId)
                {
                    ResetClearedPrintJobRecord();
                    _resumableJobId = 0;
                    IsResumedJob = false;
                }

            }

        }

       /// <summary>
       /// _knockCountForCurrJob is the job's running total, which GetJobRecoveryData saves. The
       /// return value counts only since the baseline; for example, after recovering with a saved
       /// 3, the first call makes the total 4 and returns 1.
       /// </summary>
       public int GetRollerKnockCount()
        {
            _knockCountForCurrJob++;
            return _knockCountForCurrJob - _knockCountForCurrJobAtStart;
        }

        /// <summary>
        /// Pre-increments and returns the new count for that channel; a channel outside the array
        /// raises IndexOutOfRangeException.
        /// </summary>
        public int GetFillingTimeoutCount(int channel)
        {
            return  ++_timeoutCountForCurrentJob[channel];
        }

        /// <summary>
        /// Sums all channels without incrementing any of them, unlike GetFillingTimeoutCount.
        /// </summary>
        public int GetFillingTimeoutAllChannelsCount()
        {
            return _timeoutCountForCurrentJob.Sum();
        }
    
        /// <summary>
        /// Same total-versus-baseline scheme as GetRollerKnockCount, for theta stalls.
        /// </summary>
        public int GetThetaStallCount()
        {
            _thetaStallForCurrentJob++;
            return _thetaStallForCurrentJob - _thetaStallForCurrentJobAtStart;
        }

        /// <summary>
        /// Same total-versus-baseline scheme as GetRollerKnockCount, for theta encoder errors.
        /// </summary>
        public int GetThetaEncoderErrorCount()
        {
            _thetaEncoderErrorForCurrentJob++;
            return _thetaEncoderErrorForCurrentJob - _thetaEncoderErrorForCurrentJobAtStart;
        }

        /// <summary>
        /// Also writes the result into PrintJobData.FirstLayerPlatterPositionMicrons: current
        /// absolute position minus one Z increment, for example 12000 - 100 = 11900. It returns -1
        /// when no job is loaded.
        /// </summary>
        public float GetNewZAxisPosition()
        {
            if (PrintJob == null)
                return -1.0f;

            PrintJob.PrintJobData.FirstLayerPlatterPositionMicrons = CurrentPlatterAbsolutePositionMicrons - PrintJob.ZAxisIncrementMicrons;
            return (float)PrintJob.PrintJobData.FirstLayerPlatterPositionMicrons;
        }
        /// <summary>
        /// Cleared records are ignored here (getEvenCleared is false), so one gives the same result
        /// as no record: the restart Z is zeroed and nothing else is set.
        /// </summary>
        public void RecoverFailedPrintJob()
        {
            IPrintJobMaintenanceData failedPrintJob = GetFailedPrintJob(true).Item1;
            if (failedPrintJob == null)
            {
                Logger.Log(LogLevel.Warning, "failedPrintJob is null");
                _restartJobPlatterPositionMicrons = 0;
                return;
            }

            if (failedPrintJob.RecoverablePrintJob == null)
            {
                Logger.Log(LogLevel.Warning, "RecoverablePrintJob is null");
                _restartJobPlatterPositionMicrons = 0;
                return;
            }
        
            if (failedPrintJob.RecoverablePrintJob.IsStudioPrintJob)
            {
                Logger.Log(LogLevel.Info, $"Setting up studio print job inside RecoverFailedPrintJob");
                _restartJobPlatterPositionMicrons = failedPrintJob.RecoverablePrintJob.ZAxisPosition;
                _quavaVioWrapper.SetStudioRestartJobName(failedPrintJob.Name);
                // LastSlice -1 means no slice was printed; the wrapper gets 0 in that case, and
                // the restart slice below becomes 0.
                _quavaVioWrapper.SetLastSliceId(failedPrintJob.RecoverablePrintJob.LastSlice == - 1 ? 0 : failedPrintJob.RecoverablePrintJob.LastSlice);

                _studioRestartSliceId = failedPrintJob.RecoverablePrintJob.LastSlice + 1;
                // Restoring the saved totals into both the running counter and its baseline makes
                // the counts since resume start again at 0, while the saved totals keep growing
                // across resumes.
                _knockCountForCurrJob = _knockCountForCurrJobAtStart = failedPrintJob.RecoverablePrintJob.KnockCountForCurrJob;
                _thetaStallForCurrentJob = _thetaStallForCurrentJobAtStart = failedPrintJob.RecoverablePrintJob.ThetaStallForCurrentJob;
                _thetaEncoderErrorForCurrentJob = _thetaEncoderErrorForCurrentJobAtStart = failedPrintJob.RecoverablePrintJob.ThetaEncoderErrorForCurrentJob;
                _airSliceOffsetForCurrJob = failedPrintJob.RecoverablePrintJob.AirSliceOffset;
                ResumeStudioJob = _modelFactory.CreateResumeStudioJob(failedPrintJob.Name, failedPrintJob.RecoverablePrintJob.JobId, _studioRestartSliceId);
                // Resumes after the last printed travel and every travel still unprinted in that
                // slice; for example last 40 with 5 unprinted gives 46.
                _jobRestartTravelId = failedPrintJob.RecoverablePrintJob.LastTravelId + failedPrintJob.RecoverablePrintJob.UnprintedTravelsInLastSlice + 1;
                _resumableJobId = failedPrintJob.RecoverablePrintJob.JobId;
                // A resumed job needs at least one completed slice; with LastSlice -1 the job
                // restarts from the beginning, so IsResumedJob is false.
                if (failedPrintJob.RecoverablePrintJob.LastSlice > -1)
                    IsResumedJob = true;
                else
                    IsResumedJob = false;
                WaitingToRestartStudioPrintJob = true;
                Logger.Log(LogLevel.Info, $"Preparing to restart failed job {failedPrintJob.Name}: Slice {_studioRestartSliceId} Travel {_jobRestartTravelId} ZAxis {_restartJobPlatterPositionMicrons}");

                // If a cancel is already in progress, the running studio job is stopped with
                // CantPrintFromThisStateErrorId, using the current job's slice id.
                if (Status == PrintManagerStatus.Cancelling)
                {
                    Logger.Log(LogLevel.Info, "Stopping Studio print job");
                    _quavaVioWrapper.StopPrintJob(PrintJob.CurrentSliceId, StudioError.CantPrintFromThisStateErrorId);
                }
            }
            else
            {
                Logger.Log(LogLevel.Info, $"Setting up file print job inside RecoverFailedPrintJob");
                // File jobs are set up on a thread-pool task, so the restart fields are assigned
                // after this method returns. Here the travel id is LastTravelId with no +1 or
                // unprinted-travel offset, and the Cancelling check happens when the task runs.
                Task.Run(() =>
                {
                    _restartJobPlatterPositionMicrons = failedPrintJob.RecoverablePrintJob.ZAxisPosition;
                    _jobRestartTravelId = failedPrintJob.RecoverablePrintJob.LastTravelId;
                  
                    SetNextPrintJob(failedPrintJob.Name, (Status == PrintManagerStatus.Cancelling));
                });
            }
        }

        /// <summary>
        /// Clears the fields RecoverFailedPrintJob sets, except the fault counters and
        /// _resumableJobId, and also clears PlannedStopCompleted. The null-conditional call allows
        /// this to run before _quavaVioWrapper exists.
        /// </summary>
        private void ClearRestartData()
        {
            Logger.Log(LogLevel.Info, $"Clearing Restart Data.");
            _quavaVioWrapper?.SetStudioRestartJobName(string.Empty);
            _studioRestartSliceId = 0;
            _jobRestartTravelId = 0;
            WaitingToRestartStudioPrintJob = false;
            _restartJobPlatterPositionMicrons = 0.0f;
            ResumeStudioJob = null;
            IsResumedJob = false;
            PlannedStopCompleted = false;
        }

        /// <summary>
        /// Clears only the restart Z position and leaves the slice, travel and resume flags as they
        /// are.
        /// </summary>
        private void ResetZAxisOffset()
        {
            Logger.Log(LogLevel.Info, $"Reset Z Axis Offset");
            _restartJobPlatterPositionMicrons = 0.0f;
        }

        private void ClearAlert(uint alert)
        {
            _errorManager?.ClearWarningAlert(alert);
        }

        private void ResetTravelIdMismatchCount()
        {
            TravelIdMismatchCount = 0;
        }
        #endregion

        #region Obituaries

        public void AddPrintJobSummaryEmbeddedSequenceBranchFlow(string switchingSequence)
        {
            _printJobSummary?.AddEmbeddedSequenceBranchFlow(switchingSequence);
        }

        #endregion

        #region PrintJobSummary
        /// <summary>
        /// With no loaded job the summary is named "Unknown" with uint.MaxValue as its job id. It
        /// also resets the channels' consumption and clears errors tracked during the job, and
        /// stamps the start time in local time.
        /// </summary>
        private void InitializePrintJobSummary()
        {
            if(PrintJob!=null)
                _printJobSummary = new PrintJobSummary(PrintJob.JobName, PrintJob.JobId, _machineConfiguration.CartridgeList.Length);
            else
                _printJobSummary = new PrintJobSummary("Unknown", uint.MaxValue, _machineConfiguration.CartridgeList.Length);
            
            _materialManager.ResetChannelsConsumption();
            _printJobSummary.PrintStartTime = DateTime.Now;
            _errorManager.ClearErrorInProcessDuringJob();
        }

        #endregion

        #region PrintStartUtill

        /// <summary>
        /// The match is case-insensitive, so "part.JSON" gives TravelFile and "part.SDI" gives
        /// SliceFile; any other extension gives Unknown.
        /// </summary>
        private static PrintFileType DeterminePrintFileType(string printFilePath)
        {
            if (printFilePath.EndsWith(".json", true, CultureInfo.CurrentCulture))
                return PrintFileType.TravelFile;
            if (printFilePath.EndsWith(".sdi", true, CultureInfo.CurrentCulture))
                return PrintFileType.SliceFile;

            return PrintFileType.Unknown;
        }

        /// <summary>
        /// Maps each listed return code to its own error; every other value, including any success
        /// code, raises SliceToTravelDefaultError, so this should only be called after a failure.
        /// </summary>
        private void RaiseSliceToTravelError(SLICE_TO_TRAVEL_RC sliceToTravelRcState)
        {
            switch (sliceToTravelRcState)
            {
                case SLICE_TO_TRAVEL_RC.RC_INIT_NOT_PERFORMED:
                    Logger.Log(LogLevel.Info, $"Raise Error - RC_INIT_NOT_PERFORMED.");
                    RaiseErrorEvent(CycloneErrorsAlerts.SliceToTravelInitNotPerformedError.Code);
                    break;
                case SLICE_TO_TRAVEL_RC.RC_INIT_JOB_NOT_PERFORMED:
                    Logger.Log(LogLevel.Info, $"Raise Error - RC_INIT_JOB_NOT_PERFORMED.");
                    RaiseErrorEvent(CycloneErrorsAlerts.SliceToTravelInitJobNotPerformedError.Code);
                    break;
                case SLICE_TO_TRAVEL_RC.RC_MEM_ALLOC_ERROR:
                    Logger.Log(LogLevel.Info, $"Raise Error - RC_MEM_ALLOC_ERROR.");
                    RaiseErrorEvent(CycloneErrorsAlerts.SliceToTravelMemoryAllocationError.Code);
                    break;
                case SLICE_TO_TRAVEL_RC.RC_BOUNDING_R_INVALID:
                    Logger.Log(LogLevel.Info, $"Raise Error - RC_BOUNDING_R_INVALID.");
                    RaiseErrorEvent(CycloneErrorsAlerts.SliceToTravelBoundingRadiusInvalidError.Code);
                    break;
                case SLICE_TO_TRAVEL_RC.RC_TRAVEL_POSITIONS_INVALID:
                    Logger.Log(LogLevel.Info, $"Raise Error - RC_TRAVEL_POSITIONS_INVALID.");
                    RaiseErrorEvent(CycloneErrorsAlerts.SliceToTravelTravelPositionsInvalidError.Code);
                    break;
                case SLICE_TO_TRAVEL_RC.RC_OPTIMAL_TRAVEL_NOZZLE_FAIL:
                    Logger.Log(LogLevel.Info, $"Raise Error - RC_OPTIMAL_TRAVEL_NOZZLE_FAIL.");
                    RaiseErrorEvent(CycloneErrorsAlerts.SliceToTravelOptimalTravelNozzleFailError.Code);
                    break;
                case SLICE_TO_TRAVEL_RC.RC_DATA_OUT_OF_BOUNDS:
                    Logger.Log(LogLevel.Info, $"Raise Error - RC_DATA_OUT_OF_BOUNDS.");
                    RaiseErrorEvent(CycloneErrorsAlerts.SliceToTravelDataOutOfBoundsError.Code);
                    break;
                case SLICE_TO_TRAVEL_RC.RC_INVALID_DATA:
                    Logger.Log(LogLevel.Info, $"Raise Error - RC_INVALID_DATA.");
                    RaiseErrorEvent(CycloneErrorsAlerts.SliceToTravelInvalidDataError.Code);
                    break;
                case SLICE_TO_TRAVEL_RC.RC_DATA_IN_DEAD_ZONE:
                    Logger.Log(LogLevel.Info, $"Raise Error - RC_DATA_IN_DEAD_ZONE.");
                    RaiseErrorEvent(CycloneErrorsAlerts.SliceToTravelDataInDeadZoneError.Code);
                    break;
                case SLICE_TO_TRAVEL_RC.RC_INVALID_PARAMETERS:
                    Logger.Log(LogLevel.Info, $"Raise Error - RC_INVALID_PARAMETERS.");
                    RaiseErrorEvent(CycloneErrorsAlerts.SliceToTravelInvalidParametersError.Code);
                    break;
                default:
                    Logger.Log(LogLevel.Info, $"Raise Error - Default.");
                    RaiseErrorEvent(CycloneErrorsAlerts.SliceToTravelDefaultError.Code);
                    break;
            }
        }

        /// <summary>
        /// Set IsCancelEnable flag. If cancel was selected before cancel was enabled (CancelWasSelected),
        /// the cancel is performed once IsCancelEnable is set to true.
        /// </summary>
        /// <param name="enable"></param>
        public void EnableStop(bool enable)
        {
            IsCancelEnable = enable;

            //double check if cancel was selected
            Logger.Log(LogLevel.Info, $"Set Enable Stop = {enable}. Stop was selected = {CancelWasSelected}");
            
            if (IsCancelEnable)
            {
                Logger.Log(LogLevel.Info, "CancelEnableReadyEvent set/reset");
                // Setting and at once resetting leaves _cancelEnableReady unsignaled afterwards,
                // so only waits already in progress can see the signal.
                _cancelEnableReady.Set();
                _cancelEnableReady.Reset();
            }
            
            // The deferred cancel runs before CancelWasSelected is cleared, so the flag is still
            // true while Cancel(false) executes.
            if (IsCancelEnable && CancelWasSelected)
            {
                Cancel(false);
                CancelWasSelected = false;
            }
        }

        #endregion

        #region Mainboard FW

        /// <summary>
        /// The reset runs on a thread-pool task and this method returns at once. Application status
        /// 2u is written only if Printer.Reset returns without throwing, and a fault in the task is
        /// only logged through the continuation.
        /// </summary>
        public void ResetMainboard()
        {
            Logger.Log(LogLevel.Info, "Reset Mainboard");
            Task.Run(()
                => 
                {
                    Printer.Reset();
                    UpgradeRegistryHelper.SetApplicationStatus(2u);
                }
            ).ContinueWith(t => LogException(t.Exception, "Reset Mainboard"), TaskContinuationOptions.OnlyOnFaulted);
        }

        /// <summary>
        /// Ignores a null exception, then logs the caller name followed by the full exception.
        /// </summary>
        private static void LogException(AggregateException ex, string caller)
        {
            if (ex == null)
                return;

            Logger.Log(LogLevel.Error, "Exception thrown from " + caller);
            Logger.Log(ex);
        }

        #endregion
        /// <summary>
        /// Collects machine configuration, parameters and printhead calibration, and initializes
        /// the slice-to-travel wrapper with them. The calibration arrays are sized by
        /// _maxChannelNum, while numCarts comes from the length of the material-to-head map.
        /// </summary>
        private void InitS2T()
        {
            Logger.Log(LogLevel.Info, $"*****Enter to InitS2T*****");
            int numberOfNozzles = _machineConfiguration.NumberOfNozzles;
            // Active channels and cartridges are refreshed before the map is read, so
            // cartToChannel reflects the current material setup.
            _materialManager.CalculateActiveChannels();
            _materialManager.RefreshActiveCartridges();

            int[] cartToChannel = _materialManager.GetMaterialToHeadMap();
    
            int numCarts = cartToChannel.Length;

            float channelSize = _parameterManager.GetFloatValue(ParameterIDs.ChannelSize);
            float fillingAngle = _parameterManager.GetFloatValue(ParameterIDs.FillAngle);
            float ejectionAngle = _parameterManager.GetFloatValue(ParameterIDs.EjectionAngle_A);
            float secondaryEjectionAngle = _parameterManager.GetFloatValue(ParameterIDs.SecondaryEjectionAngle);
            float[] headCalX = GetPrintheadCalX(_maxChannelNum);

            float[] headCalY = GetPrintheadCalY(_maxChannelNum);
            float[] headCalDropsPerNozzle = GetPrintheadCalN(_maxChannelNum);
            //for air assist
            float cantileverMass = _parameterManager.GetFloatValue(ParameterIDs.CantileverMass);
            float massFlowOffsetAtOriginAng = _parameterManager.GetFloatValue(ParameterIDs.MassFlowOffsetAtOriginAngle);
            float slicePingPongAngle = _parameterManager.GetFloatValue(ParameterIDs.SlicePingPongAngle);

            // Edge offsets and scan speeds are stored in microns but handed to the wrapper in
            // millimeters.
            float edgeCompensation = PrinterCalculations.MicronsToMillimeters(_parameterManager.GetFloatValue(ParameterIDs.EdgeOffset));
            float edgeCompensationReverse = PrinterCalculations.MicronsToMillimeters(_parameterManager.GetFloatValue(ParameterIDs.EdgeOffsetToolIn));
            var scanningSpeedSlow = PrinterCalculations.MicronsToMillimeters(_parameterManager.GetFloatValue(ParameterIDs.SynchronizedScanSpeedSlow));
            var scanningSpeedFast = PrinterCalculations.MicronsToMillimeters(_parameterManager.GetFloatValue(ParameterIDs.SynchronizedScanSpeedFast));

            float camAngleOffset = 0;
            
            Logger.Log(LogLevel.Info, $"*****finish load parameters***** ");
            try
            {
                if (!_slice2TravelsWrapper.Initialize(_parameterManager.GetFloatValue(ParameterIDs.OperationalPlatterHeight),
                    _maxChannelNum, numberOfNozzles, numCarts, cartToChannel, channelSize,
                    fillingAngle, ejectionAngle, secondaryEjectionAngle, headCalX,
                    headCalY, headCalDropsPerNozzle, cantileverMass, massFlowOffsetAtOriginAng, slicePingPongAngle,
                    edgeCompensation, edgeCompensationReverse, scanningSpeedSlow, scanningSpeedFast, ref camAngleOffset))
                {
                    // On an initialization failure the wrapper's error code is turned into an
                    // error event, and the method returns without setting PrintHeadAngle.
                    Logger.Log(LogLevel.Error, "Failed to initialize Slice2Travels wrapper");
                    RaiseSliceToTravelError(_slice2TravelsWrapper.Slice2TravelsWrapperInitializeError());
                    return;
                }
                else
                {
                    Logger.Log(LogLevel.Info, $"*****_slice2TravelsWrapper Initialized***** ");
                }
            }
            catch (Exception e)
            {
                // An exception is only logged, so execution continues and PrintHeadAngle is set
                // from camAngleOffset, which stays 0 unless Initialize assigned it through the ref
                // parameter.
                Logger.Log(e);
            }

            // The cam angle offset returned by Initialize becomes the wrapper's print head angle.
            _quavaVioWrapper.PrintHeadAngle = camAngleOffset;
        }

        public void SetEnvironmentControlState(EnvironmentControlState environmentMode)
        {
            Logger.Log(LogLevel.Info, $"Setting fans EnvironmentControlState to {environmentMode}");
            Printer.SetEnvironmentControlState(environmentMode);
        }

        private void SwitchVirtualChannelsConfiguration(WorkingMode printMode)
        {
            // Builds the virtual-channel setup from the print mode, the expected material ids and
            // the channels cast with as, so a channel that is not a ChannelInfo is passed as null.
            var virtualChannels = PrintModeHelper.CalculateVirtualChannelInfoSetup(printMode, _materialManager.GetExpectedMaterialIds().ToArray(), _materialManager.Channels.Select(ch => ch as ChannelInfo).ToArray(), _parameterManager);
            _materialManager.VirtualChannelConfiguration.SetConfiguration(virtualChannels, false);
        }

        /// <summary>
        /// Assigning the value it already holds (exact float equality) does nothing; any real
        /// change is logged and raised as a property change.
        /// </summary>
        public float PlatterPositionTrayHeightAdjustment
        {
            get => _platterPositionTrayHeightAdjustment;
            set
            {
                if (value == _platterPositionTrayHeightAdjustment)
                {
                    return;
                }

                _platterPositionTrayHeightAdjustment = value;
                Logger.Log(LogLevel.Info, $"PlatterPositionTrayHeightAdjustment changed to {_platterPositionTrayHeightAdjustment}.");
                NotifyPropertyChanged("", nameof(PlatterPositionTrayHeightAdjustment));
            }
        }


        public bool IsOriginalPreprintPlatterPositionChanged { get; private set; } 


        /// <summary>
        /// A resume job created from a record with LastSlice -1 starts at slice 0, so this reports
        /// false for it.
        /// </summary>
        public bool DoesResumeStudioJobExist => ResumeStudioJob != null && ResumeStudioJob.ResumeJobAtSlice > 0;

        public bool IsResearchPackageLicensed => Printer.IsResearchPackageLicensed;

        /// <summary>
        /// Unlike the tray-height adjustment property, a change here is logged but no property
        /// change is raised.
        /// </summary>
        public bool PlannedStopCompleted
        {
            get { return _plannedStopCompleted; }
            set
            {
                if (value == _plannedStopCompleted) return;
                _plannedStopCompleted = value;
                Logger.Log(LogLevel.Info, $"PlannedStopCompleted changed to {_plannedStopCompleted}.");

            }
        }

        public bool SuccessfullyFinishedTrayHeightAdjustment
        {
            get => _successfullyFinishedTrayHeightAdjustment;
            set
            {
                if (value == _successfullyFinishedTrayHeightAdjustment)
                {
                    return;
                }

                _successfullyFinishedTrayHeightAdjustment = value;
                Logger.Log(LogLevel.Info, $"SuccessfullyFinishedTrayHeightAdjustment changed to {_successfullyFinishedTrayHeightAdjustment}.");
            }
        }


        /// <summary>
        /// Reports false when no job is loaded.
        /// </summary>
        private bool AnyTravelsInQueue => PrintJob?.AnyTravelsInQueue ?? false;

        public bool PlatterMovementCancelled
        {
            get => _platterMovementCancelled;
            set
            {
                if (value == _platterMovementCancelled)
                {
                    return;
                }

                _platterMovementCancelled = value;
                Logger.Log(LogLevel.Info, $"PlatterMovementCancelled changed to {_platterMovementCancelled}.");
                NotifyPropertyChanged("", nameof(PlatterMovementCancelled));
            }
        }

        /// <summary>
        /// Looks up the axis named exactly "roller" and compares its current Rotations with the
        /// count saved in _rollerRotationsCounterBeforeTrayMoving. A missing axis logs an error and
        /// reads as false, and every read is logged.
        /// </summary>
        public bool RollerRotationsCounterChanged
        {
            get
            {
                IAxisStatus machineb = Printer.AxisStatuses.FirstOrDefault(i => i.Name == "roller");
                if (machineb != null)
                {
                    Logger.Log(LogLevel.Info, $"RollerRotationsCounter: before tray moving: {_rollerRotationsCounterBeforeTrayMoving}, now: {machineb.Rotations}");
                    return machineb.Rotations != _rollerRotationsCounterBeforeTrayMoving;
                }

                Logger.Log(LogLevel.Error, "Roller Axis Status not found.");
                return false;
            }
        }

        /// <summary>
        /// A change is logged only; no property change is raised.
        /// </summary>
        public bool IsMeasurementOKTrayHeightAdjustment
        {
            get => _isMeasurementOKTrayHeightAdjustment;
            set
            {
                if (value == _isMeasurementOKTrayHeightAdjustment)
                {
                    return;
                }

                _isMeasurementOKTrayHeightAdjustment = value;
                Logger.Log(LogLevel.Info, $"IsMeasurementOKTrayHeightAdjustment changed to {_isMeasurementOKTrayHeightAdjustment}.");
            }
        }
    }
}
