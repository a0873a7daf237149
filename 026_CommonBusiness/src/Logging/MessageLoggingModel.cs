/*
 * Base for log models fed by an IMessageRouter. The constructor subscribes to the router's sent,
 * received and resource events, and Dispose removes all three subscriptions. The handlers are
 * empty virtual methods, so a subclass overrides only the events it formats and the rest do
 * nothing.
 */
using System;
using Common.Hardware;
using Common.Hardware.Interfaces.Messages;
using Common.Hardware.Interfaces.Resources;
using Common.Hardware.Messages;
using Common.Hardware.Resources;
using Newtonsoft.Json;
using NLog;

namespace Common.Business.Logging
{
    public abstract class MessageLoggingModel : LoggingModel
    {
        private IMessageRouter _messageRouter;

        protected MessageLoggingModel(IMessageRouter messageRouter)
        {
            if (messageRouter == null) throw new ArgumentNullException(nameof(messageRouter));

            this._messageRouter = messageRouter;
            // These delegates bind to the most-derived overrides even though they are created in
            // the base constructor. Events arriving before a subclass constructor body runs
            // therefore already reach the subclass handlers.
            this._messageRouter.MessageSent += MessageRouterOnMessageSent;
            this._messageRouter.MessageReceived += MessageRouterOnMessageReceived;
            this._messageRouter.ResourceReceived += MessageRouterOnResourceReceived;
        }

        protected virtual void MessageRouterOnMessageSent(object sender, MessageEventArgs<IMessage> messageEventArgs)
        {
        }

        protected virtual void MessageRouterOnMessageReceived(object sender, MessageEventArgs<IMessage> e)
        {
        }

        protected virtual void MessageRouterOnResourceReceived(object sender, ResourceEventArgs<IResource> resourceEventArgs)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this._messageRouter != null)
                {
                    // Removing all three handlers stops the router from calling this instance
                    // after disposal.
                    this._messageRouter.MessageSent -= MessageRouterOnMessageSent;
                    this._messageRouter.MessageReceived -= MessageRouterOnMessageReceived;
                    this._messageRouter.ResourceReceived -= MessageRouterOnResourceReceived;
                    this._messageRouter = null;
                }
            }

            base.Dispose(disposing);
        }
    }
}
