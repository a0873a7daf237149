/*
 * Turns a list of raw bytes into a single packet object.
 */
using System.Collections.Generic;

using Common.Hardware.Interfaces.Messages;

namespace Common.Hardware.Interfaces.Builders
{
    internal interface IPacketBuilder
    {
        IPacket Build(IList<byte> bytes);
    }
}
