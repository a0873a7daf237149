using System;

namespace Common.Hardware.Messages
{
    /// <summary>
    /// Event data carrying one message.
    /// </summary>
    public class MessageEventArgs<T> : EventArgs
    {
        public MessageEventArgs(T message)
        {
            Message = message;
        }

        public T Message { get; private set; }
    }
}
