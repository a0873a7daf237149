namespace Common.Hardware
{
    /// <summary>
    /// Values are explicit. -1 means no board is connected, and 3 stays reserved under its
    /// deprecated name.
    /// </summary>
    public enum PrinterStatus
    {
        BoardNotConnected = -1,
        PowerUp = 0,
        Idle = 1,
        Maintenance = 2,
        DeprecatedPaused = 3,
        PrePrint = 4,
        Printing = 5,
        PostPrint = 6,
        Error = 7,
        FirmwareUpdate = 8,
        InJobMaintenance = 9,
        Warning = 10,
        FirmwareUpdateComplete = 11
    }
}
