/*
 * Identifies each trigger that can drive the state machine, grouped by name prefix: application
 * manager requests and states, error manager events, firmware update, maintenance manager
 * properties, print manager, operation runner, then a tail of further triggers from 55 to 60.
 */
namespace Common.Business
{
    /// <summary>
    /// Triggers for the TelnedexSolvato state machine, with explicit values so existing numbers stay
    /// fixed.
    /// </summary>
    public enum TelnedexSolvatoTriggerId
    {
        ApplicationManagerRequestStartReadyToPrint = 0,
        ApplicationManagerRequestUserCancel = 1,
        /// <summary>
        /// First and Last are range markers sharing values with real members: First equals
        /// ApplicationManagerStateNone (2) and Last equals ApplicationManagerStateReadyToPrint
        /// (21), so the 20 state triggers are exactly the values from 2 to 21.
        /// </summary>
        ApplicationManagerStateFirst = 2,
        /// <summary>
        /// Because First and None share 2, ToString on that value may return either name, and a
        /// switch cannot have cases for both.
        /// </summary>
        ApplicationManagerStateNone = 2,
        ApplicationManagerStatePowerUp = 3,
        ApplicationManagerStateIdle = 4,
        ApplicationManagerStateMaintenance = 5,
        ApplicationManagerStatePrePrint = 6,
        ApplicationManagerStatePrinting = 7,
        ApplicationManagerStateInJobMaintenance = 8,
        ApplicationManagerStatePausing = 9,
        ApplicationManagerStatePaused = 10,
        ApplicationManagerStateResuming = 11,
        ApplicationManagerStatePostPrint = 12,
        ApplicationManagerStateFirmwareUpdate = 13,
        ApplicationManagerStateShutdown = 14,
        ApplicationManagerStateAlert = 15,
        ApplicationManagerStateError = 16,
        ApplicationManagerStateErrorHandler = 17,
        ApplicationManagerStateTransitioning = 18,
        ApplicationManagerStateService = 19,
        ApplicationManagerStatePrepareForReady = 20,
        ApplicationManagerStateReadyToPrint = 21,
        ApplicationManagerStateLast = 21,
        ApplicationManagerPrepareForInJobMaintenance = 22,
        ErrorManagerAddErrorInProcess = 23,
        ErrorManagerReloadedOldestRecoverySequence = 24,
        ErrorManagerResume = 25,
        ErrorManagerResumeIdle = 26,
        ErrorManagerRecoveryCompletedSuccessfully = 27,
        ErrorManagerClientPreempt = 28,
        ErrorManagerUserCancelDefaultAction = 29,
        ErrorManagerMaintenanceCancelTimeout = 30,
        FirmwareUpdateLoaderCheckFoundFwUpgrade = 31,
        /// <summary>
        /// The same marker pattern covers the current-sequence triggers: First is PowerUp (32) and
        /// Last is None (39), eight values in all.
        /// </summary>
        MaintenanceManagerPropertyCurrentSequenceFirst = 32,
        MaintenanceManagerPropertyCurrentSequencePowerUp = 32,
        MaintenanceManagerPropertyCurrentSequencePrePrint = 33,
        MaintenanceManagerPropertyCurrentSequencePostPrint = 34,
        MaintenanceManagerPropertyCurrentSequenceOther = 35,
        MaintenanceManagerPropertyCurrentSequenceReadyToPrint = 36,
        MaintenanceManagerPropertyCurrentSequenceShutdown = 37,
        MaintenanceManagerPropertyCurrentSequenceInJobMaintenance = 38,
        MaintenanceManagerPropertyCurrentSequenceNone = 39,
        MaintenanceManagerPropertyCurrentSequenceLast = 39,
        /// <summary>
        /// Each boolean maintenance property gets one trigger per value, False then True, as 40 and
        /// 41 here.
        /// </summary>
        MaintenanceManagerPropertyInMaintenanceFalse = 40,
        MaintenanceManagerPropertyInMaintenanceTrue = 41,
        MaintenanceManagerPropertyPrintFromMaintenanceFalse = 42,
        MaintenanceManagerPropertyPrintFromMaintenanceTrue = 43,
        PrimitiveRunPrintJob = 44,
        PrintManagerStatusPowerUp = 45,
        PrintManagerStatusSystemInitRequired = 46,
        PrintManagerRequestPrePrint = 47,
        PrintManagerRequestEnterErrorState = 48,
        PrintManagerRequestJobPrepare = 49,
        PrinterSyncComplete = 50,
        OperationRunnerStartSequence = 51,
        OperationRunnerStopSequence = 52,
        OperationRunnerBeginPrimitive = 53,
        OperationRunnerEndPrimitive = 54,
        ReportUpgrade = 55,
        /// <summary>
        /// These error manager triggers sit after ReportUpgrade, apart from 23 to 30, so the error
        /// manager group is not one contiguous range.
        /// </summary>
        ErrorManagerAfterResumeWaitForCleanup = 56,
        ErrorManagerAfterResumeWaitForCleanupThenIdle = 57,
        ErrorManagerResumePrintError = 58,
        ErrorManagerCancelPrintError = 59,
        CloseCommServer = 60
    }
}
