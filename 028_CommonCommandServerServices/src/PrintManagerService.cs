/*
 * Exposes a print manager, a wet-waste manager and a message router over gRPC; all three are
 * resolved from InterfaceRepository when the service is constructed. Unary calls either return
 * snapshots read from them or forward commands to them. GetAllValues builds one full snapshot from
 * the private Get...Message builders. PropertyChangedSubscribe attaches handlers to all three
 * sources and routes each change through WritePropertyChangedAsync into a StreamWriterWrapper,
 * then detaches them when a linked token fires. That token fires when the client goes away or when
 * Dispose cancels the shared token source, which ends every open subscription on this instance.
 */
using GalleNo;
using Grpc.Core;
using Jaldetia.Common.Utilities.Logging;
using Common.Protos.Utilities;
using System;
using System.Threading.Tasks;

using Common.Services;
using Common.Business.Interfaces.Managers;
using static GalleNo.PrintManagerStatusMessage.Types;
using Common.CommandServer.Utilities;
using Common.Hardware.Messages;
using Common.Hardware.Interfaces.Messages;
using System.Text;

namespace Common.CommandServer.Services
{
    /// <summary>
    /// Each instance owns its own token source, so Dispose ends only the subscriptions opened
    /// through this instance.
    /// </summary>
    public class PrintManagerService : GalleNo.PrintManagerService.PrintManagerServiceBase
    {
        /// <summary>
        /// Set once in the constructor and non-null afterwards, because construction throws
        /// otherwise.
        /// </summary>
        private IPrintManager _printManager;
        private IWetWasteManager _wetWasteManager;
        private IMessageRouter _messageRouter;

        /// <summary>
        /// Cancelled only by Dispose, and linked into every subscription's token so that shutting
        /// down the service releases waiting streams.
        /// </summary>
        private readonly System.Threading.CancellationTokenSource _cancellationTokenSource;

        public PrintManagerService()
        {
            // Dependencies are resolved in this order, and the first one that is not registered
            // throws ArgumentNullException. The service therefore cannot be created before the
            // repository is populated.
            _printManager = Common.Utilities.InterfaceRepository.Get<IPrintManager>();
            if (_printManager == null) throw new System.ArgumentNullException(nameof(_printManager));
            _wetWasteManager = Common.Utilities.InterfaceRepository.Get<IWetWasteManager>();
            if (_wetWasteManager == null) throw new System.ArgumentNullException(nameof(_wetWasteManager));
            _messageRouter = Common.Utilities.InterfaceRepository.Get<IMessageRouter>();
            if (_messageRouter == null) throw new System.ArgumentNullException(nameof(_messageRouter));
            _cancellationTokenSource = new System.Threading.CancellationTokenSource();
        }

        #region GetAllValues
        /// <summary>
        /// Reads every value from the managers at call time and returns them in an
        /// already-completed task. AreHeatersReady is cast to int, which matches the IntValue field
        /// used when it changes.
        /// </summary>
        public override Task<PrintManagerAllValuesMessage> GetAllValues(VoidMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Debug, "GRPC PrinterManager_GetAllValues");
            return Task.FromResult(new PrintManagerAllValuesMessage()
            {
                PrintManagerStatusMessage = GetPrintManagerStatusMessage(),
                JobInProgress = GetJobInProgressMessage(),
                LastPrintedTravelId = GetLastPrintedTravelIdMessage(),
                PlatterPositionMicrons = GetPlatterPositionMicronsMessage(),
                PrintFileError = GetPrintFileErrorMessage(),
                PercentComplete = GetPercentCompleteMessage(),
                TimeRemaining = GetTimeRemainingMessage(),
                IsPaused = GetIsPausedMessage(),
                ErrorPending = GetErrorPendingMessage(),
                AreHeatersReady = (int)_printManager.HeaterManager.AreHeatersReady,
                WetWasteInfo = ClassToMessage.BuildWasteInfo(_wetWasteManager.GetWetWasteInfo()),
                TimeoutErrorCount = _messageRouter.TimeoutErrorCount,
            });
        }
        #endregion

        #region PropertyChangedSubscribe
        /// <summary>
        /// Turns the token into a task that completes normally rather than as cancelled, so
        /// awaiting it never throws and the unsubscribe code after it always runs. If the token is
        /// already cancelled, Register runs the callback at once and the task completes
        /// immediately.
        /// </summary>
        private static Task AwaitCancellation(System.Threading.CancellationToken token)
        {
            var completion = new TaskCompletionSource<object>();
            token.Register(() => completion.SetResult(null));
            return completion.Task;
        }

        public override async Task PropertyChangedSubscribe(VoidMessage request, IServerStreamWriter<PropertyChangedResponseMessage> responseStream, ServerCallContext context)
        {
            // Fires on whichever happens first: the client's call token (disconnect or deadline)
            // or the service's own source.
            using (var linkedCancellationToken = System.Threading.CancellationTokenSource.CreateLinkedTokenSource(context.CancellationToken, _cancellationTokenSource.Token))
            {
                // All handlers below write through this single wrapper, which is bound to the same
                // linked token.
                var streamWriterWrapper = new StreamWriterWrapper<PropertyChangedResponseMessage>(responseStream, linkedCancellationToken.Token);

                // Async lambdas used as event handlers are async void, so the raising manager does
                // not wait for the write. Exceptions from the write are caught inside
                // WritePropertyChangedAsync.
                EventHandler<PropertyChangedWithValueEventArgs> handlerWithValuePropertyChanged = 
                    async (sender, args) => await WritePropertyChangedAsync(streamWriterWrapper, args.PropertyName, args.Value);
                // Timeout events are sent under the snapshot's TimeoutErrorCount name, carrying
                // args.ErrorCount, so clients handle them like any other int property.
                EventHandler<Common.Hardware.Messages.TimeoutErrorEventArgs> handlerTimeoutErrorDetected =
                    async (sender, args) => await WritePropertyChangedAsync(streamWriterWrapper, nameof(PrintManagerAllValuesMessage.TimeoutErrorCount), args.ErrorCount);

                // One handler serves both managers, so their property names must not clash within
                // the single switch in WritePropertyChangedAsync.
                _printManager.WithValuePropertyChanged += handlerWithValuePropertyChanged;
                _wetWasteManager.WithValuePropertyChanged += handlerWithValuePropertyChanged;
                _messageRouter.TimeoutErrorDetected += handlerTimeoutErrorDetected;
                Logger.Log(LogLevel.Debug, "GRPC PrintManager_PropertyChangedSubscription started.");

                // Started before waiting, so that queued writes flow while the call is held open.
                var writeResponsesToStreamTask = streamWriterWrapper.WriteMessageSafe("PrintManager", linkedCancellationToken.Token);
                // The call stays open here until cancellation. Because of ConfigureAwait(false),
                // the detach code may continue on any thread.
                await AwaitCancellation(linkedCancellationToken.Token).ConfigureAwait(false);
                // Detaching must happen before the call returns. Otherwise the managers would keep
                // invoking handlers that write to a finished stream.
                _printManager.WithValuePropertyChanged -= handlerWithValuePropertyChanged;
                _wetWasteManager.WithValuePropertyChanged -= handlerWithValuePropertyChanged;
                _messageRouter.TimeoutErrorDetected -= handlerTimeoutErrorDetected;
                Logger.Log(LogLevel.Debug, "GRPC PrintManager_PropertyChangedSubscription finished.");
                // When both tokens are cancelled, only the client reason is logged.
                if (context.CancellationToken.IsCancellationRequested)
                    Logger.Log(LogLevel.Debug, "GRPC PrintManager_PropertyChangedSubscription - Subscription finished by gRPC client");
                else if (_cancellationTokenSource.Token.IsCancellationRequested)
                    Logger.Log(LogLevel.Debug, "GRPC PrintManager_PropertyChangedSubscription - Subscription finished, because gRPC service terminated");
            }
        }

        /// <summary>
        /// Maps a property name to the matching typed field. Names that match no case produce no
        /// message. Each cast must match the boxed runtime type exactly; for example, a
        /// PercentComplete boxed as long would throw InvalidCastException, which is caught below
        /// and logged.
        /// </summary>
        private async Task WritePropertyChangedAsync(StreamWriterWrapper<PropertyChangedResponseMessage> responseStream, string propertyName, object value)
        {
            try
            {
                switch (propertyName)
                {
                    // The name here is IPrintManager's Status. The value is cast to the proto
                    // enum, whose numeric values must line up with the manager's status values.
                    case nameof(IPrintManager.Status):
                        await responseStream.WriteAsync(new PropertyChangedResponseMessage()
                        {
                            PropertyName = propertyName,
                            EPrintManagerStatusValue = (ePrintManagerStatus)value
                        });
                        break;
                    // These three properties carry bool values.
                    case nameof(PrintManagerAllValuesMessage.JobInProgress):
                    case nameof(PrintManagerAllValuesMessage.IsPaused):
                    case nameof(PrintManagerAllValuesMessage.ErrorPending):
                        await responseStream.WriteAsync(new PropertyChangedResponseMessage()
                        {
                            PropertyName = propertyName,
                            BoolValue = (bool)value
                        });
                        break;
                    // Passed through Utils.AssignString, as in GetPrintFileErrorMessage, so that
                    // streamed and snapshot values agree.
                    case nameof(PrintManagerAllValuesMessage.PrintFileError):
                        await responseStream.WriteAsync(new PropertyChangedResponseMessage()
                        {
                            PropertyName = propertyName,
                            StringValue = Utils.AssignString((string)value)
                        });
                        break;
                    // These four share IntValue; TimeoutErrorCount arrives here from the router's
                    // timeout handler.
                    case nameof(PrintManagerAllValuesMessage.PercentComplete):
                    case nameof(PrintManagerAllValuesMessage.LastPrintedTravelId):
                    case nameof(PrintManagerAllValuesMessage.AreHeatersReady):
                    case nameof(PrintManagerAllValuesMessage.TimeoutErrorCount):
                        await responseStream.WriteAsync(new PropertyChangedResponseMessage()
                        {
                            PropertyName = propertyName,
                            IntValue = (int)value
                        });
                        break;
                    // Uses the same TimeSpan builder as GetTimeRemainingMessage.
                    case nameof(PrintManagerAllValuesMessage.TimeRemaining):
                        await responseStream.WriteAsync(new PropertyChangedResponseMessage()
                        {
                            PropertyName = propertyName,
                            TimeSpanMessage = ClassToMessage.BuildTimeSpanMessage((System.TimeSpan)value)
                        });
                        break;
                    // The value must be boxed as float, not double, for this unboxing to succeed.
                    case nameof(PrintManagerAllValuesMessage.PlatterPositionMicrons):
                        await responseStream.WriteAsync(new PropertyChangedResponseMessage()
                        {
                            PropertyName = propertyName,
                            FloatValue = (float)value
                        });
                        break;
                    // Expected from the wet-waste manager's notifications and converted with the
                    // same builder used by GetAllValues.
                    case nameof(PrintManagerAllValuesMessage.WetWasteInfo):
                        await responseStream.WriteAsync(new PropertyChangedResponseMessage()
                        {
                            PropertyName = propertyName,
                            WetWasteInfo = ClassToMessage.BuildWasteInfo((Common.Services.Interfaces.IWetWasteInfo)value)
                        });
                        break;
                }
            }
            catch (Exception e)
            {
                // The error is logged rather than rethrown, because the caller is an async void
                // handler with nothing to observe the exception.
                Logger.Log(LogLevel.Critical, $"GRPC Error: failed to write PrintManager_PropertyChanged message to gRPC client: {e.Message}");
            }
        }
        #endregion
    
        #region PrintJobParsedSubscribe
        /// <summary>
        /// Sends one empty message each time the print manager reports that a job was parsed, until
        /// the client or the service cancels.
        /// </summary>
        public override async Task PrintJobParsedSubscribe(VoidMessage request, IServerStreamWriter<VoidMessage> responseStream, ServerCallContext context)
        {
            // Writes directly to the response stream, without a StreamWriterWrapper.
            EventHandler handler = async (sender, args) => await WritePrintJobParsedAsync(responseStream);

            _printManager.PrintJobParsed += handler;
            Logger.Log(LogLevel.Debug, "GRPC PrintManager_PrintJobParsedSubscribe started.");
            // The handler is already attached before this token exists, so events raised in
            // between are still written.
            using (var linkedCancellationToken = System.Threading.CancellationTokenSource.CreateLinkedTokenSource(context.CancellationToken, _cancellationTokenSource.Token))
            {
                await AwaitCancellation(linkedCancellationToken.Token).ConfigureAwait(false);
                _printManager.PrintJobParsed -= handler;
                Logger.Log(LogLevel.Debug, "GRPC PrintManager_PrintJobParsedSubscribe finished.");
                if (context.CancellationToken.IsCancellationRequested)
                    Logger.Log(LogLevel.Debug, "GRPC PrintManager_PrintJobParsedSubscribe - Subscription finished by gRPC client");
                else if (_cancellationTokenSource.Token.IsCancellationRequested)
                    Logger.Log(LogLevel.Debug, "GRPC PrintManager_PrintJobParsedSubscribe - Subscription finished, because gRPC service terminated");
            }
        }

        /// <summary>
        /// Write failures are logged and swallowed, as in WritePropertyChangedAsync.
        /// </summary>
        private async Task WritePrintJobParsedAsync(IServerStreamWriter<VoidMessage> responseStream)
        {
            try
            {
                await responseStream.WriteAsync(new VoidMessage());
            }
            catch (Exception e)
            {
                Logger.Log(LogLevel.Critical, $"GRPC Error: failed to write PrintManager_PrintJobParsed message to gRPC client: {e.Message}");
            }
        }
        #endregion

        /// <summary>
        /// PrinterOffline is not part of the GetAllValues snapshot and is not streamed; it is
        /// available only through this call.
        /// </summary>
        public override Task<BoolMessage> GetPrinterOffline(VoidMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Debug, "GRPC Received GetPrinterOffline command");
            return Task.FromResult(GetPrinterOfflineMessage());
        }

        /// <summary>
        /// Forwards the path and the maintenance flag unchanged and returns as soon as the manager
        /// call returns.
        /// </summary>
        public override Task<VoidMessage> SetNextPrintJob(SetNextPrintJobMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Debug, $"GRPC Received SetNextPrintJob command for filePath = {request.PrintFilePath}, isMaintenance = {request.IsMaintenance}");
            _printManager.SetNextPrintJob(request.PrintFilePath, request.IsMaintenance);
            return Task.FromResult(new VoidMessage());
        }

        public override Task<VoidMessage> Cancel(VoidMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Debug, $"GRPC Received Cancel command");
            // Always passes false; the client cannot choose this argument.
            _printManager.Cancel(false);
            return Task.FromResult(new VoidMessage());
        }

        public override Task<VoidMessage> Post(StringMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Debug, $"GRPC Received Post (json string) command");
            // ASCII encoding replaces every non-ASCII character with '?', so the JSON must be pure
            // ASCII to arrive intact.
            var bytes = Encoding.ASCII.GetBytes(request.Message);
            _messageRouter.Post(new JsonResponseMessage(bytes));
            return Task.FromResult(new VoidMessage());
        }

        /// <summary>
        /// Completes every pending AwaitCancellation task on this instance, so all open
        /// subscriptions detach their handlers and finish. A second call has no further effect.
        /// </summary>
        public void Dispose()
        {
            _cancellationTokenSource.Cancel();
        }

        #region Private methods to get message type of PropertyChanged

        /// <summary>
        /// Casts the manager's status to the proto enum, in the same way as the streamed Status
        /// case.
        /// </summary>
        private PrintManagerStatusMessage GetPrintManagerStatusMessage()
        {
            return new PrintManagerStatusMessage()
            {
                EStatus = (ePrintManagerStatus)_printManager.Status
            };
        }

        private BoolMessage GetJobInProgressMessage()
        {
            return new BoolMessage()
            {
                Message = _printManager.JobInProgress
            };
        }

        private BoolMessage GetErrorPendingMessage()
        {
            return new BoolMessage()
            {
                Message = _printManager.ErrorPending
            };
        }

        private BoolMessage GetIsPausedMessage()
        {
            return new BoolMessage()
            {
                Message = _printManager.IsPaused
            };
        }

        private BoolMessage GetPrinterOfflineMessage()
        {
            return new BoolMessage()
            {
                Message = _printManager.PrinterOffline
            };
        }

        /// <summary>
        /// Shares BuildTimeSpanMessage with the streamed TimeRemaining case, so both forms encode
        /// the same way.
        /// </summary>
        private TimeSpanMessage GetTimeRemainingMessage()
        {
            return ClassToMessage.BuildTimeSpanMessage(_printManager.TimeRemaining);
        }

        private IntMessage GetPercentCompleteMessage()
        {
            return new IntMessage()
            {
                Message = _printManager.PercentComplete
            };
        }

        /// <summary>
        /// AssignString is applied here, as in the streamed PrintFileError case.
        /// </summary>
        private StringMessage GetPrintFileErrorMessage()
        {
            return new StringMessage()
            {
                Message = Utils.AssignString(_printManager.PrintFileError)
            };
        }

        /// <summary>
        /// Passes the float value unchanged; no unit conversion happens here.
        /// </summary>
        private FloatMessage GetPlatterPositionMicronsMessage()
        {
            return new FloatMessage()
            {
                Message = _printManager.PlatterPositionMicrons
            };
        }

        /// <summary>
        /// Sent as an int, in the same way as the streamed LastPrintedTravelId case.
        /// </summary>
        private IntMessage GetLastPrintedTravelIdMessage()
        {
            return new IntMessage()
            {
                Message = _printManager.LastPrintedTravelId
            };
        }

        #endregion
    }
}
