/*
 * Contract with two posting methods, one for messages and one for timeout error counts, and five
 * events covering sent and received messages, received resources, async responses and detected
 * timeout errors.
 */
using System;

using Common.Hardware.Interfaces.Resources;
using Common.Hardware.Messages;
using Common.Hardware.Resources;

using Newtonsoft.Json.Linq;

namespace Common.Hardware.Interfaces.Messages
{
    public interface IMessageRouter
    {
        void Post(IMessage message);
        void PostTimeoutErrorDetected(int errorCount);
        event EventHandler<MessageEventArgs<IMessage>> MessageSent;
        event EventHandler<MessageEventArgs<IMessage>> MessageReceived;
        event EventHandler<ResourceEventArgs<IResource>> ResourceReceived;
        event EventHandler<MessageEventArgs<IJsonResponseMessage>> AsyncResponseReceived;
        event EventHandler<TimeoutErrorEventArgs> TimeoutErrorDetected;
        int TimeoutErrorCount { get; }
    }
}
