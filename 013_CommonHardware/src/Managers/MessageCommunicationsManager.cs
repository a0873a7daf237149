using Common.Hardware.Devices;
using Common.Hardware.Interfaces.Builders;
using Common.Hardware.Interfaces.Messages;
using Common.Hardware.Messages;
using Jaldetia.Common.Utilities;
using Jaldetia.Common.Utilities.Events;
using Jaldetia.Common.Utilities.Helpers;
using Jaldetia.Common.Utilities.Helpers.Interfaces;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.MVVM;
using Newtonsoft.Json.Linq;
using Jaldetia.Devices.Common;

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;

namespace Common.Hardware.Managers
{
    /// <summary>
    /// Supports managing the communications of messages between mainboard and a software service.
    /// </summary>
    internal class MessageCommunicationsManager : DisposableModelBase, IMessageSender, ILowLatencyMessageSender
    {
        /// <summary>
        /// Represents a low latency message send request.  If the Reply field is null, then
        /// the filtered-for reply has not yet been received {yet|ever}.  Otherwise, the
        /// requested reply is here.
        /// </summary>
        private class LowLatencyReplyHandshake
        {
            /// <summary>
            /// Fields are volatile because the USB receive thread writes Reply while the sending
            /// thread polls and reads it.
            /// </summary>
            private volatile string _filter;
            private AutoResetEvent _RelpyEvent;
            private volatile IMessage _reply;

            /// <summary>
            /// Gets the reply filter.
            /// </summary>
            public string Filter { get { return _filter; } }

            /// <summary>
            /// Gets or sets the message received (reply) to the low latency send.
            /// </summary>
            public IMessage Reply
            {
                get { return _reply; }
                set
                {
                    // The first reply wins. Later matches for the same handshake are dropped, so
                    // the waiter never sees its reply swapped out.
                    if (_reply != null) return; //silently refuse to reset, since we've moved on anyway this point
                    _reply = value;
                    // The barrier makes the reply visible before the event is signalled, so a
                    // woken waiter reads it as non-null.
                    Thread.MemoryBarrier();
                    _RelpyEvent.Set();
                }
            }

            /// <summary>
            /// Initializes a new low latency reply handshake.
            /// </summary>
            /// <param name="filter"></param>
            public LowLatencyReplyHandshake(string filter)
            {
                _filter = filter;
                _RelpyEvent = new AutoResetEvent(false);
                _reply = null;
            }

            /// <summary>
            /// Waits for a response.  This is a temporary function.  In the next phase of
            /// low latency messaging, we will make LowLatencySend fully asynchronous, as
            /// the client already is (the FPGA).
            /// </summary>
            public bool AwaitReply
            {
                // Each read blocks for up to 200 ms, and reading it consumes the auto-reset
                // signal. A second read after a success waits again.
                get { return _RelpyEvent.WaitOne(200); }
            }
        }

        private readonly IPollingUsbDevice _device;
        private readonly IMessageRouter _messageRouter;
        private readonly BlockingCollection<IMessage> _messages;
        private readonly TimeSpan _responseTimeout;
        private readonly object _sendLock;
        private readonly object _lowLatencySendLock;
        private readonly IPacketBuilder _packetBuilder;
        private readonly IMessageBuilder _messageBuilder;
        private IDataQueue<IMessage> _routerMessageQueue;
        private int _timeoutErrorCount;
        /// <summary>
        /// Holds the single low-latency request in flight, or null. The receive thread reads it
        /// without taking a lock.
        /// </summary>
        private volatile LowLatencyReplyHandshake _lowLatencyHandshake;

        /// <summary>
        /// Number of packets in the last message sent. UpdateProgress compares against it.
        /// </summary>
        private uint _packetsCount;

        /// <summary>
        /// Initializes a new instance of the MessageCommunicationsManager class.
        /// </summary>
        /// <param name="device">A polling USB device informs when data is available (<see cref="IPollingUsbDevice.DataAvailable"/>) from or written to the device.</param>
        /// <param name="messageRouter">The message router used to post messages to other components for processing.</param>
        /// <param name="packetBuilder">The builder used to construct message packets.</param>
        /// <param name="messageBuilder">The builder used to construct messages.</param>
        /// <param name="messageQueue">The data queue to support resource message processing.</param>
        /// <param name="responseTimeout">The time out used to give the mainboard enough time to respond to a message.</param>
        public MessageCommunicationsManager(IPollingUsbDevice device,
            IMessageRouter messageRouter,
            IPacketBuilder packetBuilder,
            IMessageBuilder messageBuilder,
            IDataQueue<IMessage> messageQueue,
            TimeSpan responseTimeout)
        {
            if (device == null) throw new ArgumentNullException("device");
            if (messageRouter == null) throw new ArgumentNullException("messageRouter");
            if (packetBuilder == null) throw new ArgumentNullException("packetBuilder");
            if (messageBuilder == null) throw new ArgumentNullException("messageBuilder");
            if (messageQueue == null) throw new ArgumentNullException("messageQueue");

            _messageBuilder = messageBuilder;
            _packetBuilder = packetBuilder;

            _device = device;
            _device.DataAvailable += OnDeviceDataAvailable;

            _routerMessageQueue = messageQueue;
            _routerMessageQueue.DataReady += OnRouterMessageQueueDataReady;
            // The queue is started here so messages added by SendMessage and the receive handler
            // reach the router straight away.
            _routerMessageQueue.Start();

            _messageRouter = messageRouter;
            _messageRouter.AsyncResponseReceived += OnAsyncResponseReceived;

            _sendLock = new object();
            _lowLatencySendLock = new object();
            _messages = new BlockingCollection<IMessage>();
            _responseTimeout = responseTimeout;
            _lowLatencyHandshake = null;
        }

        #region Implementation of IMessageSender

        /// <inheritdoc/>
        public IList<IMessage> Send(IMessage message, out bool isOK, out int asyncId)
        {
            // The send lock serialises whole request and response exchanges. The shared _messages
            // collection is cleared and drained per call, so two concurrent sends would steal each
            // other's replies.
            ThrowOnDisposed();

            lock (_sendLock)
            {
                // start receiving messages
                StartListeningForMessages();

                // The message is queued to the router as Sent before any packet is written.
                // MessageSent can therefore fire even when the write fails.
                isOK = SendMessage(message);
                if (!isOK) {
                    Logger.Log(LogLevel.Error, "Cannot send message to main board.");
                    asyncId = -1;
                    return new List<IMessage>();
                }

                // now block until a message has been received from the mainboard
                return WaitForResponses(message, out asyncId);
            }
        }

        /// <inheritdoc/>
        public event EventHandler<MessageEventArgs<IJsonResponseMessage>> AsyncResponseReceived;

        /// <inheritdoc/>
        public event EventHandler<FirmwareUpdateEventArgs> FirmwareUpdateEventHandler;

        /// <inheritdoc/>
        public event EventHandler InvalidPacketReceived;

        /// <inheritdoc/>
        public event EventHandler JsonResponseTimeoutHandler;
        #endregion

        #region ILowLatencyMessageSender

        /// <summary>
        /// Transmits a very low latency message and returns the resulting reply received
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public IMessage LowLatencySend(IMessage message, string filter)
        {
            // The outer lock allows only one low-latency request at a time, because there is just
            // one handshake slot.
            lock (_lowLatencySendLock)
            {
                var handshake = new LowLatencyReplyHandshake(filter);
                // The handshake is published before the message is sent, so a reply arriving right
                // after the write still finds it.
                _lowLatencyHandshake = handshake;
                Thread.MemoryBarrier();

                // Takes the normal send lock only for the write. It can therefore wait behind a
                // Send that is blocked on its own response timeout.
                bool sent;
                lock (_sendLock)
                    sent = SendMessage(message);
                if (!sent)
                {
                    Logger.Log(LogLevel.Error, "Cannot send low latency message to main board.");
                    _lowLatencyHandshake = null;
                    Thread.MemoryBarrier();
                    return default(IMessage);
                }

                var replyValid = false;
                var startTime = DateTime.Now;
                // Loops in 200 ms waits while the device reports connected, until the response
                // timeout passes with no matching reply.
                while (true)
                {
                    if (handshake.AwaitReply)
                    {
                        replyValid = true;
                        break;
                    }
                    // Note, this is a temporary fix - see Phase +2
                    // In Phase 0, we want to investigate further about latency.
                    else if (_device?.IsConnected != true || DateTime.Now.Subtract(startTime) > _responseTimeout)
                    {
                        replyValid = false;
                        break;
                    }  
                }

                // Clears the slot so later incoming messages are no longer matched against this
                // filter.
                _lowLatencyHandshake = null;
                Thread.MemoryBarrier();
                return replyValid ? handshake.Reply : default(IMessage);
            }
        }

        #endregion

        #region IDisposable

        /// <summary>
        /// Use this method to do the actual disposal of resources (both managed and unmanaged).
        /// </summary>
        /// <param name="disposing">An indicator whether to dispose of managed resources or not</param>
        /// <remarks>
        /// This is a base class implementation for <see cref="DisposableModelBase.Dispose(bool)"/>.  Derived classes doing
        /// resource cleanup should override this method, do any cleanup of resources not found in this base class, and call
        /// this base class method.</remarks>
        /// 
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Event handlers are detached after _messages is disposed. A packet arriving in
                // that window can hit the disposed collection, and the catch in
                // OnDeviceDataAvailable logs it.
                _messages.Dispose();
                _device.DataAvailable -= OnDeviceDataAvailable;

                _routerMessageQueue.DataReady -= OnRouterMessageQueueDataReady;
                _routerMessageQueue.Dispose();
                _routerMessageQueue = null;

                _messageRouter.AsyncResponseReceived -= OnAsyncResponseReceived;
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Event Handlers

        private void OnRouterMessageQueueDataReady(object sender, Jaldetia.Common.Utilities.Helpers.DataEventArgs<IMessage> e)
        {
            // Forwards messages in the order the queue hands them over, both outgoing and
            // incoming.
            foreach (var message in e.Data)
            {
                _messageRouter.Post(message);
            }
        }

        /// <remarks>Exceptions will be thrown if the operation fails.</remarks>
        /// <param name="message">The message to send to the mainboard</param>
        private bool SendMessage(IMessage message)
        {
            if (message == null) throw new ArgumentNullException("message");

            IList<IPacket> packets = message.ToPackets();
            // An empty message is rejected before anything is queued or written.
            if (!packets.Any()) throw new InvalidOperationException("Cannot write a message with no packets.");

            _routerMessageQueue.Add(message);

            // Computed but not used further on.
            bool hasFwBeenUploaded = packets.Count > 3 && packets[3].Format == MessageFormat.Firmware;
            _packetsCount = (uint)packets.Count;
            // Packets are written in order. The first refused write stops the send and returns
            // false, and the remaining packets are not sent.
            foreach (var packetBytes in packets.Select(packet => packet.ToBytes()))
            {
                try
                {
                    var packetPassed = _device.Write(packetBytes);
                    if (!packetPassed)
                        return false;
                }
                catch (Exception ex)
                {
                    Logger.Log(LogLevel.Error, "Error sending message to the main board device");
                    Logger.Log(ex);
                    // The exception is rethrown after logging, so Send surfaces a device error as
                    // an exception, not as isOK == false.
                    throw;
                }
            }

            return true;
        }

        private void UpdateProgress(int index)
        {
            // Only the last packet index counts, so this raises only the Completed event with 100
            // percent.
            if (index == _packetsCount - 1)
            {
                FirmwareUpdateEventHandler.RaiseEvent(this, new FirmwareUpdateEventArgs(FirmwareImageType.MainboardFwPlusFpga, FirmwareUpdateEventType.Completed, 100));
            }
        }

        /// <summary>
        /// Prepares the manager to listen for messages.
        /// </summary>
        private void StartListeningForMessages()
        {
            // get ready to start receiving messages 
            _messages.Clear();
        }

        private void HandleLowLatencyHandshake(LowLatencyReplyHandshake handshake, IMessage message)
        {
            // A handshake that already has a reply is skipped, so only the first matching message
            // can fill it.
            if (handshake == null || handshake.Reply != null)
                return;

            // Note that cross thread invocation of the Contains method is safe here,
            // as the filter string does not change: it's constant through one handshake.
            if (Encoding.ASCII.GetString(message.Data.ToArray()).Contains(handshake.Filter))
                handshake.Reply = message;
        }


        /// <summary>
        /// Called by the PollingUsbDevice when a packet has arrived. This method reassembles the packets into a message
        /// and posts the message to the message queue.
        /// </summary>
        /// <param name="sender">The sending IPollingUsbDevice.</param>
        /// <param name="e">The new DataEventArgs object, containing the new packet of data</param>
        private void OnDeviceDataAvailable(object sender, DataEventArgs e)
        {
            // parse the packet and then append it to the message. 
            IPacket packet = _packetBuilder.Build(e.Data);
            // The builder may return null for data it cannot parse; such data is ignored.
            if (packet == null) return;

            // notify the packet could not be appended
            if (_messageBuilder.Append(packet) == false)
            {
                // A packet that cannot be appended is reported, but processing goes on. The
                // builder's state decides whether a message is complete.
                InvalidPacketReceived?.RaiseEvent(this);
            }

            // don't bother going any further if the message is incomplete
            if (_messageBuilder.IsValidMessage == false) return;

            // if we get this far then we have a complete message.
            try
            {
                // now build the message into a new message object and add it to the message collection
                var message = _messageBuilder.Build();

                // events for low latency messages, if any
                HandleLowLatencyHandshake(_lowLatencyHandshake, message);

                // Every complete incoming message goes both to the waiting Send and to the router.
                // The same message can be a low-latency reply as well.
                _messages.Add(message);

                _routerMessageQueue.Add(message);
            }
            catch (Exception ex)
            {
                // if error happens while device is powered off, an exception is thrown here
                if (_messageBuilder == null || _messages == null || _routerMessageQueue == null)
                    Logger.Log(LogLevel.Warn, "Main board is uninitialized"); // this will happen on power off, so don't treat it as an error message
                else
                    Logger.Log(LogLevel.Error, $"Error - {ex}");
            }

        }

        /// <summary>
        /// Collects messages from the mainboard until the response timeout and checks for the response message to the message that was sent (the sentMessageId).
        /// </summary>
        /// <param name="sentMessage">The message that was originally sent.</param>
        private IList<IMessage> WaitForResponses(IMessage sentMessage, out int asyncId)
        {
            // Stays -1 unless a matching non-Async JSON response carries a positive async id.
            asyncId = -1;
            var isWaitingForResponse = true;

            var usbResponseReceived = false;
            var jsonResponseReceived = false;
            var startTime = DateTime.Now;

            var isJsonMessage = IsJsonMessage(sentMessage);

            //Wait for duration to receive packets till response timeout is reached
            var timeout = isJsonMessage ? TimeSpan.FromMilliseconds(_responseTimeout.TotalMilliseconds * 2) : _responseTimeout;

            var responseMessages = new List<IMessage>();

            while (isWaitingForResponse)
            {
                IMessage message;
                // Each take waits up to the base timeout, not the remaining time. The loop can run
                // past the total timeout by up to one base timeout.
                var couldTakeMessage = _messages.TryTake(out message, _responseTimeout);
                if (couldTakeMessage)
                {
                    // an exception or denial response is still classified as an acknowledgement response as it is sent back from
                    // the mainboard either on its own receiving thread of the USB port orle package.
                    //
                    // a json response is the response from a json resource (e.g. Drawer) that has been parsed along with 
                    // any returned data. the response is sent back from the mainboard le package on its main thread.

                    if (!usbResponseReceived && IsAckResponse(message, sentMessage))
                    {
                        usbResponseReceived = true;
                        responseMessages.Add(message);
                    }
                    else if (isJsonMessage && IsJsonResponse(message, sentMessage))
                    {
                        jsonResponseReceived = true;
                        responseMessages.Add(message);

                        // If returned, get the Async id if returned
                        var jsonResponse = message as IJsonResponseMessage;
                        // Only responses flagged Async with a positive id are used. A later match
                        // overwrites an earlier id.
                        if (jsonResponse != null && jsonResponse.Async && jsonResponse.AsyncId > 0 && (jsonResponse.Method != JsonMethod.Async)) //The packet containing the id is not the 'async' packet
                        {
                            asyncId = jsonResponse.AsyncId;
                        }
                    }
                }

                //Is false only if we are waiting for json response and we didn't receive it
                //and usbResponse has been received
                isWaitingForResponse = isJsonMessage
                    ? !usbResponseReceived || !jsonResponseReceived
                    : !usbResponseReceived;

                // messages failed to return within the response timeout [or 2 times that for a json message]
                if (DateTime.Now.Subtract(startTime).TotalMilliseconds > timeout.TotalMilliseconds)
                {
                    if (isJsonMessage)
                    {
                        if (!(usbResponseReceived && jsonResponseReceived))
                        {
                            var jsonRequest = sentMessage as IJsonRequestMessage;
                            if (jsonRequest != null)
                            {
                                // The counter only grows for the manager's lifetime and is
                                // published to the router as the running total.
                                _timeoutErrorCount++;

                                byte[] bt = sentMessage.Data.ToArray();
                                string messageStr = Encoding.Default.GetString(bt);

                                Logger.Log(LogLevel.Warn, $"Failed to get a json reponse to a json resource = {jsonRequest.Resource}, action = {jsonRequest.Action},  usbResponse = {usbResponseReceived}, jsonResponse = {jsonResponseReceived}, sentMessage = {sentMessage}, messageStr = {messageStr}, TimeoutId: {_timeoutErrorCount} ");

                                _messageRouter.PostTimeoutErrorDetected(_timeoutErrorCount);
                            }
                            else
                            {
                                _timeoutErrorCount++;

                                byte[] bt = sentMessage.Data.ToArray();
                                string messageStr = Encoding.Default.GetString(bt);

                                Logger.Log(LogLevel.Warn, $"Failed to get a json reponse to a json sentMessage {sentMessage}.  Got usb response = {usbResponseReceived}, got json response = {jsonResponseReceived} TimeoutId: {_timeoutErrorCount} messageStr: {messageStr} ");
                                _messageRouter.PostTimeoutErrorDetected(_timeoutErrorCount);
                            }
                        }
                    }
                    else
                    {
                        if (!usbResponseReceived)
                        {
                            byte[] bt = sentMessage.Data.ToArray();
                            string messageStr = Encoding.Default.GetString(bt);

                            Logger.Log(LogLevel.Warn, "Failed to get a data manager transfer reponse to sentMessage " + sentMessage + " string: " + messageStr);
                        }
                    }
                    // Raised whenever the total timeout passes, for non-JSON messages as well and
                    // even when every response came in.
                    JsonResponseTimeoutHandler?.RaiseEvent(this);
                    isWaitingForResponse = false;
                }
            }
            // Can be partial or empty on timeout. Callers must inspect the contents, because isOK
            // only reflects the write.
            return responseMessages;
        }

        /// <summary>
        /// Handles an async response message received by the <see cref="IMessageRouter"/> add raises the
        /// async response event to alert any listerners of the response.
        /// </summary>
        /// <param name="sender">A reference to the message router that raised the async response event.</param>
        /// <param name="e">An <code>MessageEventArgs&lt;T&gt;</code> whose <code>Data</code> property will contain
        /// the async response message itself.</param>
        private void OnAsyncResponseReceived(object sender, MessageEventArgs<IJsonResponseMessage> e)
        {
            AsyncResponseReceived.RaiseEvent(this, e);
        }

        #endregion

        #region Helper Methods

        private static bool IsJsonResponse(IMessage responseMessage, IMessage requestMessage)
        {
            var jsonResponse = responseMessage as IJsonResponseMessage;
            if (jsonResponse == null) return false;

            var jsonRequest = requestMessage as IJsonRequestMessage;
            if (jsonRequest != null)
            {
                // Method is compared by its description text, the same form the untyped JSON
                // branch below uses.
                return ((jsonResponse.Resource == jsonRequest.Resource) &&
                        (jsonResponse.Action == jsonRequest.Action) &&
                        (jsonResponse.Method.ToDescription() == jsonRequest.Method.ToDescription()));
            }
            else
            {
                var jsonMessage = requestMessage as IJsonMessage;
                if (jsonMessage != null)
                {
                    JObject jsonObject = jsonMessage.JObject;
                    // A request missing any of resource, action or method can never be matched, so
                    // its wait always runs to timeout.
                    if ((jsonObject["resource"] != null) && (jsonObject["action"] != null) && (jsonObject["method"] != null))
                    {
                        return ((jsonResponse.Resource == (string)jsonObject["resource"]) &&
                            (jsonResponse.Action == (string)jsonObject["action"]) &&
                            (jsonResponse.Method.ToDescription() == (string)jsonObject["method"]));
                    }
                }
                return false;
            }
        }

        private static bool IsJsonMessage(IMessage message)
        {
            if (message.Format == MessageFormat.Json)
            {
                var jsonRequestMessage = message as IJsonRequestMessage;
                // A utils/reset POST is treated as non-JSON, so only the acknowledgement is
                // awaited. The board is not expected to send a JSON reply before resetting.
                if ((jsonRequestMessage != null) && (IsResetRequest(jsonRequestMessage))) return false;
                return true;
            }

            return false;
        }

        private static bool IsResetRequest(IJsonRequestMessage requestMessage)
        {
            return (requestMessage.Resource == "utils" &&
                    requestMessage.Action == "reset" &&
                    requestMessage.Method == JsonMethod.Post);
        }

        private static bool IsAckResponse(IMessage response, IMessage request)
        {
            // An acknowledgement is a DataManager message that names the format of the request it
            // answers.
            if (response.Format != MessageFormat.DataManager) return false;

            var dataManager = response as IDataManagerMessage;
            return dataManager != null && dataManager.MessageFormat == request.Format;
        }

        #endregion
    }

#if false // Common.Hardware.FirmwareUpdateEventType is the copy that is built.
    /// <summary>
    /// Indicates the firmware update event type being triggered.
    /// </summary>
    public enum FirmwareUpdateEventType
    {
        /// <summary>
        /// Firmware update completed event.
        /// </summary>
        Completed,

        /// <summary>
        /// Firmware update progress event.
        /// </summary>
        Update,
        /// <summary>
        /// Firmware Reset event.
        /// </summary>
        Reset
    }
#endif
}
