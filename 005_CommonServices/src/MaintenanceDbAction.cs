namespace Common.Services
{
    /// <summary>
    /// Row types
    /// </summary>
    public enum MaintenanceDbAction
    {
        /// <summary>
        /// RunMaintenance is zero.
        /// </summary>
        RunMaintenance = 0,
        RunPrintJob,
        Alert,
        Data,
        CartridgeStatusChanged,
        HeadboardEepromInfoChanged,
        PrintheadEepromInfoChanged,
        Add,
        Modify,
        PrintJob,
        SaveSequenceInfo,
        UpdatePrintJobInfo,
        UpdateSchedMaintAlertResolved,
        UpdateSchedMaintCartRefilled,
        UpdateSchedMaintHbConfigSet,
        UpdateSchedMaintPhConfigSet,
        UpdateSchedMaintWiperReplaced
    }
}
