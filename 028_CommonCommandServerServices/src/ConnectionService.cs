/*
 * Exposes the client-connection monitor over gRPC. Handshake and Disconnect raise or lower the
 * connected-client count, GetNumClientsConnected reads it, and PropertyChangedSubscribe streams
 * changes of that count to a client. A stream stays open until the client cancels or Dispose
 * cancels the shared token source. Monitor events are forwarded through a StreamWriterWrapper
 * bound to a linked token, so either cancellation path stops the writer.
 */
using GalleNo;
using Grpc.Core;
using Jaldetia.Common.Utilities.Logging;
using System;
using System.Threading;
using System.Threading.Tasks;
using Common.Protos.Utilities;
using Common.Services;
using Common.Services.Interfaces;

namespace Common.CommandServer.Services
{
    public class ConnectionService : GalleNo.ConnectionService.ConnectionServiceBase
    {
        /// <summary>
        /// The monitor is shared with the command adapter created in the same Initialize call; this
        /// class only forwards calls and events to it.
        /// </summary>
        private IMonitorClientConnections _clientConnectionMonitor;
        /// <summary>
        /// Service-wide token source. Cancelling it in Dispose ends every open subscription at
        /// once.
        /// </summary>
        private readonly CancellationTokenSource _cancellationTokenSource;

        public ConnectionService(IMonitorClientConnections clientConnectionMonitor)
        {
            // The monitor is required, because every RPC here dereferences it.
            if (clientConnectionMonitor == null)
                throw new ArgumentNullException(nameof(clientConnectionMonitor));

            _clientConnectionMonitor = clientConnectionMonitor;

            _cancellationTokenSource = new CancellationTokenSource();
        }

        #region Connection commands
        public override Task<VoidMessage> Handshake(VoidMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Details, "GRPC Received Connection_Handshake command");

            // Each handshake adds one client. Nothing here pairs it with Disconnect, so a client
            // that never disconnects leaves the count raised.
            _clientConnectionMonitor.IncrementClientConnections();
            return Task.FromResult(new VoidMessage());
        }

        public override Task<VoidMessage> Disconnect(VoidMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Details, "GRPC Received Connection_Disconnect command");

            _clientConnectionMonitor.DecrementClientConnections();
            return Task.FromResult(new VoidMessage());
        }

        public override Task<IntMessage> GetNumClientsConnected(VoidMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Details, "GRPC Connection_GetNumClientsConnected");


            return Task.FromResult(new IntMessage { Message = _clientConnectionMonitor.NumClientsConnected });
        }

        /// <summary>
        /// Turns a token into a task that completes when the token is cancelled. If the token is
        /// already cancelled, Register runs the callback at once and the task completes
        /// immediately.
        /// </summary>
        private static Task AwaitCancellation(CancellationToken token)
        {
            var completion = new TaskCompletionSource<object>();
            token.Register(() => completion.SetResult(null));
            return completion.Task;
        }
        /// <summary>
        /// Long-lived server-streaming call that returns only after the client or the service
        /// cancels.
        /// </summary>
        public override async Task PropertyChangedSubscribe(VoidMessage request, IServerStreamWriter<PropertyChangedResponseMessage> responseStream, ServerCallContext context)
        {
            // Linking the client's call token with the service-wide token means either source can
            // end the wait below.
            using (var linkedCancellationToken = CancellationTokenSource.CreateLinkedTokenSource(context.CancellationToken, _cancellationTokenSource.Token))
            {
                var streamWriterWrapper = new StreamWriterWrapper<PropertyChangedResponseMessage>(responseStream, linkedCancellationToken.Token);

                // Handler for Connection_PropertyChanged.
                EventHandler<PropertyChangedWithValueEventArgs> handlerWithValuePropertyChanged = async (sender, args) => await WritePropertyChangedAsync(streamWriterWrapper, args.PropertyName, args.Value);

                // Subscribing to Connection_PropertyChanged.
                _clientConnectionMonitor.WithValuePropertyChanged += handlerWithValuePropertyChanged;
                Logger.Log(LogLevel.Details, $"GRPC  Connection_PropertyChangedSubscription started.");

                // Start reading queued write tasks from queue.
                var writeResponsesToStreamTask = streamWriterWrapper.WriteMessageSafe("Connection", linkedCancellationToken.Token);

                // Block until subscription is cancelled.
                await AwaitCancellation(linkedCancellationToken.Token).ConfigureAwait(false);

                // Unsubscribing from Connection_PropertyChanged.
                _clientConnectionMonitor.WithValuePropertyChanged -= handlerWithValuePropertyChanged;
                Logger.Log(LogLevel.Details, $"GRPC Connection_PropertyChangedSubscription finished.");

                // Check the cancellation source to identify why the connection terminated.
                if (context.CancellationToken.IsCancellationRequested)
                    Logger.Log(LogLevel.Details, $"GRPC Connection_PropertyChangedSubscription - Subscription finished by gRPC client");
                else if (_cancellationTokenSource.Token.IsCancellationRequested)
                    Logger.Log(LogLevel.Details, $"GRPC Connection_PropertyChangedSubscription - Subscription finished, because gRPC service terminated");
            }
        }

        /// <summary>
        /// Maps a changed property to a typed message. Only NumClientsConnected is forwarded, as
        /// IntValue; any other name falls through the switch and writes nothing.
        /// </summary>
        private async Task WritePropertyChangedAsync(StreamWriterWrapper<PropertyChangedResponseMessage> responseStream, string propertyName, object value)
        {
            try
            {
                switch (propertyName)
                {
                    case nameof(_clientConnectionMonitor.NumClientsConnected):
                        // The value arrives boxed as object. A non-int value throws
                        // InvalidCastException, which the catch logs instead of letting it escape
                        // the async event handler.
                        await responseStream.WriteAsync(new PropertyChangedResponseMessage { PropertyName = propertyName, IntValue = (int)value });
                        break;

                }
            }
            catch (Exception e)
            {
                Logger.Log(LogLevel.Error, "GRPC Error: failed to write Connection_PropertyChanged message to gRPC client: " + e.Message);
            }
        }
        #endregion Connection commands
        /// <summary>
        /// Cancels open subscriptions only; the monitor itself is left untouched.
        /// </summary>
        public void Dispose()
        {
            _cancellationTokenSource.Cancel();
        }

    }
}
