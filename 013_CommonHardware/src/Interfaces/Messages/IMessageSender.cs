/*
 * Disposable sender whose Send returns a list of messages rather than one, reporting success and
 * an async id through out parameters; its events cover async responses, firmware updates, invalid
 * packets and response timeouts.
 */
namespace Common.Hardware.Interfaces.Messages
{
    using System;
    using System.Collections.Generic;

    using Common.Hardware.Messages;

    public interface IMessageSender : IDisposable
    {
        IList<IMessage> Send(
            IMessage message,
            out bool isOK,
            out int asyncId);

        event EventHandler<MessageEventArgs<IJsonResponseMessage>> AsyncResponseReceived;
        event EventHandler<FirmwareUpdateEventArgs> FirmwareUpdateEventHandler;
        event EventHandler InvalidPacketReceived;
        event EventHandler JsonResponseTimeoutHandler;
    }
}
