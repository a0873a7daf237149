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
        /// <summary>
        /// Other files' names for the row types above: MaintenanceDataFactory writes each record
        /// under one of them, and the managers and the printer monitor look it up under another.
        /// </summary>
        SaveSequenceInfo = RunMaintenance,
        Add = RunMaintenance,
        UpdatePrintJobInfo = RunPrintJob,
        PrintJob = RunPrintJob,
        Modify = RunPrintJob,
        UpdateSchedMaintAlertResolved = Alert,
        UpdateSchedMaintWiperReplaced = Alert,
        UpdateSchedMaintCartRefilled = CartridgeStatusChanged,
        UpdateSchedMaintHbConfigSet = HeadboardEepromInfoChanged,
        UpdateSchedMaintPhConfigSet = PrintheadEepromInfoChanged
    }
}
