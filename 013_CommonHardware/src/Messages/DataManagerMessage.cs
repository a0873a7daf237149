using System;
using System.Collections.Generic;
using System.Linq;
using Common.Hardware.Interfaces.Messages;

namespace Common.Hardware.Messages
{
    /// <summary>
    /// The board's transfer report: four big-endian words (status, bytes transferred, expected
    /// sequence, expected total) and the format byte of the message it answers.
    /// </summary>
    public class DataManagerMessage : Message, IDataManagerMessage
    {
        public DataManagerMessage(MessageDirection direction, IList<byte> data)
            : base(MessageFormat.Manager, direction, data)
        {
            Status = (DataTransferStatus)ReadWord(0);
            BytesTransferred = ReadWord(1);
            ExpectedSequence = ReadWord(2);
            ExpectedTotal = ReadWord(3);
            MessageFormat = (MessageFormat)data[16];
        }

        public DataTransferStatus Status { get; private set; }

        public MessageFormat MessageFormat { get; private set; }

        public uint BytesTransferred { get; private set; }

        public uint ExpectedSequence { get; private set; }

        public uint ExpectedTotal { get; private set; }

        private uint ReadWord(int index)
        {
            return BitConverter.ToUInt32(Data.Skip(index * 4).Take(4).Reverse().ToArray(), 0);
        }
    }
}
