namespace Common.Services
{
    /// <summary>
    /// This the job action enum used by Navigation and Materials
    /// </summary>
    public enum JobActions
    {
        /// <summary>
        /// Each action is its own bit, so several actions can be combined.
        /// </summary>
        JOB_STOP_ACTION   = 0x0001,
        JOB_RESUME_ACTION = 0x0002,
        JOB_REPRINT_ACTION = 0x0004,
        JOB_CANCEL_ACTION = 0x0008,
        JOB_PLAY_ACTION = 0x0010,
        JOB_PLAY_ENABLE_ACTION = 0x0020,
    }
}
