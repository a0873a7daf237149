/*
 * Pairs a pump type with its firmware index, stored as a uint.
 */
using Common.Hardware.Devices;

namespace Common.Hardware.Interfaces.Printer
{
    public interface IPumpOrder
    {
        PumpType PumpType { get; }

        uint FwIndex { get; }
    }
}
