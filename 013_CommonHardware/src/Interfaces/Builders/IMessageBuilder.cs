using Common.Hardware.Interfaces.Messages;

namespace Common.Hardware.Interfaces.Builders
{
    // Common interface for all message builders
    internal interface IMessageBuilder
    {
        /// <summary>
        /// True once the appended packets form a complete message that Build can turn into a
        /// message.
        /// </summary>
        bool IsValidMessage { get; }
        bool Append(IPacket packet);
        IMessage Build();
    }
}
