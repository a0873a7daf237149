namespace Common.Business
{
    /// <summary>
    /// Enumeration of Raise Error Types
    /// </summary>
    public enum RaiseErrorType
    {
        /// <summary>
        /// Zero is the default, so an unset value raises the error after the user cancels.
        /// </summary>
        RaiseErrorAfterUserCancel = 0,
        RaiseErrorImmediately,
        HaltExecutionAndCancelPrinting = RaiseErrorAfterUserCancel,
        HaltExecutionOnly = RaiseErrorImmediately
    }
}
