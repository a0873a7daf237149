/*
 * Base message contract: timestamp, format, direction, raw bytes, and a way to split the message
 * into packets.
 */
using System;
using System.Collections.Generic;

namespace Common.Hardware.Interfaces.Messages
{
    public interface IMessage
    {
        DateTime TimeStamp { get; }
        MessageFormat Format { get; }
        MessageDirection Direction { get; }
        IList<byte> Data { get; }        
        IList<IPacket> ToPackets();
    }
}
