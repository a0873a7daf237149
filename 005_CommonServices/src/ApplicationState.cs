namespace Common.Services
{
    /// <summary>
    /// Represents states of Printer application
    /// </summary>
    public enum ApplicationState
    {
        /// <summary>
        /// None is zero, so an unset state field reads as None rather than PowerUp.
        /// </summary>
        None,
        PowerUp,
        Idle,
        Maintenance,
        PrePrint,
        Printing,
        InJobMaintenance,
        Pausing,
        Paused,
        Resuming,
        PostPrint,
        FirmwareUpdate,
        Shutdown,
        Alert,
        Error,
        ErrorHandler,
        /// <summary>
        /// Values are implicit, so adding a state in the middle renumbers every state after it.
        /// </summary>
        Transitioning,
        PrepareForReady,
        ReadyToPrint,
        Service,
    }
}
