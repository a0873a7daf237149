namespace Common.Business
{
    /// <summary>
    /// Application Manager status code enumeration
    /// </summary>
    public enum ApplicationStatusCode
    {
        /// <summary>
        /// Application Manager is Off
        /// </summary>
        ApplicationOffCode = 0,

        /// <summary>
        /// Application Manager is On
        /// </summary>
        ApplicationOnCode,

        /// <summary>
        /// Application Manager is Off with QtExit
        /// </summary>
        ApplicationOffCodeWithQt
    }
}
