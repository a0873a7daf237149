/*
 * Exposes the command handler's translation mode over gRPC. The handler is resolved once in the
 * constructor and shared by every call. PropertyChangedSubscribe attaches a handler that turns
 * IsTranslationMode changes into stream messages, and keeps the call open until the client cancels
 * or Dispose runs. Then it detaches the handler. Other calls read the flag or forward the
 * open-screen and exit commands.
 */
using Common.Utilities;
using Grpc.Core;
using Jaldetia.Common.Utilities.Logging;
using System;
using System.Threading;
using System.Threading.Tasks;
using GalleNo;
using Common.Protos.Utilities;
using Common.Services;
using Common.Services.Interfaces;

namespace Common.CommandServer.Services
{
    /// <summary>
    /// Serves the command handler's translation mode: its flag, its changes, and opening or leaving a GUI screen in that mode.
    /// </summary>
    public class TranslationService : GalleNo.TranslationService.TranslationServiceBase
    {
        /// <summary>
        /// Resolved once in the constructor and used by every call.
        /// </summary>
        private ICommandHandler _commandHandler;
        /// <summary>
        /// Cancelled by Dispose to end all subscriptions of this instance together.
        /// </summary>
        private readonly CancellationTokenSource _cancellationTokenSource;

        /// <summary>
        /// Throws ArgumentNullException when no ICommandHandler is registered in
        /// InterfaceRepository.
        /// </summary>
        public TranslationService()
        {
            _commandHandler = InterfaceRepository.Get<ICommandHandler>();
            if (_commandHandler == null)
                throw new ArgumentNullException(nameof(_commandHandler));
            _cancellationTokenSource = new CancellationTokenSource();
        }

        public override Task<TranslationAllValuesMessage> GetAllValues(VoidMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Debug, "GRPC Translation_GetAllValues");
            // Item1 of TranslationModeData is the flag sent as IsTranslationMode.
            return Task.FromResult(new TranslationAllValuesMessage()
            {
                IsTranslationMode = _commandHandler.TranslationModeData.Item1
            });
        }

        /// <summary>
        /// Completes only when the token is cancelled. The subscription awaits it to stay open.
        /// </summary>
        private static Task AwaitCancellation(CancellationToken token)
        {
            var completion = new TaskCompletionSource<object>();
            token.Register(() => completion.SetResult(null));
            return completion.Task;
        }

        public override async Task PropertyChangedSubscribe(VoidMessage request, IServerStreamWriter<PropertyChangedResponseMessage> responseStream, ServerCallContext context)
        {
            // Either the client's cancellation or Dispose ends the subscription.
            using var linkedCancellationToken = CancellationTokenSource.CreateLinkedTokenSource(context.CancellationToken, _cancellationTokenSource.Token);
            var responseStreamWrapper = new StreamWriterWrapper<PropertyChangedResponseMessage>(responseStream, linkedCancellationToken.Token);
            // Every change event on the command handler starts an asynchronous write attempt.
            var handlerWithValuePropertyChanged = new EventHandler<PropertyChangedWithValueEventArgs>(async (sender, args) => await WritePropertyChangedAsync(responseStreamWrapper, args.PropertyName, args.Value));
            _commandHandler.WithValuePropertyChanged += handlerWithValuePropertyChanged;
            Logger.Log(LogLevel.Debug, "GRPC Translation_PropertyChangedSubscription started.");

            // Starts delivering queued messages to the client, stopping with the linked token.
            var writeResponsesToStreamTask = responseStreamWrapper.WriteMessageSafe("Translation", linkedCancellationToken.Token);
            await AwaitCancellation(linkedCancellationToken.Token).ConfigureAwait(false);
            // Detaches only after cancellation, so changes until then are forwarded.
            _commandHandler.WithValuePropertyChanged -= handlerWithValuePropertyChanged;
            Logger.Log(LogLevel.Debug, "GRPC Translation_PropertyChangedSubscription finished.");
        }

        /// <summary>
        /// Exceptions, such as a value that is not a boxed bool, are logged and never reach the
        /// event's raiser.
        /// </summary>
        private async Task WritePropertyChangedAsync(StreamWriterWrapper<PropertyChangedResponseMessage> responseStream, string propertyName, object value)
        {
            try
            {
                // The command handler raises other properties too; only the translation flag is forwarded.
                if (propertyName == nameof(TranslationAllValuesMessage.IsTranslationMode))
                {
                    // The value is unboxed as bool, so it must be a boxed bool.
                    await responseStream.WriteAsync(new PropertyChangedResponseMessage()
                    {
                        PropertyName = propertyName,
                        BoolValue = (bool)value
                    }).ConfigureAwait(false);
                }
            }
            catch (Exception e)
            {
                Logger.Log(LogLevel.Error, $"GRPC Error: failed to write Translation_PropertyChanged message to gRPC client: {e.Message}");
            }
        }

        /// <summary>
        /// Both names are logged and passed on unchecked.
        /// </summary>
        public override Task<VoidMessage> OpenGuiScreenInTranslationMode(TranslationWizardScreenMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Info, $"GRPC Received OpenGuiScreenInTranslationMode command: {request.WizardName} {request.ScreenName}");
            _commandHandler.OpenGuiScreenInTranslationMode(request.WizardName, request.ScreenName);
            return Task.FromResult(new VoidMessage());
        }

        public override Task<VoidMessage> ExitTranslationMode(VoidMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Info, "GRPC Received ExitTranslationMode command");
            _commandHandler.ExitTranslationMode();
            return Task.FromResult(new VoidMessage());
        }

        /// <summary>
        /// Cancelling ends every open subscription, which then detaches its handler.
        /// </summary>
        public void Dispose()
        {
            _cancellationTokenSource.Cancel();
        }
    }
}
