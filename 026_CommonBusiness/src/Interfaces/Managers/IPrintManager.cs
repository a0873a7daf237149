using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Interfaces.Models;
using Common.Business.Interfaces.Models.PrintJobs;
using Common.Business.Interfaces.Operations;
using Common.Business.Interfaces.StateMachines;
using Common.Business.Models;
using Common.Hardware;
using Common.Hardware.Interfaces;
using Common.Hardware.Interfaces.Printer;
using Common.Hardware.Messages;
using Common.Services;
using Common.Services.Errors;
using Common.Services.Interfaces;
using static MTConnectCycloneAdapter.MTConnectCommon;
using Jaldetia.Common.Utilities.Interfaces;

namespace Common.Business.Interfaces.Managers
{
    /// <summary>
    /// Contract for the component that owns the current print job and the printer, heater and
    /// maintenance references. It moves the job through parse, prepare, print, pause, cancel and
    /// end. It also covers maintenance, service, in-job maintenance, error and firmware update
    /// modes. Resume data is updated per slice so a Studio job can restart from its last printed
    /// travel.
    /// </summary>
    public interface IPrintManager : IManager, IInitializable, IEnabled, IAlertSubscriber, IPrintManagerPrimitiveApi
    {
        /// <summary>
        /// The PrintJobArrived event signifies that a print job file has arrived
        /// </summary>
        event EventHandler PrintJobArrived;

        /// <summary>
        /// The PrintJobRecieved event signifies that a print job has been passed to this interface and will be parsed next
        /// </summary>
        event EventHandler PrintJobReceived;

        /// <summary>
        /// The PrintJobParsed event signifies that the print job is parsed and can be printed 
        /// </summary>
        event EventHandler PrintJobParsed;

        /// <summary>
        /// The PrintJobCancelled event signifies that the print job has been been cancelled
        /// </summary>
        event EventHandler PrintJobCancelled;

        /// <summary>
        /// Fires after pedestal in job maintenance complete its handling 
        /// </summary>
        event EventHandler<InJobMaintenanceActionAfterPedestalCompletedEventArgs> InJobMaintenanceRequestAfterPedestalCompleted;

        /// <summary>
        /// Fires after in job maintenance report that pedestal will start the handling
        /// </summary>
        event EventHandler IsNearInJobMaintenanceAfterPedestalCompletedIsRaised;

        /// <summary>
        /// Fires when the system has booted into maintenance.
        /// </summary>
        event EventHandler<StartupInMaintenanceEventArgs> MaintenanceStartup;

        /// <summary>
        /// Fires when the print manager status changes to IJM state.
        /// </summary>
        event EventHandler OnPrintManagerStatusChangedToIjm;

        /// <summary>
        /// Fires each time that path execution data is changed.
        /// </summary>
        event EventHandler<PathExecutionDataChangedEventArgs> PathExecutionDataChanged;

        /// <summary>
        /// Occurs when property changed with value.
        /// </summary>
        event EventHandler<PropertyChangedWithValueEventArgs> WithValuePropertyChanged;

        /// <summary>
        /// The Print Manager status.
        /// </summary>
        PrintManagerStatus Status { get; }

        /// <summary>
        /// the Condition of this PrintJob, empty if no problems
        /// </summary>
        string PrintFileError { get; }

        /// <summary>
        /// does this printer have a Head Relay Board attached
        /// </summary>
        bool HeadBoardConnected { get; }

        /// <summary>
        /// The printer instance held by the PrintManager.
        /// </summary>
        Common.Hardware.Interfaces.Printer.IPrinter Printer { get; }

        /// <summary>
        /// The print head manager instance held by the Print Manager.
        /// </summary>
        IHeaterManager HeaterManager { get; }

        /// <summary>
        /// A reference to the Error Manager
        /// </summary>
        IErrorManager ErrorManagerReference { get; set; }

        /// <summary>
        /// Gets the resume studio job
        /// </summary>
        /// <value>
        /// A Print Job 
        /// </value>
        Common.Services.Interfaces.IResumeStudioJob ResumeStudioJob { get; }

        /// <summary>
        /// Tells is a job is in progress
        /// </summary>
        bool JobInProgress { get; }

        /// <summary>
        /// Tells if the preparation process is in progress
        /// </summary>
        bool PreparingJob { get; }

        /// <summary>
        /// Tells if print is paused
        /// </summary>
        bool IsPaused { get; set; }

        /// <summary>
        /// Event signal that the Cancel is Enable
        /// </summary>
        /// <returns></returns>
        ManualResetEvent IsCancelEnableReadyEvent();

        /// <summary>
        /// Tells if Cancel is enabled at this point
        /// </summary>
        bool IsCancelEnable { get; }

        /// <summary>
        /// Tells if currently in stop from studio
        /// </summary>
        bool IsStopFromStudio { get; set; }

        /// <summary>
        /// Current print job data model
        /// </summary>
        IPrintJobModel PrintJob { get; }

        /// <summary>
        /// Cancels print job if job is not currently printing
        /// </summary>
        /// <returns></returns>
        bool CancelNotPrintingJobIfNeeded();

        /// <summary>
        /// Gets the percent of the print job that has been printed
        /// </summary>
        /// <value>
        /// The percentage of the print job that has been printed from zero (untouched) to 100 (complete)
        /// </value>
        int PercentComplete { get; }

        /// <summary>
        /// Gets the time remaining for the print job
        /// </summary>
        /// <value>
        /// The time remaining for the print job
        /// </value>
        TimeSpan TimeRemaining { get; }

        /// <summary>
        /// Updates flag to indicate if PrintPreSequence is complete
        /// </summary>
        bool PrePrintSequenceCompleted { get; }

        /// <summary>
        /// Set if there is an error pending
        /// </summary>
        bool ErrorPending { get; set; }


        /// <summary>
        /// Get if printer is offline state
        /// </summary>
        bool PrinterOffline { get; }

        /// <summary>
        /// Set job stopped to true
        /// </summary>
        bool JobStopped { get; set; }

        /// <summary>
        /// Waiting to Restart to Studio Studio Print Job
        /// </summary>
        bool WaitingToRestartStudioPrintJob { get; set; }

        /// <summary>
        /// Is Resumed job
        /// </summary>
        bool IsResumedJob { get; }

        /// <summary>
        /// gets the current print mode (manual- standby or manual actions, fire all etcharges
        /// </summary>
        string CurrentPrintMode { get; }

        /// <summary>
        /// Adds the name of the switching sequence to the print job summary
        /// </summary>
        /// <param name="switchingSequence">The name of the switching sequence</param>
        void AddPrintJobSummaryEmbeddedSequenceBranchFlow(string switchingSequence);

        /// return the last print travel id
        int LastPrintedTravelId { get; }

        /// return the Platter position in microns
        float PlatterPositionMicrons { get; }

        /// return the absolute Platter position in microns.
        /// During an operation that happens after sending indexer a reset statement - reporting position is relative position in comparison to home position.
        /// Therefore, this setter add home position value to achieve the absolute position in such cases.
        float CurrentPlatterAbsolutePositionMicrons { get; }

        /// <summary>
        /// Gets the error table.
        /// </summary>
        /// <value>
        /// The error table.
        /// </value>
        IDictionary<uint, Error> ErrorTable { get; }

        /// <summary>
        /// True once every travel of the current job has been printed. Callers can use it to tell a
        /// finished job from one that was stopped partway.
        /// </summary>
        bool AllTravelsPrinted { get; }

        /// <summary>
        /// Settable so the maintenance manager can be injected after construction. Members that
        /// reach maintenance need it assigned first.
        /// </summary>
        IMaintenanceManager MaintenanceManager { get; set; }

        /// <summary>
        /// Settable so the state machine can be injected after construction. The mode-changing
        /// methods below rely on it being assigned first.
        /// </summary>
        IStateMachine StateMachine { get; set; }

        /// <summary>
        /// Chooses the file that the next Prepare works on. The flag marks the job as a maintenance
        /// job rather than a normal print.
        /// </summary>
        void SetNextPrintJob(string printFilePath, bool isMaintenance);
        /// <summary>
        /// Signals that the pre-print sequence has finished; PrePrintSequenceCompleted reports this
        /// flag.
        /// </summary>
        void PrePrintSequenceComplete();
        /// <summary>
        /// Signals that the post-print sequence has finished, the counterpart of
        /// PrePrintSequenceComplete.
        /// </summary>
        void PostPrintSequenceComplete();
        /// <summary>
        /// Returns false when preparation cannot go ahead, so callers must check the result before
        /// calling Start.
        /// </summary>
        bool Prepare();
        void Start();
        void Play();
        /// <summary>
        /// Returns false when the cancel was not performed. Pass cancelFromError as true when the
        /// cancel comes from an error path rather than a user request.
        /// </summary>
        bool Cancel(bool cancelFromError = false);
        /// <summary>
        /// Returns false when the job could not be paused.
        /// </summary>
        bool Pause();
        void JobEnd();
        /// <summary>
        /// Boots straight into maintenance, running the named sequence from the given index.
        /// MaintenanceStartup reports when this has happened.
        /// </summary>
        void StartInMaintenance(string sequence, int index);
        /// <summary>
        /// Enter and Leave calls come in pairs for both maintenance and service. Leaving a mode
        /// that was never entered is not defined by this contract.
        /// </summary>
        void EnterMaintenance();
        void LeaveMaintenance();
        void EnterService();
        void LeaveService();

        /// <summary>
        /// Pause for in job maintenance
        /// </summary>
        /// <returns> true if successfull, else false</returns>
        Task<bool> PauseForInJobMaintenance();

        /// <summary>
        /// Enters the In Job Maintenance state.
        /// </summary>
        /// <param name="pausingForInJobMaintenance">if set to <c>true</c> [pausing for in job maintenance].</param>
        /// <returns></returns>
        Task<bool> EnterInJobMaintenance(bool pausingForInJobMaintenance = false);

        /// <summary>
        /// Moves the manager into its error state. PrepareForErrorHandling does the clean-up before
        /// the printer is initialized again.
        /// </summary>
        void EnterErrorState();
        /// <summary>
        /// Hooks this manager to the printer's events. Call it after Printer is available.
        /// </summary>
        void RegisterToPrinter();
        /// <summary>
        /// Writes an FPGA image to the head board. The token lets a long programming run be
        /// cancelled.
        /// </summary>
        void ProgramHdbFpga(byte[] image, CancellationToken cancellationToken);

        /// <summary>
        /// Programs the secondary board FPGA.
        /// </summary>
        /// <param name="image">The image.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        void ProgramSecondaryBoardFpga(byte[] image, CancellationToken cancellationToken);

        /// <summary>
        /// Reports firmware update progress to subscribers.
        /// </summary>
        event EventHandler<FirmwareUpdateEventArgs> FirmwareUpdateEventHandler;

        /// <summary>
        /// Enters the firmware update.
        /// </summary>
        /// <param name="waitStateTimeout">The wait state timeout.</param>
        /// <returns></returns>
        Task<bool> EnterFirmwareUpdate(TimeSpan waitStateTimeout);

        /// <summary>
        /// Gets or sets a value indicating whether this instance is secondary board loading.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is secondary board loading; otherwise, <c>false</c>.
        /// </value>
        bool IsSecondaryBoardLoading { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance is upgrade without boards flash.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is upgrade without boards flash; otherwise, <c>false</c>.
        /// </value>
        bool IsUpgradeWithoutBoardsFlash { get; set; }

        /// <summary>
        /// Stores the collect service data wizard status.
        /// </summary>
        CollectServiceDataStatus CollectServiceDataWizardStatus { get; set; }

        /// <summary>
        /// Looks for a print job that ended in failure so that it can be offered for resume.
        /// </summary>
        void CheckForFailedPrintJob();
        /// <summary>
        /// Removes the resume record for the given job id so that the job is no longer offered for
        /// resume.
        /// </summary>
        void CleanResumableJobId(uint jobId);

        /// <summary>
        /// Gets if printer is in EnterFirmwareUpdate state or was in it.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is enterfimrwareUpdate state or was in it; otherwise, <c>false</c>.
        /// </value>
        bool IsEnterFirmwareUpdateState { get; }

        ///<summary>
        ///clean-up and prepare to re-initialized the printer
        ///</summary>
        void PrepareForErrorHandling();
        /// <summary>
        /// Resets the main board. Callers decide when a reset is safe in the current state.
        /// </summary>
        void ResetMainboard();

        /// <summary>
        /// Gets the printing preconditions mask.
        /// </summary>
        uint PrintingPreconditionsMask { get; }

        /// <summary>
        /// Updates the printing preconditions mask.
        /// </summary>
        void UpdatePrintingPreconditionsMask(BitwiseOperator op, uint value);

        /// <summary>
        /// Switches the environment control to the given mode.
        /// </summary>
        void SetEnvironmentControlState(EnvironmentControlState environmentMode);

        /// <summary>
        /// Gets the HRW status.
        /// </summary>
        IHRWStatus HrwStatus { get; }

        /// <summary>
        /// Gets the last print bounding r min.
        /// </summary>
        float LastPrintBoundingRMin { get; }

        /// <summary>
        /// Gets the last print bounding r max.
        /// </summary>
        float LastPrintBoundingRMax { get; }

        /// <summary>
        /// Gets the wet how status.
        /// </summary>
        IWetHOWStatus WetHOWStatus { get; }

        /// <summary>
        /// Gets or sets a value indicating whether [data saved successfully].
        /// </summary>
        /// <value>
        /// <c>true</c> if [data saved successfully]; otherwise, <c>false</c>.
        /// </value>
        bool DataSavedSuccessfully { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [input path valid].
        /// </summary>
        /// <value>
        /// <c>true</c> if [input path valid]; otherwise, <c>false</c>.
        /// </value>
        bool InputPathValid { get; set; }

        /// <summary>
        /// Determines whether all channels heater
        /// current temperature is less than the
        /// specified temperature.
        /// </summary>
        /// <returns>
        /// <c>true</c> if running less than the specified temperature; otherwise, <c>false</c>.
        /// </returns>
        bool AllChannelsHeaterCurrentTempLessThan { get; }

        /// <summary>
        /// Determines whether all channels heater
        /// current temperature is in the
        /// specified range.
        /// </summary>
        /// <returns>
        /// <c>true</c> if running in the specified range; otherwise, <c>false</c>.
        /// </returns>
        bool AllChannelsHeaterCurrentTempInRange { get; }

        /// <summary>
        /// Determines whether any environment standard environment
        /// current temperature is less than the
        /// specified temperature.
        /// </summary>
        /// <returns>
        /// <c>true</c> if running less than the specified temperature; otherwise, <c>false</c>.
        /// </returns>
        bool AnyEnvironmentsCurrentTempLessThan { get; }

        /// <summary>
        /// Determines whether all BIT initial channels heater
        /// current temperature is less than the
        /// specified temperature.
        /// </summary>
        /// <returns>
        /// <c>true</c> if running less than the specified temperature; otherwise, <c>false</c>.
        /// </returns>
        bool AllBitInitialChannelsHeaterCurrentTempLessThan { get; }

        /// <summary>
        /// Determines whether all BIT initial channels heater
        /// current temperature is greater than the
        /// specified temperature.
        /// </summary>
        /// <returns>
        /// <c>true</c> if running greater than the specified temperature; otherwise, <c>false</c>.
        /// </returns>
        bool AllBitInitialChannelsHeaterCurrentTempGreaterThan { get; }

        /// <summary>
        /// Allows a print job on the board.
        /// </summary>
        /// <param name="isAllowed">if set to <c>true</c> [is allowed].</param>
        void AllowPrintJobOnBoard(bool isAllowed);

        /// <summary>
        /// Gets the print job on board lock object.
        /// </summary>
        object PrintJobOnBoardLock { get; }

        /// <summary>
        /// Updates the print job data record.
        /// </summary>
        /// <param name="movePlatterDownNeeded">if set to <c>true</c> [move platter down needed].</param>
        /// <param name="numOfSkippedSlices">The number of skipped slices.</param>
        void UpdatePrintJobDataRecordForEmptySlice(bool movePlatterDownNeeded, uint numOfSkippedSlices);

        ///<summary>
        ///Update print job data record after each printed slice.
        /// This is necessary if Study resume support is selected
        ///</summary>
        void UpdatePrintJobDataRecord(RecoverablePrintJob recoveryData = null, bool doClearIfWaitingToRestart = true);
        /// <summary>
        /// Refreshes the saved job data after the tray height has changed, so a resumed job starts
        /// from the new platter height.
        /// </summary>
        void UpdatePrintJobDataAfterTrayHeightAdjustment();

        /// <summary>
        /// Updates the start Z platter position after Tray Height Adjustment.
        /// </summary>
        void UpdateStartZPlatterPositionAfterTrayHeightAdjustment();

        /// <summary>
        /// Updates the start Z platter position after Z start calibration.
        /// </summary>
        void UpdateStartZPlatterPositionAfterZStartCalibration();

        /// <summary>
        /// Used for Data save support - returns original Start Z Position.
        /// </summary>
        void ReturnOriginalStartZPlatterPosition();

        /// <summary>
        /// Used for Data save support - for trays moving, set the file to zero.
        /// For tray height adjusment, in Studio resume we need to save the roller rotation until the movement is done
        /// - and then set it to zero (for next movements and other flows).
        /// </summary>
        void KeepRollerRotationsCounterBeforeTrayMoving();

        /// <summary>
        /// Updates the print job data record for support of resume from selected point during firmware update - for In Job Maintenance.
        /// </summary>
        void UpdatePathProgramStatus(MTConnectAdditionalStatuses status);

        /// <summary>
        /// Gets or sets whether platter planned stop operation completed.
        /// </summary>
        ///
        bool PlannedStopCompleted { get; set; }

        /// <summary>
        /// Gets or sets whether platter movement in TrayHeightAdjustment flow cancelled by user.
        /// </summary>
        bool PlatterMovementCancelled { get; set; }

        /// <summary>
        /// Gets or sets the platter position after TrayHeightAdjustment flow.
        /// </summary>
        /// <value>
        /// The platter position in microns
        /// </value>
        float PlatterPositionTrayHeightAdjustment { get; set; }

        /// <summary>
        /// Gets if the platter preprint position is different than start Z platter position value.
        /// </summary>
        bool IsOriginalPreprintPlatterPositionChanged { get; }

        /// <summary>
        /// Gets a value indicating whether research package is licensed.
        /// </summary>
        bool IsResearchPackageLicensed { get; }

        /// <summary>
        /// Gets a value indicating whether [studio resume job exist].
        /// </summary>
        /// <value>
        /// <c>true</c> if [studio resume job exist]; otherwise, <c>false</c>.
        /// </value>
        bool DoesResumeStudioJobExist { get; }

        /// <summary>
        /// Gets or sets a value indicating whether [successfully finished tray height adjustment].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [successfully finished tray height adjustment]; otherwise, <c>false</c>.
        /// </value>
        bool SuccessfullyFinishedTrayHeightAdjustment { get; set; }

        /// <summary>
        /// Gets if the roller rotations counter changed.
        /// </summary>
        bool RollerRotationsCounterChanged { get; }

        /// <summary>
        /// Gets a value indicating whether the measurement result of the tray height adjustment is OK.
        /// </summary>
        bool IsMeasurementOKTrayHeightAdjustment { get; set; }

        /// <summary>
        /// Gets or sets max threshold platter position for TrayHeightAdjustment flow.
        /// </summary>
        /// <value>
        /// max threshold value of platter position in microns
        /// </value>
        int MaxThresholdPlatterPositionTrayHeightAdjustment { get; set; }

        /// <summary>
        /// Gets or sets min threshold platter position for TrayHeightAdjustment flow.
        /// </summary>
        /// <value>
        /// min threshold value of platter position in microns
        /// </value>
        int MinThresholdPlatterPositionTrayHeightAdjustment { get; set; }

        /// <summary>
        /// Gets or sets max threshold platter position for TrayHeightAdjustment flow to be used in Z Location sequences.
        /// </summary>
        /// <value>
        /// max threshold value of platter position in microns
        /// </value>
        int MaxFinalThresholdPlatterPositionTrayHeightAdjustment { get; set; }
    }
}
