namespace Common.Business
{
    /// <summary>
    /// Exit codes that are also written as the application status, which the back end polls to close.
    /// </summary>
    public enum ApplicationExitCode
    {
        /// <summary>
        /// The application-off status: the back end and the user interface close.
        /// </summary>
        ErrorShutdownCommand = ApplicationStatusCode.ApplicationOffCode
    }
}
