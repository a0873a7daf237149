/*
 * A read-only error code paired with the printer status captured when the error occurred.
 */
using Common.Hardware;

namespace Common.Business.Interfaces.Operations;

public interface IErrorStatus
{
    #region //PropertyReferences

    public uint ErrorCode { get; }
    public PrinterStatus PrinterStatusAtTimeOfError { get; }
    #endregion //PropertyReferences
}
