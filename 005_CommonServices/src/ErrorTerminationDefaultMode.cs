namespace Common.Services
{
    /// <summary>
    /// This enum describes different kinds of behavior when cancelling on error
    /// </summary>
    public enum ErrorTerminationDefaultMode
    {
        /// <summary>
        /// None is zero and is the default when no termination mode is given.
        /// </summary>
        None,
        TerminateToIdle,   // The app should cancel and go back to idle mode 
        TerminateToError,  // The app should cancel and go the the error handler to reraise the error dialog
        Force,
        Completed,
        // ErrorManager's names for the modes above: after JobCancelled it clears the error state
        // and resumes Idle (or Service), after DeviceLoadFailed it goes to the error state.
        JobCancelled = TerminateToIdle,
        DeviceLoadFailed = TerminateToError
    }
}
