/*
 * Shared main-board constants: its USB vendor and product IDs and device class GUID, data packet
 * header and payload lengths, a simulated room temperature and an undefined-value marker, with
 * only the payload length settable at run time.
 */
using System;

namespace Common.Hardware;

public static class HardwareConstants
{
    public static int DataPacketPayloadLength { get; set; } = 54;

    public const float SimulatedRoomTemperature = 22;
    public const string MainBoardProductId = "FFF0";
    public const string MainBoardVendorId = "1FC9";
    public static readonly Guid MainBoardClassId = new("A5DCBF10-6530-11D2-901F-00C04FB951ED");
    public const int DataPacketHeaderLength = 10;

    public const int UndefinedValue = -1;
}
