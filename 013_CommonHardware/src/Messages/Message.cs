using System;
using System.Collections.Generic;
using System.Linq;
using Common.Hardware.Interfaces.Messages;

namespace Common.Hardware.Messages
{
    /// <summary>
    /// A message exchanged with the main board: its format, direction and raw data.
    /// </summary>
    public class Message : IMessage
    {
        public Message(MessageFormat format, MessageDirection direction, IList<byte> data)
        {
            if (data == null) throw new ArgumentNullException(nameof(data));

            TimeStamp = DateTime.Now;
            Format = format;
            Direction = direction;
            Data = data;
        }

        public DateTime TimeStamp { get; private set; }

        public MessageFormat Format { get; private set; }

        public MessageDirection Direction { get; private set; }

        public IList<byte> Data { get; protected set; }

        /// <summary>
        /// Cuts the data into payloads of HardwareConstants.DataPacketPayloadLength bytes; the last
        /// packet carries the rest, and empty data gives no packet.
        /// </summary>
        public IList<IPacket> ToPackets()
        {
            var length = HardwareConstants.DataPacketPayloadLength;
            var total = (Data.Count + length - 1) / length;
            var packets = new List<IPacket>();
            for (var sequence = 0; sequence < total; sequence++)
            {
                var payload = Data.Skip(sequence * length).Take(length).ToList();
                packets.Add(new Packet(Format, sequence, total, payload, length));
            }
            return packets;
        }

        /// <summary>
        /// Joins received packets, in order, into one message of the first packet's format; JSON
        /// data becomes a request.
        /// </summary>
        public static IMessage FromPackets(IList<IPacket> packets)
        {
            var data = packets.SelectMany(packet => packet.Data).ToList();
            var format = packets.First().Format;
            switch (format)
            {
                case MessageFormat.Json:
                    return new JsonRequestMessage(data);
                case MessageFormat.Manager:
                    return new DataManagerMessage(MessageDirection.Received, data);
                default:
                    return new Message(format, MessageDirection.Received, data);
            }
        }

        public override string ToString()
        {
            return $"Format: {Format}, Direction: {Direction}, Size: {Data.Count}";
        }
    }
}
