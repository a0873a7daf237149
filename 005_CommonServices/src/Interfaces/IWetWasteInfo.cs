/*
 * A read-only wet waste snapshot: the weight both raw and in percent, the raw load cell A-to-D
 * value, flags for in place, almost full, full and load cell disconnected, and two pump statuses.
 */
using System;

namespace Common.Services.Interfaces
{
    /// <summary>Wet waste container readings.</summary>
    public interface IWetWasteInfo
    {
        Int32 WetWasteWeightInPercent { get; }
        Boolean WetWasteInPlace { get; }
        Boolean WetWasteAlmostFull { get; }
        Boolean WetWasteFull { get; }
        Boolean WasteLoadCellDisconnected { get; }
        Int32 LoadCellAtoD { get; }
        Int32 WetWasteWeight { get; }
        Int32 RollerPumpStatus { get; }
        Int32 ServiceStationPumpStatus { get; }
    }
}
