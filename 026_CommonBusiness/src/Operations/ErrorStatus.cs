using Common.Business.Interfaces.Operations;
using Common.Hardware;

namespace Common.Business.Operations
{
    /// <summary>
    /// Error Status
    /// </summary>
    public class ErrorStatus : IErrorStatus
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="errorCode">error code</param>
        /// <param name="printerStatus">corresponding ormac printer status</param>
        public ErrorStatus(uint errorCode, PrinterStatus printerStatus)
        {
            // The printer status is stored with the code so that it can be used when maintenance
            // is entered again.
            ErrorCode = errorCode;
            PrinterStatusAtTimeOfError = printerStatus;
        }

        /// <summary>
        /// Gets the error code
        /// </summary>
        public uint ErrorCode { get; }

        /// <summary>
        /// Gets the printer status at the time of the error
        /// </summary>
        /// <remarks>important when we re-enter maintenance state</remarks>
        public PrinterStatus PrinterStatusAtTimeOfError { get; }
    }
}
