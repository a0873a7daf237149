/*
 * Base for log models that hand out finished text lines through the MessageReady event.
 */
using Common.Business.Interfaces.Logging;
using Jaldetia.Common.Utilities.MVVM;
using System;

namespace Common.Business.Logging
{
    public abstract class LoggingModel : DisposableModelBase, IMessageLoggingModel
    {
        public event EventHandler<string> MessageReady;

        protected void NotifyMessageReady(string message)
        {
            // Copying the delegate first means a handler removed on another thread between the
            // check and the call cannot cause a null invocation.
            EventHandler<string> handler = MessageReady;
            handler?.Invoke(this, message);
        }
    }
}
