namespace Common.Services
{
    /// <summary>
    /// Print job states
    /// </summary>
    public enum MrwState
    {
        /// <summary>
        /// Job is not applicable or to be loaded 
        /// </summary>
        NotApplicable,
        /// <summary>
        /// Job is not finished
        /// </summary>
        NotFinished,
        /// <summary>
        /// Job is on prepare phase
        /// </summary>
        Prepare,
        /// <summary>
        /// Job is on printing phase
        /// </summary>
        Print,
        /// <summary>
        /// Job is done
        /// </summary>
        Done,
        /// <summary>
        /// Job is on say how phase
        /// </summary>
        How,
        /// <summary>
        /// Job is on purge phase
        /// </summary>
        Purge,
        /// <summary>
        /// Job purge is not done
        /// </summary>
        PurgeNotFinished,
        CURRENT_JOB_FAILURE,
        Completed,
        DjMode,
        EmptyingChannels,
        FAILED,
        HrwAfterPartialMrw,
        HrwWhilePrint,
        INIT,
        InTransition,
        InTransitionSealing,
        Inactive,
        Initializing,
        MrwApproved,
        MrwDisabled,
        MrwWhileCleansersPurge,
        NoMrwPossible,
        None,
        NormalMode,
        PartialMrwApprovedAfterPrint,
        Printing,
        SUCCEEDED,
        StoringValues,
        UnapprovedMrw,
        WaitingForHeatingWarmup
    }
}
