/*
 * Statuses are numbered explicitly from -1 (None) to 17, so each keeps its number as members are
 * added.
 */
namespace Common.Services
{
    /// <summary>
    /// Represents the exit status of CollectServiceData command
    /// </summary>
    public enum CollectServiceDataStatus
    {
        /// <summary>
        /// default(CollectServiceDataStatus) is 0, which is Ok, so an unset field reads as Ok
        /// rather than None.
        /// </summary>
        None = -1,
        Ok = 0,
        NoSpaceOnDevice = 1,
        UsbNotConnected = 2,
        InternalError = 3,
        Cancelled = 4,
        Completed = 5,
        Error = 6,
        Failed = 7,
        InProgress = 8,
        LogHistoryNotCollected = 9,
        NoUsbDrive = 10,
        NotEnoughSpaceOnTheDrive = 11,
        NotStarted = 12,
        Ready = 13,
        Skipped = 14,
        Success = 15,
        Uploaded = 16,
        Uploading = 17
    }
}
