/*
 * Event arguments built from a DeviceData, carrying its payload, packet number and timestamp but
 * not its Status; Data is the same list instance.
 */
using System;
using System.Collections.Generic;

namespace Jaldetia.Devices.Common;

public class DataEventArgs : EventArgs
{
    public DataEventArgs(DeviceData deviceData)
    {
        Data = deviceData.Data;
        PacketNumber = deviceData.PacketNumber;
        Timestamp = deviceData.Timestamp;
    }

    public DateTime Timestamp { get; private set; }

    public IList<byte> Data { get; private set; }

    public byte PacketNumber { get; private set; }
}
