/*
 * Print job states; several later names alias earlier values, so a comparison or ToString cannot
 * tell the aliased names apart.
 */
namespace Common.Services
{
    public enum PrintJobStatus
    {
        NotStarted,
        Printing,
        Paused,
        Cancelled,
        Complete,
        Error,
        /// <summary>
        /// Canceled (6) is a separate value from Cancelled (3).
        /// </summary>
        Canceled,
        Failed,
        Completed = Complete,
        Running = Printing,
        /// <summary>
        /// Aborting equals Printing (1), just as Running does.
        /// </summary>
        Aborting = Printing,
        PrintingHasCompleted = Completed
    }
}
