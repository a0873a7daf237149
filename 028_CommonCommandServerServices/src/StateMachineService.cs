/*
 * Exposes the state machine and error manager over gRPC. Both are resolved once in the constructor
 * and shared by every call. PropertyChangedSubscribe attaches a handler that turns State and
 * CurrentError changes into stream messages, then waits until the client cancels or Dispose runs.
 * After that it detaches the handler. GetAllValues returns a snapshot of both values, and
 * ResetErrorState forwards to the error manager.
 */
using Common.Utilities;
using Grpc.Core;
using Jaldetia.Common.Utilities.Logging;
using System;
using System.Threading;
using System.Threading.Tasks;
using GalleNo;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.StateMachines;
using Common.Protos.Utilities;
using Common.Services;

namespace Common.CommandServer.Services
{
    /// <summary>
    /// Serves the application state and current error of the state machine, streams their changes, and resets the error state.
    /// </summary>
    public class StateMachineService : GalleNo.StateMachineService.StateMachineServiceBase
    {
        /// <summary>
        /// Resolved in the constructor and read by every call; never reassigned afterwards.
        /// </summary>
        private IStateMachine _stateMachine;
        private IErrorManager _errorManager;
        /// <summary>
        /// Cancelled by Dispose to end all open subscriptions of this instance at once.
        /// </summary>
        private readonly CancellationTokenSource _cancellationTokenSource;

        /// <summary>
        /// Construction fails with ArgumentNullException unless both interfaces are already
        /// registered in InterfaceRepository.
        /// </summary>
        public StateMachineService()
        {
            _stateMachine = InterfaceRepository.Get<IStateMachine>();
            if (_stateMachine == null)
                throw new ArgumentNullException(nameof(_stateMachine));
            _errorManager = InterfaceRepository.Get<IErrorManager>();
            if (_errorManager == null)
                throw new ArgumentNullException(nameof(_errorManager));
            _cancellationTokenSource = new CancellationTokenSource();
        }

        /// <summary>
        /// The state is cast to the proto enum by number, so both enums must keep the same numeric
        /// values.
        /// </summary>
        public override Task<StateMachineAllValuesMessage> GetAllValues(VoidMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Debug, "GRPC StateMachine_GetAllValues");
            return Task.FromResult(new StateMachineAllValuesMessage()
            {
                ApplicationStateMessage = new ApplicationStateMessage() { EState = (ApplicationStateMessage.Types.eApplicationState)_stateMachine.State },
                CurrentError = new UintMessage() { Message = _stateMachine.CurrentError }
            });
        }

        /// <summary>
        /// The returned task completes only when the token is cancelled. Nothing else ends it.
        /// </summary>
        private static Task AwaitCancellation(CancellationToken token)
        {
            var completion = new TaskCompletionSource<object>();
            token.Register(() => completion.SetResult(null));
            return completion.Task;
        }

        public override async Task PropertyChangedSubscribe(VoidMessage request, IServerStreamWriter<PropertyChangedResponseMessage> responseStream, ServerCallContext context)
        {
            // Ends when either the client's call is cancelled or Dispose cancels the service-wide
            // source. The using disposes it when the method returns.
            using var linkedCancellationToken = CancellationTokenSource.CreateLinkedTokenSource(context.CancellationToken, _cancellationTokenSource.Token);
            var responseStreamWrapper = new StreamWriterWrapper<PropertyChangedResponseMessage>(responseStream, linkedCancellationToken.Token);
            // Each change event starts its own asynchronous write through the wrapper.
            var handlerWithValuePropertyChanged = new EventHandler<PropertyChangedWithValueEventArgs>(async (sender, args) => await WritePropertyChangedAsync(responseStreamWrapper, args.PropertyName, args.Value));
            _stateMachine.WithValuePropertyChanged += handlerWithValuePropertyChanged;
            Logger.Log(LogLevel.Debug, "GRPC StateMachine_PropertyChangedSubscription started.");

            // Begins delivering written messages to the client under the same linked token.
            var writeResponsesToStreamTask = responseStreamWrapper.WriteMessageSafe("StateMachine", linkedCancellationToken.Token);
            // Keeps the call open until cancellation. Until then, the handler below stays
            // attached.
            await AwaitCancellation(linkedCancellationToken.Token).ConfigureAwait(false);
            // Detaching here stops later state changes from writing to a finished stream.
            _stateMachine.WithValuePropertyChanged -= handlerWithValuePropertyChanged;
            Logger.Log(LogLevel.Debug, "GRPC StateMachine_PropertyChangedSubscription finished.");
        }

        /// <summary>
        /// Maps one changed property to a stream message. Names other than State and CurrentError
        /// produce no message. Any exception, including a failed cast, is logged and not rethrown.
        /// </summary>
        private async Task WritePropertyChangedAsync(StreamWriterWrapper<PropertyChangedResponseMessage> responseStream, string propertyName, object value)
        {
            try
            {
                switch (propertyName)
                {
                    // The boxed value must unbox to the proto enum.
                    case nameof(IStateMachine.State):
                        await responseStream.WriteAsync(new PropertyChangedResponseMessage()
                        {
                            PropertyName = propertyName,
                            EApplicationStateValue = (ApplicationStateMessage.Types.eApplicationState)value
                        }).ConfigureAwait(false);
                        break;
                    // The boxed value must be a uint, or the unboxing throws and is logged below.
                    case nameof(IStateMachine.CurrentError):
                        await responseStream.WriteAsync(new PropertyChangedResponseMessage()
                        {
                            PropertyName = propertyName,
                            UintValue = (uint)value
                        }).ConfigureAwait(false);
                        break;
                }
            }
            catch (Exception e)
            {
                Logger.Log(LogLevel.Error, $"GRPC Error: failed to write StateMachine_PropertyChanged message to gRPC client: {e.Message}");
            }
        }

        /// <summary>
        /// The reply is sent only after ResetErrorState returns.
        /// </summary>
        public override Task<VoidMessage> ResetErrorState(VoidMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Info, "GRPC Received ResetErrorState command");
            _errorManager.ResetErrorState();
            return Task.FromResult(new VoidMessage());
        }

        /// <summary>
        /// Cancels every open subscription of this instance. Each of them then detaches its
        /// handler.
        /// </summary>
        public void Dispose()
        {
            _cancellationTokenSource.Cancel();
        }
    }
}
