namespace Common.Data.Enums
{
    /// <summary>
    /// State of the printer as the job manager reports it.
    /// </summary>
    public enum ePrinterStatus
    {
        Print,
        Queue,
        Edit,
        Stop,
        Stopping,
        Finish,
        Error,
        Archive,
        Processing,
        Spooling,
        Ready,
        Scheduled,
        Disconnected,
        Idle,
        Update,
        OutOfMaterial,
        Unrecoverable
    }
}
