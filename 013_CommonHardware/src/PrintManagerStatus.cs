namespace Common.Hardware
{
    /// <summary>
    /// Values are implicit and start at 0. Inserting a member shifts every later value.
    /// </summary>
    public enum PrintManagerStatus
    {
        NotInitialized = 0,
        DeviceMissing,
        SystemInitRequired,
        Idle,
        Preparing,
        Heating,
        ReadyToPrint,
        Printing,
        Cancelling,
        Pausing,
        InJobMaintenance,
        PrintComplete,
        Error,
        Maintenance,
        FirmwareUpdate,
        Warning,
        FirmwareUpdateComplete,
        SchedulePause,
        ScheduleCancel,

    }
}
