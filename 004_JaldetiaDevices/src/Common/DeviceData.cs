/*
 * Immutable value describing one device read: when it was taken, its packet number, the payload
 * bytes and the TaskStatus of the read that produced it. HidDevice sets Status from its read task
 * and returns Status Canceled with an empty payload when not connected. A default instance has
 * null Data.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Jaldetia.Devices.Common;

public struct DeviceData
{
    private readonly DateTime _timestamp;
    private readonly byte _packetNumber;
    private readonly IList<byte> _data;
    private readonly TaskStatus _status;

    /// <summary>
    /// Treats the data as a finished read by defaulting Status to RanToCompletion.
    /// </summary>
    public DeviceData(DateTime timestamp, byte packetNumber, IList<byte> data)
        : this(timestamp, TaskStatus.RanToCompletion, packetNumber, data)
    {
    }

    public DeviceData(DateTime timestamp, TaskStatus status, byte packetNumber, IList<byte> data)
    {
        _status = status;
        _data = data;
        _packetNumber = packetNumber;
        _timestamp = timestamp;
    }

    public DateTime Timestamp
    {
        get
        {
            return _timestamp;
        }
    }

    public IList<byte> Data
    {
        get
        {
            return _data;
        }
    }

    public byte PacketNumber
    {
        get
        {
            return _packetNumber;
        }
    }

    public TaskStatus Status
    {
        get
        {
            return _status;
        }
    }
}
