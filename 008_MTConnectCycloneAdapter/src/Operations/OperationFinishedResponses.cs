namespace MTConnectCycloneAdapter.Operations
{
    /// <summary>
    /// Keys of the response that an asynchronous printer operation finishes with.
    /// </summary>
    public static class OperationFinishedResponses
    {
        public const string BitSerDesRWFailed = "bit_serdes_rw_failed";
    }
}
