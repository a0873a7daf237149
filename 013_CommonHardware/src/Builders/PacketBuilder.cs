/*
 * Decodes one raw frame into a Packet. The frame starts with a ten-byte header: a format byte, a
 * data-length byte, then a four-byte sequence number and a four-byte packet total, both
 * big-endian, followed by the payload. Frames shorter than the header, with an undefined format,
 * or holding fewer payload bytes than announced are logged and yield null. Bytes beyond the
 * announced length are ignored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Hardware.Interfaces.Builders;
using Common.Hardware.Interfaces.Messages;
using Common.Hardware.Messages;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Hardware.Builders
{
    internal class PacketBuilder : IPacketBuilder
    {
        private const int TypeIndex        = 0;
        private const int SizeIndex        = 1;
        private const int SequenceStartIndex = 2;  // 4 bytes long
        private const int TotalStartIndex    = 6;
        private const int DataStartIndex     = 10;

        public IPacket Build(IList<byte> bytes)
        {
            if (bytes.Count < DataStartIndex)
            {
                Logger.Log(LogLevel.Error, "Packet header too short, length = " + bytes.Count);
                return null;
            }

            var typeByte = bytes[TypeIndex];

            // MessageFormat is byte-backed, so the raw byte can be tested directly; e.g. 0x0A is
            // not defined and is refused.
            if (!Enum.IsDefined(typeof(MessageFormat), typeByte))
            {
                Logger.Log(LogLevel.Error, "Unknown message type = " + typeByte);
                return null;
            }

            var type  = (MessageFormat)typeByte;
            var bytesInData = bytes[SizeIndex];

            // Example: a 14-byte frame has 4 payload bytes, so a length byte of 5 is refused.
            if (bytes.Count - DataStartIndex < bytesInData)
            {
                Logger.Log(LogLevel.Error, "Packet data size " + bytesInData + " exceeds packet length " + bytes.Count);
                return null;
            }

            // sequence and total are sent in big-endian order
            var byteArray = bytes.ToArray();
            var holder = new byte[4];
            Buffer.BlockCopy(byteArray, SequenceStartIndex, holder, 0, 4);
            // Reversing turns the big-endian field into the byte order BitConverter reads on a
            // little-endian host: 00 00 00 02 yields 2.
            var sequenceNum = BitConverter.ToInt32(holder.Reverse().ToArray(), 0);

            Buffer.BlockCopy(byteArray, TotalStartIndex, holder, 0, 4);
            var totalPackets = BitConverter.ToInt32(holder.Reverse().ToArray(), 0);

            // Extract data section
            var data = new byte[bytesInData];
            Buffer.BlockCopy(byteArray, DataStartIndex, data, 0, bytesInData);

            return new Packet(type, sequenceNum, totalPackets, data, bytesInData);
        }
    }
}
