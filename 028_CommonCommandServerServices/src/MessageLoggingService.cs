/*
 * Streams text from several logging models to gRPC clients, tagging each message with its LogType.
 * GetLogTypes reports which types exist by returning the dictionary keys as unsigned numbers,
 * using the same cast that tags streamed messages. MessageReadySubscribe attaches one handler per
 * model to its MessageReady event. Each handler writes through a StreamWriterWrapper. The method
 * then blocks until the client cancels or Dispose fires the shared token source, and detaches its
 * handlers. That token source is the only state shared across calls, so one Dispose ends every
 * open subscription.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Common.Business;
using Common.Business.Interfaces.Logging;
using Common.Protos.Utilities;
using Common.Utilities;
using Grpc.Core;
using Google.Protobuf.Collections;
using Jaldetia.Common.Utilities.Logging;
using GalleNo;
using static Common.CommandServer.Utilities.ClassToMessage;

namespace Common.CommandServer.Services
{
    public class MessageLoggingService : GalleNo.MessageLoggingService.MessageLoggingServiceBase
    {
        /// <summary>
        /// Shared by all subscriptions and cancelled only in Dispose.
        /// </summary>
        private readonly CancellationTokenSource _cancellationTokenSource;
        private IDictionary<LogType, IMessageLoggingModel> _loggingModels;

        public MessageLoggingService(IDictionary<LogType, IMessageLoggingModel> loggingModels)
        {
            if (loggingModels == null) { throw new ArgumentNullException(nameof(loggingModels)); }

            _loggingModels = loggingModels;
            _cancellationTokenSource = new CancellationTokenSource();
        }

        public override Task<VoidMessage> Handshake(VoidMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Debug, "GRPC Received MessageLogging_Handshake command");

            return Task.FromResult(new VoidMessage());
        }

        public override Task<UintArrayMessage> GetLogTypes(VoidMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Debug, "GRPC Received GetLogTypes command");

            // Casting the enum gives the client its underlying numbers, matching the LogType
            // values put on streamed messages.
            var logTypes = _loggingModels.Keys?.Select(key => (uint)key).ToArray();
            var message = BuildUintArrayMessage(logTypes);

            return Task.FromResult(message);
        }

        /// <summary>
        /// Bridges a token to an awaitable task: the task completes when the token is cancelled, or
        /// immediately if it already was, because Register then runs the callback at once.
        /// </summary>
        private static Task AwaitCancellation(CancellationToken token)
        {
            var completion = new TaskCompletionSource<object>();
            token.Register(() => completion.SetResult(null));
            return completion.Task;
        }

        public override async Task MessageReadySubscribe(VoidMessage request,
            IServerStreamWriter<LogResponseMessage> responseStream,
            ServerCallContext context)
        {
            // Fires when either the client's call token or the service-wide token is cancelled;
            // `using` disposes the linked source when the method returns.
            using var linkedCancellationToken =
                CancellationTokenSource.CreateLinkedTokenSource(context.CancellationToken, _cancellationTokenSource.Token);
   
            var streamWriterWrapper = new StreamWriterWrapper<LogResponseMessage>(responseStream, linkedCancellationToken.Token);

            var eventHandlersPerLoggingModel = new Dictionary<LogType, EventHandler<string>>();
            foreach (var logType in _loggingModels.Keys)
            {
                // Each closure captures its own logType, because the foreach variable is fresh per
                // iteration. The delegate is async void, which is why WriteMessageReadyAsync
                // catches its own exceptions.
                eventHandlersPerLoggingModel[logType] = async delegate (object sender, string message)
                { await WriteMessageReadyAsync(streamWriterWrapper, logType, message); };
            }

            // Keeping the delegates in a dictionary matters because `-=` only removes the same
            // delegate instance that was added.
            foreach (var key in _loggingModels.Keys)
                _loggingModels[key].MessageReady += eventHandlersPerLoggingModel[key];

            Logger.Log(LogLevel.Debug, $"GRPC MessageLogging_MessageReadySubscribe started.");

            // Not awaited; the method waits on cancellation instead, and this write loop is bound
            // to the same linked token.
            var writeResponsesToStreamTask = streamWriterWrapper.WriteMessageSafe("MessageLogging", linkedCancellationToken.Token);

            await AwaitCancellation(linkedCancellationToken.Token).ConfigureAwait(false);

            // Detaching after cancellation stops the models from pushing messages into a stream
            // whose call has ended.
            foreach (var key in _loggingModels.Keys)
                _loggingModels[key].MessageReady -= eventHandlersPerLoggingModel[key];

            Logger.Log(LogLevel.Debug, $"GRPC MessageLogging_MessageReadySubscribe finished.");

            // The client token is checked first, so if both sources fired, the end is reported as
            // client-initiated.
            if (context.CancellationToken.IsCancellationRequested)
                Logger.Log(LogLevel.Debug, $"GRPC MessageLogging_MessageReadySubscribe - Subscription finished by gRPC client");
            else if (_cancellationTokenSource.Token.IsCancellationRequested)
                Logger.Log(LogLevel.Debug, $"GRPC MessageLogging_MessageReadySubscribe - Subscription finished, because gRPC service terminated");
        }

        /// <summary>
        /// Errors are only logged: this runs from an async void event handler, so a rethrown
        /// exception could not be caught by whoever raised MessageReady.
        /// </summary>
        private async Task WriteMessageReadyAsync(StreamWriterWrapper<LogResponseMessage> responseStream, LogType logType, string message)
        {
            try
            {
                await responseStream.WriteAsync(new LogResponseMessage { LogType = (uint)logType, Message = message });
            }
            catch (Exception e)
            {
                Logger.Log(LogLevel.Error, $"GRPC Error: failed to write MessageLogging_MessageReady message to gRPC client: {e.Message}");
            }
        }

        /// <summary>
        /// Cancelling the shared source releases every pending MessageReadySubscribe call at once.
        /// </summary>
        public void Dispose()
        {
            _cancellationTokenSource.Cancel();
        }
    }
}
