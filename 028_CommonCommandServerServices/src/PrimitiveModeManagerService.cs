/*
 * Exposes a primitive-mode manager over gRPC. Unary calls query or change the mode, and one
 * server-streaming subscription pushes Status changes to the client. The subscription attaches a
 * handler to the manager's WithValuePropertyChanged event and forwards matching events through
 * WritePropertyChangedAsync into a StreamWriterWrapper. It stays open until a linked token fires;
 * that token combines the client's call token with this instance's own CancellationTokenSource,
 * which Dispose cancels. Disposing therefore ends every open subscription of the instance.
 */
using Common.Utilities;
using Grpc.Core;
using Jaldetia.Common.Utilities.Logging;
using System;
using System.Threading;
using System.Threading.Tasks;
using GalleNo;
using Common.Business.Interfaces.Managers;
using Common.Protos.Utilities;
using Common.Services;

namespace Common.CommandServer.Services
{
    public class PrimitiveModeManagerService : GalleNo.PrimitiveModeManagerService.PrimitiveModeManagerServiceBase
    {
        /// <summary>
        /// Set only in the constructor, which throws ArgumentNullException when the repository
        /// yields null.
        /// </summary>
        private IPrimitiveModeManager _primitiveModeManager;
        
        /// <summary>
        /// A token indicating that the gRPC services is terminated.
        /// </summary>
        private readonly CancellationTokenSource _cancellationTokenSource;

        public PrimitiveModeManagerService()
        {
            _primitiveModeManager = InterfaceRepository.Get<IPrimitiveModeManager>();

            if (_primitiveModeManager == null)
                throw new ArgumentNullException(nameof(_primitiveModeManager));

            // Created once per service instance and shared by all its subscriptions; only Dispose
            // cancels it.
            _cancellationTokenSource = new CancellationTokenSource();
        }
        
        /// <summary>
        /// Only Status is filled in, which matches the single property the subscription forwards.
        /// </summary>
        public override Task<PrimitiveModeManagerAllValuesMessage> GetAllValues(VoidMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Info, "GRPC PrimitiveModeManager_GetAllValues");
            
            var message = new PrimitiveModeManagerAllValuesMessage()
            {
                Status = (int)_primitiveModeManager.Status
            };

            return Task.FromResult(message);
        }

        /// <summary>
        /// Turns a token into a task that completes when the token is cancelled. If the token is
        /// already cancelled, Register runs the callback at once and the task comes back completed.
        /// </summary>
        private static Task AwaitCancellation(CancellationToken token)
        {
            var completion = new TaskCompletionSource<object>();
            token.Register(() => completion.SetResult(null));
            return completion.Task;
        }

        public override async Task PropertyChangedSubscribe(VoidMessage request,
            IServerStreamWriter<PropertyChangedResponseMessage> responseStream, ServerCallContext context)
        {
            // Cancels when either the client's call is cancelled or Dispose cancels the service's
            // source. The using statement disposes the linked source when the method returns.
            using var linkedCancellationToken = CancellationTokenSource.CreateLinkedTokenSource(context.CancellationToken, _cancellationTokenSource.Token);

            var responseStreamWrapper = new StreamWriterWrapper<PropertyChangedResponseMessage>(responseStream, linkedCancellationToken.Token);
            
            // subscribe to the event of the _primitiveModeManager (this will block until the client cancels or the gRPC service terminates)
            var handlerWithValuePropertyChanged = new EventHandler<PropertyChangedWithValueEventArgs>(async (sender, args) => await WritePropertyChangedAsync(responseStreamWrapper, args.PropertyName, args.Value));
            // The handler is an async lambda on a plain EventHandler, so the manager does not wait
            // for writes to finish. WritePropertyChangedAsync catches its own exceptions, so a
            // failed write is only logged.
            _primitiveModeManager.WithValuePropertyChanged += handlerWithValuePropertyChanged;

            Logger.Log(LogLevel.Info, "GRPC PrimitiveModeManager_PropertyChangedSubscription started.");
            
            // Started with the same linked token; its task is not awaited in this method.
            var writeResponsesToStreamTask = responseStreamWrapper.WriteMessageSafe("PrimitiveModeManager", linkedCancellationToken.Token);
            // The method stays suspended here for the whole subscription, and gRPC keeps the
            // response stream open until the method returns.
            await AwaitCancellation(linkedCancellationToken.Token).ConfigureAwait(false);
            // Detaching before returning stops later events from writing to a stream whose call
            // has ended.
            _primitiveModeManager.WithValuePropertyChanged -= handlerWithValuePropertyChanged;
            Logger.Log(LogLevel.Info, "GRPC PrimitiveModeManager_PropertyChangedSubscription finished.");
            // The client check comes first, so when both tokens are cancelled the client is the
            // one reported.
            if (context.CancellationToken.IsCancellationRequested) // if the context cancellation is requested, the client cancelled the connection
            {
                Logger.Log(LogLevel.Info, "GRPC PrimitiveModeManager_PropertyChangedSubscription - Subscription finished by gRPC client");
            }
            else if (_cancellationTokenSource.Token.IsCancellationRequested)
            {
                Logger.Log(LogLevel.Info, $"GRPC PrimitiveModeManager_PropertyChangedSubscription - Subscription finished, because gRPC service terminated");
            }
        }
        
         private async Task WritePropertyChangedAsync(StreamWriterWrapper<PropertyChangedResponseMessage> responseStream, string propertyName, object value)
        {
            try
            {
                // Only Status is forwarded; any other property name falls through the switch and
                // nothing is written.
                switch (propertyName)
                {
                    case nameof(PrimitiveModeManagerAllValuesMessage.Status):
                        // The value is unboxed to int. A value that cannot be unboxed that way
                        // throws InvalidCastException, which the catch below logs.
                        await responseStream .WriteAsync( new PropertyChangedResponseMessage()
                        {
                            PropertyName = propertyName,
                            IntValue = (int)value,
                        }).ConfigureAwait(false);
                        break;
                } 
            }  catch (Exception e) {
                Logger.Log(LogLevel.Error, $"GRPC Error: failed to write PrimitiveModeManager_PropertyChanged message to gRPC client: {e.Message}");
            }
        }
        
        /// <summary>
        /// Returns the manager's answer as a BoolMessage; this call does not change the mode.
        /// </summary>
        public override Task<BoolMessage> CanEnterPrimitiveMode(VoidMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Info, $"GRPC Received CanEnterPrimitiveMode command");

            return Task.FromResult(new BoolMessage()
            {
                Message = _primitiveModeManager.CanEnterPrimitiveMode()
            });
        }
        
        public override Task<BoolMessage> CanLeavePrimitiveMode(VoidMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Info, $"GRPC Received CanLeavePrimitiveMode command");

            return Task.FromResult(new BoolMessage()
            {
                Message = _primitiveModeManager.CanLeavePrimitiveMode()
            });
        }
        
        /// <summary>
        /// The empty reply is built only after the manager call returns, so a failure can only
        /// reach the client as a thrown exception.
        /// </summary>
        public override Task<VoidMessage> EnterPrimitiveMode(VoidMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Info, $"GRPC Received EnterPrimitiveMode command");

            _primitiveModeManager.EnterPrimitiveMode();

            return Task.FromResult(new VoidMessage());
        }
        
        /// <summary>
        /// Same pattern as EnterPrimitiveMode: it calls the manager synchronously and replies with
        /// an empty message.
        /// </summary>
        public override Task<VoidMessage> LeavePrimitiveMode(VoidMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Info, $"GRPC Received LeavePrimitiveMode command");

            _primitiveModeManager.LeavePrimitiveMode();

            return Task.FromResult(new VoidMessage());
        }
        
        public void Dispose()
        {
            // Cancelling the shared source completes AwaitCancellation in every open subscription
            // of this instance. Each one then detaches its handler and returns.
            _cancellationTokenSource.Cancel();
        }
    }
}
