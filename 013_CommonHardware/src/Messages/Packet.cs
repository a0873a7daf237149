/*
 * Models one packet sent to or received from the mainboard and turns it into bytes for the wire.
 * ToBytes writes a 10-byte header (format, size, then sequence and total as four bytes each), then
 * the data, then zero padding up to the data length given at construction.
 */
using Common.Hardware.Interfaces.Messages;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Common.Hardware.Messages
{
    /// <summary>
    /// Represents a packet that is sent to the mainboard.
    /// </summary>
    internal class Packet : IPacket
    {
        private readonly int _packetLength;

        public Packet(MessageFormat packetFormat, int sequence, int total, IList<byte> data, int packetLength)
        {
            // Size is stored in a single byte, so data over 255 bytes is rejected.
            if (data.Count > Byte.MaxValue) throw new ArgumentOutOfRangeException(string.Format("data length cannot exceed {0} bytes.", Byte.MaxValue));

            Format = packetFormat;
            Sequence = sequence;
            Total = total;
            Size = (byte)data.Count;
            Data = data;
            _packetLength = packetLength;
        }

        public MessageFormat Format { get; private set; }

        public int Sequence { get; private set; }

        public int Total { get; private set; }

        public byte Size { get; private set; }

        public IList<byte> Data { get; private set; }

        public IList<byte> ToBytes()
        {
            var bytes = new List<byte> {(byte) Format, Size}; // byte array format and size
            // BitConverter uses the host's byte order; reversing puts the high byte first on a
            // little-endian host.
            bytes.AddRange(BitConverter.GetBytes(Sequence).Reverse()); // add sequence (4 bytes)
            bytes.AddRange(BitConverter.GetBytes(Total).Reverse()); // add number of packets (4 bytes)
            bytes.AddRange(Data.ToArray()); // add the data

            // fill in the rest of the packet with nulls
            if (Data.Count < _packetLength)
            {
                // Padding covers only the data area, so the header adds to it: 200 data bytes with
                // a packet length of 256 give 10 + 200 + 56 = 266 bytes. Data longer than the
                // packet length is neither padded nor cut.
                var nullbytes = new byte[_packetLength - Data.Count];
                bytes.AddRange(nullbytes);
            }

            return bytes;
        }

        public override string ToString()
        {
            var sb = new System.Text.StringBuilder(string.Format("Format: {0}, Sequence: {1}, Total: {2}, Size: {3}, Data: ", Format, Sequence, Total, Size));
            sb.Append("{");
            // The hex dump shows the header and padding as well as the data.
            foreach (var b in ToBytes())
            {
                sb.Append("0x");
                sb.Append(b.ToString("X2"));
                sb.Append(",");
            }
            sb.Append("}");
            return sb.ToString();
        }
    }
}
