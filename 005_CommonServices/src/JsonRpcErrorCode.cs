namespace Common.Services
{
    /// <summary>
    /// This enum specifies the different error codes that can be sent through the CommunicationLayer
    /// If we are asked to add more error codes, please make sure they are in -32000 to -32099 range
    /// </summary>
    public enum JsonRpcErrorCode
    {
        /// <summary>
        /// Custom codes must stay within -32000 to -32099.
        /// </summary>
        Unknown = -32000,
        NotValidInCurrentState = -32001,
        PrinterError = -32002,
        InvalidInput = -32003,
    }
}
