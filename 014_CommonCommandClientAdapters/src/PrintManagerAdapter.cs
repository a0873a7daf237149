/*
 * Keeps a client-side copy of a remote print manager's state over gRPC and forwards commands to
 * it. The constructor first loads every property with one blocking snapshot call. It then opens
 * two server streams. Messages on the first are routed by property name into private setters,
 * which store the value and raise a change notification only when it differs. Each message on the
 * second raises PrintJobParsed. Commands and PrinterOffline are unary calls that log any
 * RpcException instead of throwing it, and Dispose cancels the shared token, waits for both stream
 * readers and then disposes the streaming calls.
 */
using Common.Business;
using Common.CommandClient.Interfaces;
using Common.CommandServer.Utilities;
using Common.Hardware;
using Common.Services.Interfaces;
using Common.Utilities;
using Grpc.Core;
using Jaldetia.Common.Utilities.Events;
using Jaldetia.Common.Utilities.Helpers;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.MVVM;
using System;
using System.Threading;
using System.Threading.Tasks;
using GalleNo;

namespace Common.CommandClient.Adapters
{
    public class PrintManagerAdapter : DisposableModelBase, IPrintManagerAdapter
    {
        /// <summary>
        /// The event carries no data. It is raised from the stream reader's continuation, so
        /// handlers may run on a different thread from the one that subscribed.
        /// </summary>
        public event EventHandler PrintJobParsed;

        public PrintManagerAdapter(Channel channel)
        {
            // The token source has to exist before either reader task starts, because both tasks
            // pass its token to ReadAllAsync.
            _cancellationTokenSource = new CancellationTokenSource();
            _stub = new PrintManagerService.PrintManagerServiceClient(channel);

            // If the snapshot call fails, each property keeps its default value until a stream
            // message for it arrives: null for PrintFileError and WetWasteInfo, zero or false for
            // the others.
            InitValues();

            #region startup event subscriptions

            // The call must be assigned before the next line runs, because the handler runs
            // synchronously up to its first await and reads _propertyChangedCall straight away.
            _propertyChangedCall = _stub.PropertyChangedSubscribe(new VoidMessage());
            _propertyChangedResponsesTask = HandlePropertyChangedResponsesAsync();

            _printJobParsedCall = _stub.PrintJobParsedSubscribe(new VoidMessage());
            _printJobParsedResponsesTask = HandlePrintJobParsedResponsesAsync();

            #endregion

            // The instance is registered last, so it is published only after the snapshot and both
            // subscriptions are in place.
            InterfaceRepository.Add(typeof(IPrintManagerAdapter), this);
        }

        /// <summary>
        /// Setting properties initial values from data received from server by PrintManager_GetAllValues request
        /// It must be invoked from constructor to avoid call before Subscribe to properties updates part below
        /// </summary>
        private void InitValues()
        {
            try
            {
                // This is a blocking round trip inside the constructor, so a slow or unreachable
                // server delays construction until the call returns or fails.
                var allValuesMessage = _stub.GetAllValues(new VoidMessage());
                Logger.Log(LogLevel.Debug, "GRPC Received PrintManager_AllValues");

                // Enum values arrive as integers and are cast with no range check. A number with
                // no matching member becomes an unnamed enum value rather than an error.
                Status = (PrintManagerStatus)allValuesMessage.PrintManagerStatusMessage.EStatus;
                JobInProgress = allValuesMessage.JobInProgress.Message;
                LastPrintedTravelId = allValuesMessage.LastPrintedTravelId.Message;
                PlatterPositionMicrons = allValuesMessage.PlatterPositionMicrons.Message;
                PrintFileError = allValuesMessage.PrintFileError.Message;
                PercentComplete = allValuesMessage.PercentComplete.Message;
                TimeRemaining = allValuesMessage.TimeRemaining.BuildTimeSpan();
                IsPaused = allValuesMessage.IsPaused.Message;
                ErrorPending = allValuesMessage.ErrorPending.Message;
                AreHeatersReady = (HeatersReadyStatus)allValuesMessage.AreHeatersReady;
                WetWasteInfo = allValuesMessage.WetWasteInfo.BuildWasteInfo();
                TimeoutErrorCount = allValuesMessage.TimeoutErrorCount;
            }
            catch (RpcException ex)
            {
                // If an exception is thrown partway through, the properties assigned before it
                // keep their new values and the rest stay at their defaults.
                Logger.Log(LogLevel.Error, $"GRPC Get PrintManager_AllValues - gRPC exception: {ex}");
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception in PrintManager_AllValues");
                Logger.Log(ex);
            }
        }

        private async Task HandlePropertyChangedResponsesAsync()
        {
            var stream = _propertyChangedCall.ResponseStream;

            try
            {
                // When the server completes the stream normally, the loop ends and the method
                // returns without resubscribing. After that, property changes are no longer
                // received for the rest of the adapter's lifetime.
                await foreach (var notificationMessage in stream.ReadAllAsync(_cancellationTokenSource.Token).ConfigureAwait(false))
                {
                    var propName = notificationMessage.PropertyName;

                    // Names that match no case are ignored. Each case reads the typed field that
                    // suits its property, and the setter drops repeats: two messages with
                    // PercentComplete 40 in a row give one notification.
                    switch (propName)
                    {
                        // The literal has the same text as nameof(Status), so it matches like the
                        // other cases.
                        case "Status":
                            Status = (PrintManagerStatus)notificationMessage.EPrintManagerStatusValue;
                            break;
                        case nameof(JobInProgress):
                            JobInProgress = notificationMessage.BoolValue;
                            break;
                        case nameof(PrintFileError):
                            PrintFileError = notificationMessage.StringValue;
                            break;
                        case nameof(PercentComplete):
                            PercentComplete = notificationMessage.IntValue;
                            break;
                        case nameof(TimeRemaining):
                            TimeRemaining = notificationMessage.TimeSpanMessage.BuildTimeSpan();
                            break;
                        case nameof(LastPrintedTravelId):
                            LastPrintedTravelId = notificationMessage.IntValue;
                            break;
                        case nameof(PlatterPositionMicrons):
                            PlatterPositionMicrons = notificationMessage.FloatValue;
                            break;
                        case nameof(IsPaused):
                            IsPaused = notificationMessage.BoolValue;
                            break;
                        case nameof(ErrorPending):
                            ErrorPending = notificationMessage.BoolValue;
                            break;
                        case nameof(AreHeatersReady):
                            // The heater readiness enum is carried in the message's IntValue
                            // field, not in a field of its own.
                            AreHeatersReady = (HeatersReadyStatus)notificationMessage.IntValue;
                            break;
                        case nameof(WetWasteInfo):
                            WetWasteInfo = notificationMessage.WetWasteInfo.BuildWasteInfo();
                            break;
                        case nameof(TimeoutErrorCount):
                            TimeoutErrorCount = notificationMessage.IntValue;
                            break;
                    }
                }
            }
            catch (RpcException ex)
            {
                // Cancellation is the expected result of Dispose, so it is logged at Debug level.
                // Any other status is logged as an error. In both cases the task completes without
                // rethrowing, which means the subscription stays stopped.
                if (ex.StatusCode == StatusCode.Cancelled)
                    Logger.Log(LogLevel.Debug, $"PrintManager_PropertyChanged - gRPC Cancelled: e.StatusCode = {ex.StatusCode}");
                else
                    Logger.Log(LogLevel.Error, $"PrintManager_PropertyChanged - gRPC exception: e.StatusCode = {ex.StatusCode} (NotCancelled)");
            }
            catch (OperationCanceledException)
            {
                // Depending on where the cancelled token is seen, the stream ends with either this
                // exception or an RpcException with the Cancelled status. Both are handled.
                Logger.Log(LogLevel.Debug, "PrintManager_PropertyChanged subscription finished.");
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception in PrintManager_PropertyChanged");
                Logger.Log(ex);
            }
        }

        private async Task HandlePrintJobParsedResponsesAsync()
        {
            var stream = _printJobParsedCall.ResponseStream;
            try
            {
                await foreach (var notificationMessage in stream.ReadAllAsync(_cancellationTokenSource.Token).ConfigureAwait(false))
                {
                    // Each incoming message raises the event exactly once. The message is a
                    // VoidMessage, so only its arrival matters.
                    PrintJobParsed.RaiseEvent(this);
                }
            }
            catch (RpcException ex)
            {
                if (ex.StatusCode == StatusCode.Cancelled)
                    Logger.Log(LogLevel.Debug, $"PrintManager_PrintJobParsed - gRPC Cancelled: e.StatusCode = {ex.StatusCode}");
                else
                    Logger.Log(LogLevel.Error, $"PrintManager_PrintJobParsed - gRPC exception: e.StatusCode = {ex.StatusCode} (NotCancelled)");
            }
            catch (OperationCanceledException)
            {
                Logger.Log(LogLevel.Debug, "PrintManager_PrintJobParsed subscription finished.");
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception in PrintManager_PrintJobParsed");
                Logger.Log(ex);
            }
        }

        /// <summary>
        /// Unlike the other properties, Status changes are logged at Debug level, not Trace.
        /// </summary>
        public PrintManagerStatus Status
        {
            get => _status;
            private set
            {
                // Every setter returns early on an unchanged value. This keeps notifications and
                // log lines only for real changes, including repeated values from the snapshot or
                // the stream.
                if (_status == value)
                    return;
                _status = value;
                Logger.Log(LogLevel.Debug, $"GRPC PrintManager Status changed to {_status}");
                NotifyPropertyChanged();
            }
        }

        public bool JobInProgress
        {
            get => _jobInProgress;
            private set
            {
                if (_jobInProgress == value)
                    return;
                _jobInProgress = value;
                Logger.Log(LogLevel.Trace, $"GRPC PrintManager JobInProgress changed to {_jobInProgress}");
                NotifyPropertyChanged();
            }
        }

        public int LastPrintedTravelId
        {
            get => _lastPrintedTravelId;
            private set
            {
                if (_lastPrintedTravelId == value)
                    return;
                _lastPrintedTravelId = value;
                Logger.Log(LogLevel.Trace, $"GRPC PrintManager LastPrintedTravelId changed to {_lastPrintedTravelId}");
                NotifyPropertyChanged();
            }
        }

        public float PlatterPositionMicrons
        {
            get => _platterPositionMicrons;
            private set
            {
                // The comparison uses Equals3DigitPrecision instead of exact equality. A value
                // that this helper treats as equal leaves the stored value unchanged and raises no
                // notification.
                if (_platterPositionMicrons.Equals3DigitPrecision(value))
                    return;
                _platterPositionMicrons = value;
                Logger.Log(LogLevel.Trace, $"GRPC PrintManager PlatterPositionMicrons changed to {_platterPositionMicrons}");
                NotifyPropertyChanged();
            }
        }

        public string PrintFileError
        {
            get => _printFileError;
            private set
            {
                // String == compares contents, so an equal string in a new instance is ignored.
                // Going from null to null also counts as no change.
                if (_printFileError == value)
                    return;
                _printFileError = value;
                Logger.Log(LogLevel.Trace, "GRPC PrintManager PrintFileError changed to " + _printFileError);
                NotifyPropertyChanged();
            }
        }

        public int PercentComplete
        {
            get => _percentComplete;
            private set
            {
                if (_percentComplete == value)
                    return;
                _percentComplete = value;
                Logger.Log(LogLevel.Trace, $"GRPC PrintManager PercentComplete changed to {_percentComplete}");
                NotifyPropertyChanged();
            }
        }

        public TimeSpan TimeRemaining
        {
            get => _timeRemaining;
            private set
            {
                if (_timeRemaining == value)
                    return;
                _timeRemaining = value;
                Logger.Log(LogLevel.Trace, $"GRPC PrintManager TimeRemaining changed to {_timeRemaining}");
                NotifyPropertyChanged();
            }
        }

        public bool IsPaused
        {
            get => _isPaused;
            private set
            {
                if (_isPaused == value)
                    return;
                _isPaused = value;
                Logger.Log(LogLevel.Trace, $"GRPC PrintManager IsPaused changed to {_isPaused}");
                NotifyPropertyChanged();
            }
        }

        public bool ErrorPending
        {
            get => _errorPending;
            private set
            {
                if (_errorPending == value)
                    return;
                _errorPending = value;
                Logger.Log(LogLevel.Trace, $"GRPC PrintManager ErrorPending changed to {_errorPending}");
                NotifyPropertyChanged();
            }
        }

        public HeatersReadyStatus AreHeatersReady
        {
            get => _areHeatersReady;
            private set
            {
                if (_areHeatersReady == value)
                    return;

                _areHeatersReady = value;
                Logger.Log(LogLevel.Trace, $"GRPC PrintManager AreHeatersReady changed to {_areHeatersReady}");
                NotifyPropertyChanged();
            }
        }

        public IWetWasteInfo WetWasteInfo
        {
            get => _wetWasteInfo;
            private set
            {
                // On an interface type, == compares references. A different instance with
                // identical contents therefore still replaces the stored value and raises a
                // notification.
                if (_wetWasteInfo == value)
                    return;
                _wetWasteInfo = value;
                Logger.Log(LogLevel.Trace, "GRPC PrintManager WetWasteInfo changed");
                NotifyPropertyChanged();
            }
        }

        public int TimeoutErrorCount
        {
            get => _timeoutErrorCount;
            private set
            {
                if (_timeoutErrorCount == value)
                    return;
                _timeoutErrorCount = value;
                Logger.Log(LogLevel.Trace, $"GRPC PrintManager TimeoutErrorCount changed to {_timeoutErrorCount}");
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// The value is not cached. Every read makes a blocking server call. On an RpcException it
        /// returns false, which looks the same as the printer being online.
        /// </summary>
        public bool PrinterOffline
        {
            get
            {
                try
                {
                    // This call blocks the calling thread until the server replies, so reading the
                    // property from a UI thread stalls it for that long.
                    var printerOffline = _stub.GetPrinterOffline(new VoidMessage());
                    Logger.Log(LogLevel.Trace, $"GRPC Received PrintManager_PrinterOffline = {printerOffline.Message}");
                    return printerOffline.Message;
                }
                catch (RpcException ex)
                {
                    Logger.Log(LogLevel.Error, $"GRPC Get PrintManager_PrinterOffline - gRPC exception: {ex}");
                }
                return false;
            }
        }

        /// <summary>
        /// The caller gets no result. A failed RPC is only logged, so callers cannot tell whether
        /// the cancel reached the server.
        /// </summary>
        public void Cancel()
        {
            try
            {
                Logger.Log(LogLevel.Debug, "GRPC Called PrintManager_Cancel()");
                _stub.Cancel(new VoidMessage());
            }
            catch (RpcException ex)
            {
                Logger.Log(LogLevel.Error, $"GRPC PrintManager_Cancel() - gRPC exception: {ex}");
            }
        }

        public void SetNextPrintJob(string printFilePath, bool isMaintenance)
        {
            try
            {
                // The path is sent as given. Nothing on the client checks that the file exists.
                Logger.Log(LogLevel.Debug, $"GRPC Called PrintManager_SetNextPrintJob for {printFilePath}, isMaintenance = {isMaintenance}");

                var setNextPrintJobMessage = new SetNextPrintJobMessage
                {
                    PrintFilePath = printFilePath,
                    IsMaintenance = isMaintenance
                };

                // Only RpcException is caught. Any other exception from building or sending the
                // message reaches the caller.
                _stub.SetNextPrintJob(setNextPrintJobMessage);
            }
            catch (RpcException ex)
            {
                Logger.Log(LogLevel.Error, $"GRPC PrintManager_SetNextPrintJob for {printFilePath} - gRPC exception: {ex}");
            }
        }

        public void Post(string jsonString)
        {
            try
            {
                Logger.Log(LogLevel.Debug, "GRPC Called PrintManager_Post");
                // The JSON string is passed through untouched. It is neither parsed nor validated
                // here.
                _stub.Post(new StringMessage { Message = jsonString });
            }
            catch (RpcException ex)
            {
                Logger.Log(LogLevel.Error, $"GRPC PrintManager_Post - gRPC exception: {ex}");
            }
        }

        /// <summary>
        /// Each handler catches its own exceptions, so the awaits normally complete without
        /// throwing. The catch here is a last guard, and the finally still disposes both calls if
        /// an await does fail.
        /// </summary>
        private async Task WaitForTasksTermination()
        {
            try
            {
                // The property task is awaited before the job task. Both readers have already been
                // signalled by the token, so the order only affects which one is waited on first.
                await _propertyChangedResponsesTask.ConfigureAwait(false);
                await _printJobParsedResponsesTask.ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception in WaitForTasksTermination");
                Logger.Log(ex);
            }
            finally
            {
                // The calls are disposed only after both readers have stopped, so no reader is
                // still reading from a disposed call.
                _propertyChangedCall.Dispose();
                _printJobParsedCall.Dispose();
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The finalizer path (disposing false) does no cleanup here, because the token, tasks
            // and calls are managed objects.
            if (disposing)
            {
                // The token must be cancelled first. Otherwise both ReadAllAsync loops would keep
                // waiting for server messages and the Wait below would not return until the server
                // closed the streams.
                _cancellationTokenSource.Cancel();
                // This blocks the disposing thread until both readers finish. Their awaits use
                // ConfigureAwait(false), so finishing does not require resuming on the thread
                // blocked here.
                WaitForTasksTermination().Wait();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// A single token is shared by both stream readers, so one Cancel stops both.
        /// </summary>
        private readonly CancellationTokenSource _cancellationTokenSource;
        /// <summary>
        /// The same client is used by the snapshot call, both subscriptions and every command.
        /// </summary>
        private PrintManagerService.PrintManagerServiceClient _stub;
        private AsyncServerStreamingCall<PropertyChangedResponseMessage> _propertyChangedCall;
        private Task _propertyChangedResponsesTask;
        private AsyncServerStreamingCall<VoidMessage> _printJobParsedCall;
        private Task _printJobParsedResponsesTask;

        /// <summary>
        /// These backing fields are written only through the private setters, which are the single
        /// place where changes are detected and reported.
        /// </summary>
        private PrintManagerStatus _status;
        private bool _jobInProgress;
        private int _lastPrintedTravelId;
        private float _platterPositionMicrons;
        private string _printFileError;
        private int _percentComplete;
        private TimeSpan _timeRemaining;
        private bool _isPaused;
        private bool _errorPending;
        private HeatersReadyStatus _areHeatersReady;
        private IWetWasteInfo _wetWasteInfo;
        private int _timeoutErrorCount;
    }
}
