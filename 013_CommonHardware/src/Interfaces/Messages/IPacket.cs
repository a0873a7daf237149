/*
 * One packet of a message: format, sequence and total, payload bytes and serialized form.
 */
using System.Collections.Generic;

namespace Common.Hardware.Interfaces.Messages
{
    public interface IPacket
    {
        MessageFormat Format { get; }
        int Sequence { get; }
        int Total { get; }
        /// <summary>
        /// As a byte, Size can hold at most 255.
        /// </summary>
        byte Size { get; }
        IList<byte> Data { get; }
        IList<byte> ToBytes();
    }
}
