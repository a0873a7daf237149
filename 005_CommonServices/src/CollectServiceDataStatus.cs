namespace Common.Services
{
    /// <summary>
    /// Represents the exit status of CollectServiceData command
    /// </summary>
    public enum CollectServiceDataStatus
    {
        /// <summary>
        /// None is -1 so that zero keeps its meaning of Ok.
        /// </summary>
        None = -1,
        Ok = 0,
        NoSpaceOnDevice = 1,
        UsbNotConnected = 2,
        InternalError = 3,
        Cancelled = 4,
    }
}
