namespace Common.Business
{
    /// <summary>
    /// Enumeration of Ignore Error Types
    /// </summary>
    public enum IgnoreErrorType
    {
        /// <summary>
        /// Zero is the default, so an unset value means errors are not ignored.
        /// </summary>
        Off = 0,
        On
    }
}
