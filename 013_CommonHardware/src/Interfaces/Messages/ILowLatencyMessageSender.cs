/*
 * Sends one message along with a reply filter string and returns a single message.
 */
namespace Common.Hardware.Interfaces.Messages
{
    public interface ILowLatencyMessageSender
    {
        IMessage LowLatencySend(IMessage message, string replyFilter);
    }
}
