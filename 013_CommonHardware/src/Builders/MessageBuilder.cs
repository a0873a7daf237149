/*
 * Reassembles a message from packets that arrive one at a time. Append checks each packet against
 * those already held: its sequence must equal the count held, its format must match, and its
 * sequence must stay below its total. A rejected packet drops the partial message and is kept only
 * if it has sequence 0. IsValidMessage turns true once the last held packet satisfies Sequence + 1
 * == Total. Build then joins the data of all held packets, picks the message type from the format,
 * and clears the list. One lock guards the shared list and last packet.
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
    internal class MessageBuilder : IMessageBuilder
    {
        /// <summary>
        /// Packets of the message being assembled, in order; index i holds the packet with Sequence
        /// i.
        /// </summary>
        private readonly IList<IPacket> _packets = new List<IPacket>();
        private readonly object _packetLock = new object();
        /// <summary>
        /// Most recently accepted packet, whose Sequence and Total decide completeness. Build
        /// clears the list but leaves this set, so IsValidMessage depends on the Count check to
        /// read false afterwards.
        /// </summary>
        private IPacket _lastPacket;

        public bool IsValidMessage
        {
            get
            {
                lock (_packetLock)
                {
                    // Complete when the last held packet is the final one: with Total 3, packets
                    // 0, 1 and 2 give 2 + 1 == 3.
                    return _lastPacket != null &&
                           _packets.Count > 0 &&
                           _lastPacket.Sequence + 1 == _lastPacket.Total;
                }
            }
        }

        public bool Append(IPacket packet)
        {
            lock (_packetLock)
            {
                // A rejected packet has already reset the state, and a rejected Sequence 0 packet
                // is kept as a new start even though false is returned. Example: holding 0 and 1,
                // a new 0 fails the sequence check and replaces both.
                if (!IsValidPacket(packet))
                    return false;

                _packets.Add(packet);
                _lastPacket = packet;
            }
            return true;
        }

        public IMessage Build()
        {
            lock (_packetLock)
            {
                // The lock is re-entrant, so reading IsValidMessage while holding it does not
                // block.
                if (!IsValidMessage)
                    throw new InvalidOperationException("Cannot build invalid message");

                var data    = new List<byte>();
                IMessage message;

                foreach (var packet in _packets)
                {
                    data.AddRange(packet.Data);
                }

                try
                {
                    // The last packet's format stands for all of them, since IsValidType keeps
                    // every held packet on one format.
                    switch (_lastPacket.Format)
                    {
                        case MessageFormat.Manager:
                            message = new DataManagerMessage(MessageDirection.Received, data);
                            break;
                        case MessageFormat.Json:
                            message = new JsonResponseMessage(data);
                            break;
                        default:

                            message = new Message(_lastPacket.Format, MessageDirection.Received, data);
                            break;
                    }
                }
                catch (Exception e)
                {
                    Logger.Log(LogLevel.Warning, "Invalid packets: " + _packets.Count);
                    Logger.Log(e);

                    foreach (var packet in _packets)
                    {
                        Logger.Log(LogLevel.Warning, "Invalid packet: " + packet);
                    }
                    
                    // Rethrowing skips the clear below, so the packets that failed stay held.
                    throw;
                }

                // Clearing lets the next message start again at Sequence 0.
                _packets.Clear();

                return message;
            }
        }
        
        /// <summary>
        /// Checks run in the order sequence, format, length; the first failure logs and restarts.
        /// </summary>
        private bool IsValidPacket(IPacket packet)
        {
            if (!IsValidSequence(packet))
            {
                HandleInvalidPacket("packet out of sequence: " + packet, packet);
                return false;
            }

            if (!IsValidType(packet))
            {
                HandleInvalidPacket("Invalid message Format: " + packet, packet);
                return false;
            }

            if (!IsValidLength(packet))
            {
                HandleInvalidPacket("Invalid message length: " + packet, packet);
                return false;
            }

            return true;
        }

        private void HandleInvalidPacket(string message, IPacket packet)
        {
            Logger.Log(LogLevel.Warning, message);
            RestartWithPacket(packet);
        }

        /// <summary>
        /// Any rejected packet drops the partial message. A rejected packet with Sequence 0 becomes
        /// the first packet of a new message and becomes _lastPacket, so a one-packet message is
        /// complete at once.
        /// </summary>
        private void RestartWithPacket(IPacket packet)
        {
            _packets.Clear();
            _lastPacket = null;
            if (packet.Sequence == 0)
            {
                _packets.Add(packet); // this is the start of a new message
                _lastPacket = packet;
            }
        }

        /// <summary>
        /// Check that this packet is the next packet in the sequence and that we don't already have a packet with this sequence
        /// </summary>
        private bool IsValidSequence(IPacket packet)
        {
            return packet.Sequence == _packets.Count;
        }

        private bool IsValidType(IPacket packet)
        {
            // The first packet sets the format, so any format is accepted for it.
            if (!_packets.Any())
                return true;

            return packet.Format == _packets.Last().Format;
        }

        private bool IsValidLength(IPacket packet)
        {
            // The first packet skips the length checks, so its Total is not compared with its
            // Sequence here.
            if (!_packets.Any())
                return true;

            // Later packets must lie inside the announced total; e.g. Sequence 3 with Total 3 is
            // refused.
            if (packet.Sequence >= packet.Total)
            {
                return false;
            }

            return _packets.Count <= packet.Total;
        }
    }
}
