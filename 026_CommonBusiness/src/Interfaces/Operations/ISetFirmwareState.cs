/*
 * The settable printer status to put the firmware into.
 */
using Common.Hardware;

namespace Common.Business.Interfaces.Operations;

public interface ISetFirmwareState
{
    #region //PropertyReferences
    public PrinterStatus State { get;set; }

    #endregion //PropertyReferences
}
