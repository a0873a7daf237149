using Common.Hardware.Devices;
using Common.Hardware.Interfaces.Factories;
using Common.Hardware.Interfaces.Drawers;
using Common.Hardware.Interfaces.Messages;
using Common.Hardware.Interfaces.Resources;
using Common.Hardware.Resources;
using Common.Services.Interfaces;
using Common.Utilities;
using System;
using Jaldetia.Common.Utilities;
using Jaldetia.Common.Utilities.Events;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.Helpers;

namespace Common.Hardware.Messages
{
    /// <summary>
    /// Supports posting messages (IMessage instances) to the message router for processing.
    /// </summary>
    /// <remarks>The message router will raise an event when a message has been posted (see <see cref="IMessageRouter.MessageReceived"/>).</remarks>
    public class MessageRouter : IMessageRouter
    {
        /// <inheritdoc/>
        public int TimeoutErrorCount { get; private set; }

        /// <summary>
        /// Turns a received JSON response into a resource; the factory may return null, in which
        /// case no ResourceReceived event is raised.
        /// </summary>
        private readonly IResourceFactory _resourceFactory;
        /// <summary>
        /// Slowest resource-processing time seen so far. A step that exceeds it is logged, and
        /// every faster step lowers it by 0.01 ms, so a later, slightly slower step is logged
        /// again.
        /// </summary>
        private TimeSpan currentMaxProcessTime = new TimeSpan(0);

        public MessageRouter(IResourceFactory resourceFactory)
        {
            if (resourceFactory == null) throw new ArgumentNullException("resourceFactory");
            _resourceFactory = resourceFactory;
            // this is needed because middle tier services need to access this for their own purposes
            InterfaceRepository.Add(typeof(IMessageRouter), this);
        }
        #region Implementation of IMessageRouter

        /// <inheritdoc/>
        public void Post(IMessage message)
        {
            if (message == null) throw new ArgumentNullException("message");
            PostMessage(message);
        }

        /// <inheritdoc/>
        public void PostTimeoutErrorDetected(int errorCount)
        {
            TimeoutErrorCount = errorCount;
            TimeoutErrorDetected.RaiseEvent(this, new TimeoutErrorEventArgs(errorCount));
        }

        #endregion

        #region events

        /// <inheritdoc/>
        public event EventHandler<MessageEventArgs<IMessage>> MessageSent;

        /// <inheritdoc/>
        public event EventHandler<MessageEventArgs<IMessage>> MessageReceived;

        /// <inheritdoc/>
        public event EventHandler<ResourceEventArgs<IResource>> ResourceReceived;

        /// <inheritdoc/>
        public event EventHandler<TimeoutErrorEventArgs> TimeoutErrorDetected;

        /// <inheritdoc/>
        public event EventHandler<MessageEventArgs<IJsonResponseMessage>> AsyncResponseReceived;
        #endregion

        #region Event Handlers
        /// <summary>
        /// A received message is raised as MessageReceived first, then as a resource, then as an
        /// async response, so MessageReceived subscribers always see it before the other two
        /// events. Any other direction raises only MessageSent.
        /// </summary>
        private void PostMessage(IMessage message)
        {
            if (message == null) return;            
            if (message.Direction == MessageDirection.Received)
            {
                MessageReceived.RaiseEvent(this, new MessageEventArgs<IMessage>(message));
                PostResource(message);
                PostAsyncResponse(message);
            }
            else
            {
                MessageSent.RaiseEvent(this, new MessageEventArgs<IMessage>(message));
            }
        }

        /// <summary>
        /// Attempts to create a resource object from the message received from the mainboard and raises the ResourceReceived event for it.
        /// </summary>
        /// <remarks>Nothing is raised if the message cannot be created into a resource object or it is not a response message.</remarks>
        /// <param name="message">The message received from the mainboard that needs to be parsed into the relevant resource type.</param>
        private void PostResource(IMessage message)
        {            
            IJsonResponseMessage response = message as IJsonResponseMessage;
            if (response == null) return;

            // The measured time covers both the factory call and the synchronous ResourceReceived
            // handlers.
            DateTime start = DateTime.Now;

            var resource = _resourceFactory.CreateResource(response);
            
            if (resource != null)
            {
                ResourceReceived.RaiseEvent(this, new ResourceEventArgs<IResource>(resource));
            }

            TimeSpan elapsed = DateTime.Now - start;
            if (currentMaxProcessTime < elapsed)
            {
                currentMaxProcessTime = elapsed;                                
                // Builds a printable preview of the raw message, each byte cast straight to a
                // char. The check after the append lets it hold at most 51 bytes.
                string messagePreview = new string("".ToCharArray());
                int i = 0;
                foreach (byte b in message.Data)
                {
                    messagePreview += ((char)b).ToString();
                    if (++i > 50)
                    {
                        break;
                    }
                }
                
                // Runs only when a new maximum is reached, so a steady stream of equally slow
                // messages is not logged each time.
                Logger.Log(LogLevel.Info, $"--- {resource?.GetType()} {messagePreview} took {elapsed}");
            }
            else
            {
                if (currentMaxProcessTime > TimeSpan.FromMilliseconds(0.0))
                {
                    // Decay step: after 100 faster messages in a row the maximum has dropped by 1
                    // ms. The greater-than-zero check keeps it from falling below zero from a
                    // positive start.
                    currentMaxProcessTime -= TimeSpan.FromMilliseconds(0.01);
                }
            }
        }

        /// <summary>
        /// Posts a message to the AsyncResponseReceived event.
        /// </summary>
        /// <param name="message">The message to pass through to the AsyncResponseReceived event.</param>
        private void PostAsyncResponse(IMessage message)
        {
            IJsonResponseMessage response = message as IJsonResponseMessage;
            if (response == null) return;

            // Only responses whose method is Async are forwarded; other JSON responses stop here.
            if (response.Method == JsonMethod.Async)
            {
                AsyncResponseReceived.RaiseEvent(this, new MessageEventArgs<IJsonResponseMessage>(response));
            }
        }
        #endregion
    }
}
