/*
 * The read-only integer statuses of the inner, middle and outer roller pumps and of the service
 * station pump.
 */
using System;

namespace Common.Services.Interfaces
{
    /// <summary>Wet waste pump statuses.</summary>
    public interface IWetWastePumpsData
    {
        Int32 RollerPumpInnerStatus { get; }
        Int32 RollerPumpMiddleStatus { get; }
        Int32 RollerPumpOuterStatus { get; }
        Int32 ServiceStationPumpStatus { get; }
    }
}
