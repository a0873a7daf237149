namespace Common.Business
{
    /// <summary>
    /// OperationSequence processing state enumeration
    /// </summary>
    public enum OperationStatus
    {
        /// <summary>
        /// No operation state
        /// </summary>
        None,
        /// <summary>
        /// Processing of the OperationSequence has completed
        /// </summary>
        OperationComplete,
        /// <summary>
        /// Processing of the OperationSequence has completed with the Shutdown trigger
        /// </summary>
        Shutdown,
        /// <summary>
        /// Processing of the OperationSequence is requesting a print job run
        /// </summary>
        PrintJob,
        /// <summary>
        /// Indicates that the operation sequence timed out
        /// </summary>
        Timeout
    };
}
