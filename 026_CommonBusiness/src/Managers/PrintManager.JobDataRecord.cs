/*
 * Brings a parsed job on board for printing, keeps its recoverable record in the maintenance
 * database, and programs the board FPGAs. PrintJobOnBoard waits for permission and holds the state
 * machine's critical section. It then builds the job model, travel data and job info, and either
 * updates the resumed job's record or creates a new one; each return clears the section again. The
 * record named by _dbRecordId and _dbJobName is rewritten through UpdatePrintJobDataRecord and
 * closed by ClosePrintJobDataRecord. The tray-height and Z-start calibration methods turn
 * PlatterPositionTrayHeightAdjustment into start-Z parameters and, for a failed job with no
 * printed slice, into its stored Z position. FPGA images go either straight to the print
 * controller or, for the secondary board, page by page through the printer with progress events.
 */
using System;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Models;
using Common.Business.Interfaces.Models.PrintJobs;
using Common.Business.Interfaces.Operations;
using Common.Business.Models;
using Common.Business.Models.PrintJobs;
using Common.Hardware;
using Common.Hardware.Devices;
using Common.Hardware.HeadDriver;
using Common.Hardware.Helpers;
using Common.Hardware.Interfaces.Printer;
using Common.Hardware.Messages;
using Common.Hardware.Models;
using Common.Hardware.Models.Printer;
using Jaldetia.Common.Utilities.Logging;
using Common.Services;
using Jaldetia.Common.Utilities.Interfaces;
using GenuineMaterial;
using Common.Hardware.Interfaces.Printer.PrintController;
using Jaldetia.Common.Utilities.Events;
using Common.Hardware.Interfaces.Sensors;
using Common.DataAccess;
using System.Linq;
using System.Text.Json;
using Common.Hardware.Interfaces;
using Common.Services.Interfaces;
using Jaldetia.Services;
using System.Threading;
using Common.Business.Managers.Models;
using Common.Business.Models.Messages.Component;
using Newtonsoft.Json;
using Jaldetia.Devices;
using System.Threading.Tasks;
using System.Timers;
using Jaldetia.Common.Utilities;
using Timer = System.Timers.Timer;

namespace Common.Business.Managers
{
    /// <summary>
    /// A manager to parse and print a job file.
    /// </summary>
    internal partial class PrintManager : ManagerBase, IPrintManager, IAlertSubscriber, IPrintManagerPrimitiveApi,
        IPrinterClient, IPrinterStatusClient, IPrintControllerClient, IPrinterComponentClient
    {
        /// <summary>
        /// Runs in a fixed order: wait and enter the critical section, check ReadyToPrint, build
        /// job data, raise Play, create the model and helpers, check the slice-to-travel start-up,
        /// subscribe to the model, then write the database record and reset the per-job counters.
        /// callFrom is only logged.
        /// </summary>
        private void PrintJobOnBoard(string callFrom)
        {
            Logger.Log(LogLevel.Info, "Print job on board - " + callFrom);

            // The wait sits inside the lock, so a second caller blocks on the lock until the first
            // has been let through and has entered the critical section; callers are admitted one
            // at a time.
            lock (PrintJobOnBoardLock)
            {
                Logger.Log(LogLevel.Info, "Wait until PrintJobOnBoard is allowed...");
                _startPrintJobAllowedWakeup.WaitOne();
                Logger.Log(LogLevel.Info, "PrintJobOnBoard is allowed. Continue...");
                // From here on, each return first calls SetCriticalSection(false), so the section
                // opened here is closed again on every return path below.
                StateMachine.SetCriticalSection(true);
            }

            // The state is checked only after the wait, since it can change while the caller is
            // blocked.
            if (StateMachine.State != ApplicationState.ReadyToPrint)
            {
                // The state machine is in the wrong state.  This shouldn't happen since the content app is supposed to make sure the state
                // machine is ready before presenting the user with an opportunity to print a job.
                Logger.Log(LogLevel.Info, $"ApplicationState = {StateMachine.State} is not ReadyToPrint. Cannot start job printing. Ignore Play command...");
                StateMachine.SetCriticalSection(false);
                return;
            }

            // first parse the header so we can figure out the layering direction and dimensions of the job...
            // If we can't create the print job data, we can't print the job.
            var jobData = PrintJobHelper.CreatePrintJobData(_parameterManager, _materialManager, _printJobMetadata, _machineConfiguration);
            if (jobData == null)
            {
                // We can't print.
                Logger.Log(LogLevel.Error, "Cannot create PrintJobData. Cannot start job printing. Ignore Play command...");
                // The rejection carries the fatal error id, so the client sees why Play was
                // ignored.
                _quavaVioWrapper.RejectNewPrintJob(StudioError.FatalErrorErrorId);
                StateMachine.SetCriticalSection(false);
                return;
            }

            // Play is raised only once the job data exists, so a job rejected above never reports
            // Play.
            _quavaVioWrapper.RaisePlayEvent(true);

            // The batch id handed to the model is always the literal "Unknown" here.
            var batchId = "Unknown";
            // Flex print mode and the tough-material state are read here and passed to the model
            // and helpers as values.
            _flexPrintMode = _materialManager.IsFlexPrintModeEnabled();
            _isToughLoaded = _materialManager.IsToughLoaded();
            PrintJob = _modelFactory.CreateStudioPrintJobModel(
                _parameterManager, _slice2TravelsWrapper, _printJobMetadata, Printer, _printController
                , jobData, _repository, _travelBufferSize, _printJobId, _printJobName, batchId, _flexPrintMode, _isToughLoaded, _quavaVioWrapper, this);
            _jobDataInfo = new PrintJobDataInfo(jobData, _printJobMetadata, _parameterManager, Printer, _materialManager, _machineConfiguration, _printJobId);
            _travelData = PrintTravelHelper.CreatePrintTravelData(jobData, _parameterManager, _machineConfiguration);

            // The metadata's R bounds become the last print bounds before the slice-to-travel
            // check below, so they are also updated for a job that check rejects.
            LastPrintBoundingRMin = _printJobMetadata.BoundingRMin;
            LastPrintBoundingRMax = _printJobMetadata.BoundingRMax;
            Logger.Log(LogLevel.Info, $"StudioPrintJobModel - LastPrintBoundingRMin {LastPrintBoundingRMin}, LastPrintBoundingRMax {LastPrintBoundingRMax}");

            // Slice-to-travel setup and model initialization come before the check below that
            // reads the slice-to-travel start-up result.
            InitS2T();
            ((IInitializable)PrintJob).Initialize();

            // The per-job counters and their at-start copies are zeroed before SetResumedJob, so
            // whatever SetResumedJob sets is not overwritten afterwards.
            _resumableJobId = 0;
            _knockCountForCurrJobAtStart = _knockCountForCurrJob = 0;
            _thetaStallForCurrentJobAtStart = _thetaStallForCurrentJob = 0;
            _thetaEncoderErrorForCurrentJobAtStart = _thetaEncoderErrorForCurrentJob = 0;
            _airSliceOffsetForCurrJob = 0f;

            SetResumedJob();
            _cancelledBySliceToTravelError = false;
            Logger.Log(LogLevel.Info, "Check S2T init stage");
            // The cast yields null when PrintJob is not a SlicePrintJobModel; comparing the
            // nullable result with false means only an explicit false stops the job, and null lets
            // it continue.
            var initS2TOk = (PrintJob as SlicePrintJobModel)?.SliceToTravelInitializeJobSuccessfull();
            if (initS2TOk == false)
            {
                Logger.Log(LogLevel.Info, "Send stop print to GCP due to Error");
                // The stop carries the current slice id and the host error id. The flag records
                // that this cancel came from the slice-to-travel failure, and the critical section
                // is released before Cancel(true) runs.
                _quavaVioWrapper.StopPrintJob(PrintJob.CurrentSliceId, StudioError.HostTcpErrorErrorId);
                _cancelledBySliceToTravelError = true;
                StateMachine.SetCriticalSection(false);
                Cancel(true);
                return;
            }

            // Handlers are attached only after the start-up check passes, so a job cancelled above
            // is never subscribed to this manager.
            PrintJob.PropertyChanged += OnPrintJobModelPropertyChanged;
            PrintJob.SliceComplete += OnPrintJobModelSliceComplete;

            // The new model is announced to listeners before pre-print is requested from the
            // system director and before PrintJobReceived is raised.
            NotifyPropertyChanged("PrintJob", "PrintJobOnBoard");
            _systemDirector.EnqueueTrigger(TelnedexSolvatoTriggerId.PrintManagerRequestPrePrint);

            PrintJobReceived.RaiseEvent(this);

            // A resumed job rewrites its existing record with the current counters; a new job gets
            // a record only if none exists for this name and job id.
            if (IsResumedJob)
                UpdateRecoveryPrintJobRecord();            
            else            
                CreatePrintJobDataRecordIfNotExist(_printJobName, PrintJob.JobId);     
            // The travel-id mismatch and IJM timeout-start counters are per job, so they restart
            // at zero.
            ResetTravelIdMismatchCount();
            _startsOfIjmDueToTimeoutCount = 0;

            //initialize statistics for current job
            InitializePrintJobSummary();
            // Every channel's filling-timeout counter is reset to zero for the new job.
            for (int temperatureKey = 0; temperatureKey < _timeoutCountForCurrentJob.Length; temperatureKey++)
            {
                _timeoutCountForCurrentJob[temperatureKey] = 0;
            }

            // The section is released only after the database record, summary and counters are
            // ready.
            StateMachine.SetCriticalSection(false);
        }

        /// <summary>
        /// Checks if all conditions for the start of job are valid.
        /// </summary>
        /// <returns>Returns true if it is True ,otherwise false.</returns>
        private bool CanStartStudioPrintJob() => !Printer.AsyncCommandInProgress && Status == PrintManagerStatus.Idle;

        /// <summary>
        ///     Inserts a print job entry in the database.
        /// </summary>
        /// <param name="name">The name of the print job.</param>
        /// <returns>The inserted id.</returns>
        private long OpenPrintJobDataRecord(string name, uint jobId)
        {
            // On success the name is kept in _dbJobName for later updates and closing. On a null
            // result -1 is returned and the name is left unchanged; UpdatePrintJobDataRecord and
            // ClosePrintJobDataRecord act only on ids above 0.
            var result = _maintenanceDataManager.AddPrintJobRecord(name, null);

            if (result != null)
            {
                _dbJobName = name;
                return result.Id;
            }
            return -1;
        }

        /// <summary>
        /// Only for a resumed studio job: takes the position fields from the stored record and the
        /// current per-job counters, then writes them with doClearIfWaitingToRestart false, so a
        /// pending restart survives the update.
        /// </summary>
        private void UpdateRecoveryPrintJobRecord()
        {
            if (PrintJob != null && PrintJob is StudioPrintJobModel
                && IsResumedJob)
            {
                var job = GetPrintJobRecord(_printJobId, true);
                if (job != null && job.RecoverablePrintJob != null) // Job is not a complex Flex Print Job
                {
                    var zAxis = job.RecoverablePrintJob.ZAxisPosition;
                    var lastSliceId = job.RecoverablePrintJob.LastSlice;
                    var lastTravelId = job.RecoverablePrintJob.LastTravelId;
                    var unprintedTravelsInLastSlice = job.RecoverablePrintJob.UnprintedTravelsInLastSlice;
                    var jobId = job.RecoverablePrintJob.JobId;

                    Logger.Log(LogLevel.Info, $"UpdateRecoveryPrintJobRecord -  zAxis lastSliceId  lastTravelId: {zAxis} {lastSliceId} {lastTravelId}");

                    // Always true, since this path only runs for a StudioPrintJobModel.
                    bool isStudioPrintJob = true;

                    var recoveryData = new RecoverablePrintJob(isStudioPrintJob, zAxis, lastSliceId, lastTravelId, unprintedTravelsInLastSlice,
                        jobId, _knockCountForCurrJob, _thetaStallForCurrentJob, _thetaEncoderErrorForCurrentJob, _airSliceOffsetForCurrJob);
                    UpdatePrintJobDataRecord(recoveryData, false);
                }
            }
        }

        /// <summary>
        ///     Sets the print job record in the printjob data database entities.
        ///     Assumes the printjobDbRecordId is valid.
        /// </summary>
        public void UpdatePrintJobDataAfterTrayHeightAdjustment()
        {
            // Works on the failed studio job's stored record, not on the running job; Item2 is
            // used as the record id when writing back.
            var job = GetFailedPrintJob();
            if (job.Item1 == null || !job.Item1.RecoverablePrintJob.IsStudioPrintJob) return;
            // The adjustment is capped at MaxFinalThresholdPlatterPositionTrayHeightAdjustment,
            // and the capped value is stored back into the property, so later readers see it too.
            if (PlatterPositionTrayHeightAdjustment > MaxFinalThresholdPlatterPositionTrayHeightAdjustment)
                PlatterPositionTrayHeightAdjustment = MaxFinalThresholdPlatterPositionTrayHeightAdjustment;

            var originalStartZPlatterPosition = _parameterManager.GetIntegerValue(ParameterIDs.TrayHeightToStartZOffset_umYAxis);
            // Example: an adjustment of 12000 and a TrayHeightToStartZOffset of 2000 give 10000;
            // an offset larger than the adjustment gives a negative value, and the record is left
            // unchanged.
            var newStartZPlatterPosition = PlatterPositionTrayHeightAdjustment - originalStartZPlatterPosition;
            if (newStartZPlatterPosition < 0)
            {
                Logger.Log(LogLevel.Error, $"New job NextSliceZAxis is negative: {newStartZPlatterPosition}. PlatterPositionTrayHeightAdjustment = {PlatterPositionTrayHeightAdjustment}. Don't change the job record in DB.");
                return;
            }
            var lastAirSliceOffset = job.Item1.RecoverablePrintJob.ZAxisPosition;
            job.Item1.RecoverablePrintJob.ZAxisPosition = newStartZPlatterPosition;
            // Z drops and AirSliceOffset grows by the same amount, so Z plus AirSliceOffset stays
            // constant. Example: a stored Z of 10500 and a new Z of 10000 add 500 to
            // AirSliceOffset.
            job.Item1.RecoverablePrintJob.AirSliceOffset += lastAirSliceOffset - job.Item1.RecoverablePrintJob.ZAxisPosition;

            // A copy of the record's recovery data is written under the record id taken from
            // Item2.
            _maintenanceDataManager.UpdatePrintJobRecord(job.Item2, job.Item1.Name, new RecoverablePrintJob(job.Item1.RecoverablePrintJob));
            Logger.Log(LogLevel.Info, $"Update job record in DB for the Resumed Job: NextSliceZAxis = {job.Item1.RecoverablePrintJob.ZAxisPosition}, AirSliceOffset = {job.Item1.RecoverablePrintJob.AirSliceOffset}.");
        }

        /// <summary>
        /// Reverses what UpdateStartZPlatterPositionAfterTrayHeightAdjustment wrote. The job offset
        /// parameter goes back to 0 even when no failed job exists, and a failed studio job with no
        /// printed slice gets PreprintPlatterPosition back as its Z with no air-slice offset.
        /// </summary>
        public void ReturnOriginalStartZPlatterPosition()
        {
            var defaultOriginalStartZPlatterPosition = 0;
            _parameterManager.SetValue(ParameterIDs.PreprintPlatterPositionJobOffset_umYAxis, defaultOriginalStartZPlatterPosition);
            IsOriginalPreprintPlatterPositionChanged = false;
            Logger.Log(LogLevel.Info, $"Reset PreprintPlatterPositionJobOffset to {defaultOriginalStartZPlatterPosition} in DB.");

            var job = GetFailedPrintJob();
            if (job.Item1 == null || !job.Item1.RecoverablePrintJob.IsStudioPrintJob) return;

            // LastSlice -1 means no slice is done (UpdatePrintJobDataRecord turns it into restart
            // slice 0). Jobs with printed slices keep their stored Z, so they resume from where
            // they stopped.
            if (job.Item1.RecoverablePrintJob.LastSlice == -1)
            {
                var originalStartZPlatterPosition = _parameterManager.GetIntegerValue(ParameterIDs.PreprintPlatterPosition_umYAxis);
                job.Item1.RecoverablePrintJob.ZAxisPosition = originalStartZPlatterPosition;
                job.Item1.RecoverablePrintJob.AirSliceOffset = 0;

                _maintenanceDataManager.UpdatePrintJobRecord(job.Item2, job.Item1.Name, new RecoverablePrintJob(job.Item1.RecoverablePrintJob));
                Logger.Log(LogLevel.Info, $"Update job record in DB for the New Job with the original Start Z position: NextSliceZAxis = {job.Item1.RecoverablePrintJob.ZAxisPosition}, AirSliceOffset = {job.Item1.RecoverablePrintJob.AirSliceOffset}.");
            }
        }

        /// <summary>
        ///     Sets the print job record in the printjob data database entities. Adjust new Start Z Platter Position after the tray height calibration.
        ///     Assumes the printjobDbRecordId is valid.
        /// </summary>
        public void UpdateStartZPlatterPositionAfterTrayHeightAdjustment()
        {
            // Same cap as in UpdatePrintJobDataAfterTrayHeightAdjustment, also stored back into
            // the property.
            if (PlatterPositionTrayHeightAdjustment > MaxFinalThresholdPlatterPositionTrayHeightAdjustment)
                PlatterPositionTrayHeightAdjustment = MaxFinalThresholdPlatterPositionTrayHeightAdjustment;

            var originalStartZPlatterPosition = _parameterManager.GetIntegerValue(ParameterIDs.TrayHeightToStartZOffset_umYAxis);
            // Example: an adjustment of 12000 and a TrayHeightToStartZOffset of 2000 give a new
            // start of 10000.
            var newStartZPlatterPosition = (int) PlatterPositionTrayHeightAdjustment - originalStartZPlatterPosition;
            if (newStartZPlatterPosition < 0)
            {
                Logger.Log(LogLevel.Error, $"New Start Z Position is negative: {newStartZPlatterPosition}. PlatterPositionTrayHeightAdjustment = {PlatterPositionTrayHeightAdjustment}. Don't change Start Z Position in DB.");
                return;
            }
            var oldStartZPlatterPosition = _parameterManager.GetIntegerValue(ParameterIDs.PreprintPlatterPosition_umYAxis);
            // The stored offset is how far the new start lies below the current
            // PreprintPlatterPosition. Example: PreprintPlatterPosition 10500 and a new start of
            // 10000 give 500; a new start above 10500 gives a negative value, and nothing is
            // written.
            var anewStartZPlatterPosition = oldStartZPlatterPosition - newStartZPlatterPosition;
            if (anewStartZPlatterPosition < 0)
            {
                Logger.Log(LogLevel.Error, $"New Start Z Position {newStartZPlatterPosition} cannot be greater than the Original Start Z position: {oldStartZPlatterPosition}. Don't change Start Z Position in DB.");
                return;
            }

            _parameterManager.SetValue(ParameterIDs.PreprintPlatterPositionJobOffset_umYAxis, anewStartZPlatterPosition);
            // The flag is true while a non-zero offset is in force;
            // ReturnOriginalStartZPlatterPosition and the Z-start calibration set it back to
            // false.
            IsOriginalPreprintPlatterPositionChanged = anewStartZPlatterPosition != 0;
            Logger.Log(LogLevel.Info, $"Set PreprintPlatterPositionJobOffset to {anewStartZPlatterPosition} in DB.");

            // The offset parameter is written before this lookup, so it changes even when no
            // failed job exists.
            var job = GetFailedPrintJob();
            if (job.Item1 == null || !job.Item1.RecoverablePrintJob.IsStudioPrintJob) return;

            if (job.Item1.RecoverablePrintJob.LastSlice == -1)
            {
                job.Item1.RecoverablePrintJob.ZAxisPosition = newStartZPlatterPosition;
                job.Item1.RecoverablePrintJob.AirSliceOffset = 0;

                _maintenanceDataManager.UpdatePrintJobRecord(job.Item2, job.Item1.Name, new RecoverablePrintJob(job.Item1.RecoverablePrintJob));
                Logger.Log(LogLevel.Info, $"Update job record in DB for the New Job: NextSliceZAxis = {job.Item1.RecoverablePrintJob.ZAxisPosition}, AirSliceOffset = {job.Item1.RecoverablePrintJob.AirSliceOffset}.");
            }
        }

        /// <summary>
        /// Unlike the tray-height path, this rewrites PreprintPlatterPosition itself from
        /// ZStartAfterCalibration and then clears the job offset. Example: an adjustment of 12000
        /// and a ZStartAfterCalibration of 1500 store 10500.
        /// </summary>
        public void UpdateStartZPlatterPositionAfterZStartCalibration()
        {
            var zStartAfterCalibration = _parameterManager.GetIntegerValue(ParameterIDs.ZStartAfterCalibration_umYAxis);
            var newStartZPlatterPosition = (int)PlatterPositionTrayHeightAdjustment - zStartAfterCalibration;
            if (newStartZPlatterPosition < 0)
            {
                Logger.Log(LogLevel.Error, $"New Start Z Position (PreprintPlatterPosition) is negative: {newStartZPlatterPosition}. PlatterPositionTrayHeightAdjustment = {PlatterPositionTrayHeightAdjustment}. Don't change Start Z Position (PreprintPlatterPosition) in DB.");
                return;
            }          
                     
            _parameterManager.SetValue(ParameterIDs.PreprintPlatterPosition_umYAxis, newStartZPlatterPosition);
            Logger.Log(LogLevel.Info, $"Set PreprintPlatterPosition to {newStartZPlatterPosition} in DB.");

            var defaultOriginalStartZPlatterPosition = 0;
            _parameterManager.SetValue(ParameterIDs.PreprintPlatterPositionJobOffset_umYAxis, defaultOriginalStartZPlatterPosition);
            IsOriginalPreprintPlatterPositionChanged = false;
            Logger.Log(LogLevel.Info, $"Set PreprintPlatterPositionJobOffset to {defaultOriginalStartZPlatterPosition} in DB.");

            var job = GetFailedPrintJob();
            if (job.Item1 == null || !job.Item1.RecoverablePrintJob.IsStudioPrintJob) return;

            // Only a failed studio job with no printed slice moves to the new start; one with
            // printed slices keeps its stored Z.
            if (job.Item1.RecoverablePrintJob.LastSlice == -1)
            {
                job.Item1.RecoverablePrintJob.ZAxisPosition = newStartZPlatterPosition;
                job.Item1.RecoverablePrintJob.AirSliceOffset = 0;

                _maintenanceDataManager.UpdatePrintJobRecord(job.Item2, job.Item1.Name, new RecoverablePrintJob(job.Item1.RecoverablePrintJob));
                Logger.Log(LogLevel.Info, $"Update job record in DB for the New Job: NextSliceZAxis = {job.Item1.RecoverablePrintJob.ZAxisPosition}, AirSliceOffset = {job.Item1.RecoverablePrintJob.AirSliceOffset}.");
            }
        }

        /// <summary>
        /// Example: with ZAxisIncrementMicrons 50, movePlatterDownNeeded true and 3 skipped slices,
        /// the platter position drops by 50 + 150 = 200 microns. The new position is sent through
        /// SetPlatterPosition before the record is rewritten.
        /// </summary>
        public void UpdatePrintJobDataRecordForEmptySlice(bool movePlatterDownNeeded, uint numOfSkippedSlices)
        {
            if (movePlatterDownNeeded)
                PlatterPositionMicrons -= PrintJob.ZAxisIncrementMicrons;
           
            if (numOfSkippedSlices != 0)
                PlatterPositionMicrons -= PrintJob.ZAxisIncrementMicrons * numOfSkippedSlices;   
            
            _quavaVioWrapper.SetPlatterPosition(PlatterPositionMicrons, false);
            // Called with no recovery data, so the record is rebuilt from GetJobRecoveryData, and
            // any pending studio restart is cleared.
            UpdatePrintJobDataRecord();
        }

        /// <summary>
        ///     Sets the print job record in the printjob data database entities.
        ///     Assumes the printjobDbRecordId is valid.
        /// </summary>
        /// <param name="recoveryData"></param>
        public void UpdatePrintJobDataRecord(RecoverablePrintJob recoveryData = null, bool doClearIfWaitingToRestart = true)
        {
            // Record ids of 0 or less mean no open record (ClosePrintJobDataRecord sets -1), so
            // nothing is written; the restart clearing below still runs.
            if (_dbRecordId > 0)
            {
                RecoverablePrintJob recoveryJob = recoveryData ?? GetJobRecoveryData();
                AssertIsSliceAndZPlatterMatch(recoveryJob);

                var failedJob = GetFailedPrintJob().Item1;
                if (failedJob != null)
                {
                    // A failed record that has reached a slice keeps its slice, travel and
                    // unprinted-travel position when the fresh data has none (LastSlice -1) and
                    // both are the same kind of job. An update before the first slice therefore
                    // does not lose the restart point.
                    if(failedJob.RecoverablePrintJob.LastSlice > -1 && recoveryJob.LastSlice == -1 && failedJob.RecoverablePrintJob.IsStudioPrintJob == recoveryJob.IsStudioPrintJob)
                    {
                        recoveryJob.LastSlice = failedJob.RecoverablePrintJob.LastSlice;
                        recoveryJob.LastTravelId = failedJob.RecoverablePrintJob.LastTravelId;
                        recoveryJob.UnprintedTravelsInLastSlice = failedJob.RecoverablePrintJob.UnprintedTravelsInLastSlice;
                    }
                }

                // Example: LastSlice 41 gives restart slice 42, and LastSlice -1 gives 0.
                _studioRestartSliceId = recoveryJob.LastSlice + 1;
                Logger.Log(LogLevel.Info, $"UpdatePrintJobDataRecord RecoveryData: [{recoveryJob}]");
                _maintenanceDataManager.UpdatePrintJobRecord(_dbRecordId, _dbJobName, recoveryJob);
            }

            // Passing doClearIfWaitingToRestart as false, as UpdateRecoveryPrintJobRecord does,
            // keeps the restart data even while a studio restart is pending.
            if (doClearIfWaitingToRestart && WaitingToRestartStudioPrintJob)
            {
                Logger.Log(LogLevel.Info, $"WaitingToRestartStudioPrintJob : {WaitingToRestartStudioPrintJob}");
                ClearRestartData();
            }

            // Cartridge batch usage is kept until the record is closed.
        }
        
        /// <summary>
        ///     Stores the current value of roller rotations counter in order to decrease the lifetime counter in the destructor of the printQueue.
        /// </summary>
        public void KeepRollerRotationsCounterBeforeTrayMoving()
        {
            // Looks up the axis by the exact name "roller"; with no such axis the stored count is
            // 0.
            var roller = Printer.AxisStatuses.FirstOrDefault(i => i.Name == "roller");
            if (roller != null)
                _rollerRotationsCounterBeforeTrayMoving = roller.Rotations;
            else
                _rollerRotationsCounterBeforeTrayMoving = 0;
 
            Logger.Log(LogLevel.Info, $"Set RollerRotationsCounter: before tray moving: {_rollerRotationsCounterBeforeTrayMoving}");
        }

        /// <summary>
        ///     Clears the data associated with the database entry.
        ///     Assumes the printjobDbRecordId is valid.
        /// </summary>
        private void ClosePrintJobDataRecord(MaintenanceDbStatus status)
        {
            // Builds one summary string per cartridge position, from 0 up to the highest batch
            // position. Example: batches at positions 0 and 2 give three entries; position 1 stays
            // "None", and each used position becomes a run of "name-and-batch | N uL," items. With
            // no batches, the array holds a single "None".
            if (_dbRecordId > 0)
            {
                var highestMaintenancePosition = 0;
                foreach (var batch in _cartridgeBatches)
                {
                    if (batch.Position >= highestMaintenancePosition)
                        highestMaintenancePosition = batch.Position;
                }
                var cartridgesBatches = new string[highestMaintenancePosition + 1];
                for (var i = 0; i < cartridgesBatches.Length; i++)
                {
                    cartridgesBatches[i] = "None";
                }
                foreach (var batch in _cartridgeBatches)
                {
                    cartridgesBatches[batch.Position] = "";
                    foreach (var info in batch.Info)
                    {
                        cartridgesBatches[batch.Position] += $"{info.NameAndBatch} | {info.MicroLitersUsed}uL,";
                    }
                }

                RecoverablePrintJob recoveryJob;
                // On an error or a user cancel, the record is closed with its status, the
                // cartridge summaries and the current recovery data. Any other status deletes the
                // record and resets the last slice id to 0.
                if(status == MaintenanceDbStatus.Error || status == MaintenanceDbStatus.UserCancelled)
                {
                    recoveryJob = GetJobRecoveryData();
                    Logger.Log(LogLevel.Info, $"ClosePrintJobDataRecord GetJobRecoveryData : {status}");
                    _maintenanceDataManager.ClosePrintJobRecord(_dbRecordId, _dbJobName, status, cartridgesBatches, recoveryJob);
                }
                else
                {
                    Logger.Log(LogLevel.Info, $"ClosePrintJobDataRecord with status = {status} => Delete record from DB for _dbRecordId = {_dbRecordId}, _dbJobName = {_dbJobName}");
                    _maintenanceDataManager.DeletePrintJobRecord(_dbRecordId);
                    _quavaVioWrapper.SetLastSliceId(0);
                }

                // Resetting the name to null and the id to -1 makes later UpdatePrintJobDataRecord
                // and ClosePrintJobDataRecord calls skip the database until a new record is
                // opened.
                _dbJobName = null;
                _dbRecordId = -1;
            }
            
            // Batch usage is cleared even when no record was open, so the next job starts with an
            // empty list.
            _cartridgeBatches?.Clear();
        }

        /// <summary>
        /// Reads X calibration for up to six channels. When numChannels is above 6, the extra
        /// entries stay 0, and 0 channels give an empty array. Example: 8 channels return six
        /// parameter values followed by two zeros.
        /// </summary>
        private float[] GetPrintheadCalX(int numChannels)
        {
            var printheadCalX = new float[numChannels];
            for (var ch = 0; ch < numChannels; ch++)
            {
                switch (ch)
                {
                    case 0:
                        printheadCalX[0] = _parameterManager.GetFloatValue(ParameterIDs.AxisCalX1_umXAxis);
                        break;
                    case 1:
                        printheadCalX[1] = _parameterManager.GetFloatValue(ParameterIDs.AxisCalX2_umXAxis);
                        break;
                    case 2:
                        printheadCalX[2] = _parameterManager.GetFloatValue(ParameterIDs.AxisCalX3_umXAxis);
                        break;
                    case 3:
                        printheadCalX[3] = _parameterManager.GetFloatValue(ParameterIDs.AxisCalX4_umXAxis);
                        break;
                    case 4:
                        printheadCalX[4] = _parameterManager.GetFloatValue(ParameterIDs.AxisCalX5_umXAxis);
                        break;
                    case 5:
                        printheadCalX[5] = _parameterManager.GetFloatValue(ParameterIDs.AxisCalX6_umXAxis);
                        break;
                }
            }
            return printheadCalX;
        }

        /// <summary>
        /// Same pattern as GetPrintheadCalX, using the Y calibration parameters; entries past the
        /// sixth channel stay 0.
        /// </summary>
        private float[] GetPrintheadCalY(int numChannels)
        {
            var printheadCalY = new float[numChannels];
            for (var ch = 0; ch < numChannels; ch++)
            {
                switch (ch)
                {
                    case 0:
                        printheadCalY[0] = _parameterManager.GetFloatValue(ParameterIDs.AxisCalY1_umYAxis);
                        break;
                    case 1:
                        printheadCalY[1] = _parameterManager.GetFloatValue(ParameterIDs.AxisCalY2_umYAxis);
                        break;
                    case 2:
                        printheadCalY[2] = _parameterManager.GetFloatValue(ParameterIDs.AxisCalY3_umYAxis);
                        break;
                    case 3:
                        printheadCalY[3] = _parameterManager.GetFloatValue(ParameterIDs.AxisCalY4_umYAxis);
                        break;
                    case 4:
                        printheadCalY[4] = _parameterManager.GetFloatValue(ParameterIDs.AxisCalY5_umYAxis);
                        break;
                    case 5:
                        printheadCalY[5] = _parameterManager.GetFloatValue(ParameterIDs.AxisCalY6_umYAxis);
                        break;
                }
            }
            return printheadCalY;
        }

        /// <summary>
        /// Same pattern as GetPrintheadCalX, using the N calibration parameters; entries past the
        /// sixth channel stay 0.
        /// </summary>
        private float[] GetPrintheadCalN(int numChannels)
        {
            var printheadCalN = new float[numChannels];
            for (var ch = 0; ch < numChannels; ch++)
            {
                switch (ch)
                {
                    case 0:
                        printheadCalN[0] = _parameterManager.GetFloatValue(ParameterIDs.AxisCalN1_umXAxis);
                        break;
                    case 1:
                        printheadCalN[1] = _parameterManager.GetFloatValue(ParameterIDs.AxisCalN2_umXAxis);
                        break;
                    case 2:
                        printheadCalN[2] = _parameterManager.GetFloatValue(ParameterIDs.AxisCalN3_umXAxis);
                        break;
                    case 3:
                        printheadCalN[3] = _parameterManager.GetFloatValue(ParameterIDs.AxisCalN4_umXAxis);
                        break;
                    case 4:
                        printheadCalN[4] = _parameterManager.GetFloatValue(ParameterIDs.AxisCalN5_umXAxis);
                        break;
                    case 5:
                        printheadCalN[5] = _parameterManager.GetFloatValue(ParameterIDs.AxisCalN6_umXAxis);
                        break;
                }
            }
            return printheadCalN;
        }

        /// <summary>
        /// Unhooks the timer handler before disposing the timer, and removes this manager from the
        /// printer's client lists before dropping the reference, so those sources no longer hold
        /// its handlers. The job is cleared last, and the base class is disposed whether or not
        /// disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_waitForLastTravelBeforeIjmTimer != null)
                {
                    _waitForLastTravelBeforeIjmTimer.Elapsed -= OnWaitForLastTravelBeforeIjmTimer;
                    _waitForLastTravelBeforeIjmTimer.Dispose();
                    _waitForLastTravelBeforeIjmTimer = null;
                }
                if (Printer != null)
                {
                    Printer.RemoveFromPrinterClients(this);
                    Printer.RemoveFromPrinterStatusClients(this);
                    Printer = null;
                }
                if (_quavaVioWrapper != null)
                {
                    _quavaVioWrapper.PrintJobSubmitted -= OnPrintJobSubmitted;
                    _quavaVioWrapper = null;
                }
                if (_printController != null)
                {
                    _printController.FirmwareUpdateEventHandler -= OnHeadboardFirmwareUpdateEvent;
                }

                if (HeaterManager != null)
                {
                    HeaterManager.PropertyChanged -= OnHeaterManagerPropertyChanged;
                    HeaterManager = null;
                }

                ClearPrintJob();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The status check and the task start happen under _statusLock, but programming runs on a
        /// pool thread after the method returns. The caller gets no result or failure back here;
        /// only a wrong status throws.
        /// </summary>
        public void ProgramHdbFpga(byte[] image, CancellationToken cancellationToken)
        {
            lock (_statusLock)
            {
                if (Status != PrintManagerStatus.FirmwareUpdate)
                {
                    throw new InvalidOperationException($"Cannot program HDB FPGA - PrintManager status must be FirmwareUpdate (current status = {Status}");
                }
                Task.Run(() => _printController.ProgramHdbFpga(image, cancellationToken), cancellationToken);
            }
        }

        /// <summary>
        /// Failures are only logged through the OnlyOnFaulted continuation. A token that is already
        /// cancelled before the start keeps the work from running at all.
        /// </summary>
        public void ProgramSecondaryBoardFpga(byte[] image, CancellationToken cancellationToken)
        {
            lock (_statusLock)
            {
                Logger.Log(LogLevel.Info, "StartProgramTmbFpga");
                Task.Run(() => StartProgramSecondaryBoardFpga(image, cancellationToken), cancellationToken)
                    .ContinueWith(t => Logger.Log(LogLevel.Error, $"Programming secondary board FPGA failed: {t.Exception}"), TaskContinuationOptions.OnlyOnFaulted);
            }
        }

        /// <summary>
        /// A method to start programming the secondary board FPGA
        /// </summary>
        /// <param name="image">
        /// The image of the secondary board FPGA, preceded by a version header that is skipped.
        /// The FPGA image is padded to whole segments of 256 bytes and written in segments of 256 bytes.
        /// </param>
        /// <param name="cancellationToken"></param>
        private void StartProgramSecondaryBoardFpga(byte[] image, CancellationToken cancellationToken)
        {
            // These checks run on the pool thread, so their exceptions reach only the faulted
            // continuation in ProgramSecondaryBoardFpga.
            ThrowOnDisposed();

            if (!IsInitialized)
                throw new InvalidOperationException("Print manager not initialized");

            if (image == null || image.Length == 0)
                throw new ArgumentNullException("image");

            // The first TmbVersionShift bytes are the version header and are dropped; the rest is
            // copied as the raw FPGA image.
            var imageRaw = new byte[image.Length - TmbVersionShift];
            Buffer.BlockCopy(image, TmbVersionShift, imageRaw, 0, image.Length - TmbVersionShift);

            FirmwareUpdateEventHandler.RaiseEvent(this, new FirmwareUpdateEventArgs(FirmwareImageType.SecondaryBoard, FirmwareUpdateEventType.Progress, 0));

            // Example: if FlashPageSizeFpga is 256, a 1000-byte image leaves 1000 % 256 = 232, so
            // 24 bytes of 0xff are appended, giving 1024 bytes, or four full pages.
            if (imageRaw.Length % FlashPageSizeFpga != 0)
            {
                var padding = FlashPageSizeFpga - (imageRaw.Length % FlashPageSizeFpga);
                Logger.Log(LogLevel.Info, $"Secondary board FPGA image is not {FlashPageSizeFpga} bytes aligned, adding {padding} padding bytes");

                imageRaw = imageRaw.Concat(Enumerable.Repeat((byte)0xff, FlashPageSizeFpga - (imageRaw.Length % FlashPageSizeFpga))).ToArray();
            }

            Logger.Log(LogLevel.Info, $"Start progamming secondary board FPGA, byte size = {imageRaw.Length}");

            // Each started upgrade is closed by EndUpgradeSecondaryBoard, on the cancel path too.
            Printer.StartUpgradeSecondaryBoard();
            uint percent = 1;
            int imageSize = imageRaw.Length;
            int chunckBase = 0;
            int chunk;

            // At most one percent step is raised per packet, once the bytes sent reach imageSize *
            // percent / 100. Example: 1024 bytes in four 256-byte pages raise 1, 2 and 3 at
            // offsets 256, 512 and 768, then 100 after the loop.
            while (chunckBase < imageSize)
            {
                // send empty progress info on %
                if (chunckBase >= imageSize * percent / 100)
                {
                    // send update info about progression for every %
                    {
                        FirmwareUpdateEventHandler.RaiseEvent(this, new FirmwareUpdateEventArgs(FirmwareImageType.SecondaryBoard, FirmwareUpdateEventType.Progress, percent));
                        percent++;
                        Logger.Log(LogLevel.Info, $"Finished {chunckBase} bytes");
                    }
                }

                // send a 256 bytes package
                if (chunckBase + FlashPageSizeFpga <= imageRaw.Length)
                {
                    // Since the image is padded to whole pages and chunckBase steps by one page,
                    // this branch is taken for each packet, and chunk equals chunckBase, the start
                    // of the page to send.
                    chunk = FlashPageSizeFpga * (chunckBase / FlashPageSizeFpga);
                }
                else
                {
                    chunk = imageRaw.Length - chunckBase;
                }

                // Skip and Take over the array yield the single page that starts at chunk.
                var bytePkg = imageRaw.Skip(chunk).Take(FlashPageSizeFpga).ToArray();

                // BitConverter.ToString gives pairs such as "0A-FF"; removing the dashes leaves
                // two hex characters per byte, so a 256-byte page becomes 512 characters.
                string hexConverted = BitConverter.ToString(bytePkg).Replace("-", "");
                Printer.WriteSecondaryBoardPacket(hexConverted);

                // abort mission if cancelation is requested
                if (cancellationToken.IsCancellationRequested)
                {
                    // Cancellation is checked only after a packet is written, so the current page
                    // is always sent. The upgrade is ended before the UserCancelled event is
                    // raised.
                    Printer.EndUpgradeSecondaryBoard();
                    // emit cancellation event
                    FirmwareUpdateEventHandler.RaiseEvent(this, new FirmwareUpdateEventArgs(FirmwareImageType.SecondaryBoard, FirmwareUpdateEventType.UserCancelled, 0));
                    Logger.Log(LogLevel.Info, "Secondary board FPGA Programming Cancelled");
                    return;
                }

                // Each page is followed by a blocking 20 ms pause, so a four-page image spends
                // about 80 ms waiting.
                chunckBase += FlashPageSizeFpga;

                // opal-kelly library is not thread safe, a short delay is necessary
                Task.Delay(20).Wait();
            }

            // send finish progress info
            FirmwareUpdateEventHandler.RaiseEvent(this, new FirmwareUpdateEventArgs(FirmwareImageType.SecondaryBoard, FirmwareUpdateEventType.Progress, 100));
            Logger.Log(LogLevel.Info, $"Finished {chunckBase} bytes");

            // The upgrade is ended after the 100 percent progress event and before the Finished
            // event.
            Printer.EndUpgradeSecondaryBoard();

            Logger.Log(LogLevel.Info, "Progamming secondary board FPGA finished");

            FirmwareUpdateEventHandler.RaiseEvent(this, new FirmwareUpdateEventArgs(FirmwareImageType.SecondaryBoard, FirmwareUpdateEventType.Finished, 0));
        }
    }
}
