/*
 * Message that also reports transfer status, bytes transferred and the expected sequence and
 * total.
 */
namespace Common.Hardware.Interfaces.Messages
{
    public interface IDataManagerMessage : IMessage
    {
        DataTransferStatus Status { get; }
        MessageFormat MessageFormat { get; }
        uint BytesTransferred { get; }
        uint ExpectedSequence { get; }
        uint ExpectedTotal { get; }
    }
}
