/*
 * One blocking snapshot call seeds IsTranslationMode, then a server stream read by a background
 * task changes it and raises PropertyChanged on each real change. The two commands forward wizard
 * and screen names or an exit request as blocking calls and leave the flag to the stream. Dispose
 * cancels the shared token, waits for the reader, and disposes the stream call.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Common.CommandClient.Interfaces;
using Common.Utilities;
using Grpc.Core;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.MVVM;
using GalleNo;

namespace Common.CommandClient.Adapters
{
    /// <summary>
    /// Client-side mirror of the translation service: the translation mode flag is read at
    /// construction and kept current from the server's property-changed stream until disposal.
    /// </summary>
    public class TranslationAdapter : DisposableModelBase, ITranslationAdapter
    {
        /// <summary>
        /// Cancelled only in Dispose; the reader passes its token to ReadAllAsync.
        /// </summary>
        private readonly CancellationTokenSource _cancellationTokenSource;

        private TranslationService.TranslationServiceClient _stub;

        private AsyncServerStreamingCall<PropertyChangedResponseMessage> _propertyChangedCall;

        private Task _propertyChangedResponsesTask;

        //////////////////////////////////////////////////////////////////////////////
        #region================ Creation

        public TranslationAdapter(Channel channel)
        {
            _cancellationTokenSource = new CancellationTokenSource();

            _stub = new TranslationService.TranslationServiceClient(channel);

            // Seeds the flag before subscribing, so IsTranslationMode is already the server's
            // value when the constructor returns; the setter's notification here has no listeners
            // yet.
            InitValues();

            _propertyChangedCall = _stub.PropertyChangedSubscribe(new VoidMessage());
            // Started without awaiting; it hands control back to the constructor at its first
            // pending read.
            _propertyChangedResponsesTask = HandlePropertyChangedResponsesAsync();

            InterfaceRepository.Add(typeof(ITranslationAdapter), this);
        }

        private void InitValues()
        {
            // Any error is logged and dropped, leaving the flag false until the stream reports
            // otherwise.
            try
            {
                TranslationAllValuesMessage storeAllValues = _stub.GetAllValues(new VoidMessage());
                Logger.Log(LogLevel.Debug, "GRPC Received Translation_AllValues");

                IsTranslationMode = storeAllValues.IsTranslationMode;
            }
            catch (RpcException exception)
            {
                Logger.Log(LogLevel.Error, $"GRPC Get Translation_AllValues - gRPC exception: {exception}");
            }
            catch (Exception e)
            {
                Logger.Log(LogLevel.Error, "Exception in Translation_AllValues");
                Logger.Log(e);
            }
        }

        #endregion
        //////////////////////////////////////////////////////////////////////////////
        #region================ Properties Changed Methods

        private async Task HandlePropertyChangedResponsesAsync()
        {
            IAsyncStreamReader<PropertyChangedResponseMessage> stream = _propertyChangedCall.ResponseStream;
            try
            {
                // Ends normally when the server completes the stream and throws on cancellation,
                // caught below; after the first pending read, setter work runs off the
                // constructing thread.
                await foreach (PropertyChangedResponseMessage notificationMessage in stream.ReadAllAsync(_cancellationTokenSource.Token).ConfigureAwait(false))
                {
                    switch (notificationMessage.PropertyName)
                    {
                        // Only IsTranslationMode is handled; any other property name is skipped.
                        case nameof(IsTranslationMode):
                            IsTranslationMode = notificationMessage.BoolValue;
                            break;
                    }
                }
            }
            catch (RpcException exception)
            {
                // A Cancelled status is the expected result of Dispose and is logged at debug; any
                // other status, such as from a server without this stream, is logged as an error
                // and ends the loop.
                if (exception.StatusCode == StatusCode.Cancelled)
                {
                    Logger.Log(LogLevel.Debug, $"Translation_PropertyChanged - gRPC Cancelled: e.StatusCode = {exception.StatusCode}");
                }
                else
                {
                    Logger.Log(LogLevel.Error, $"Translation_PropertyChanged - gRPC exception: e.StatusCode = {exception.StatusCode} (NotCancelled)");
                }
            }
            catch (OperationCanceledException)
            {
                Logger.Log(LogLevel.Debug, "Translation_PropertyChanged subscription finished.");
            }
            catch (Exception e)
            {
                Logger.Log(LogLevel.Error, "Exception in Translation_PropertyChanged");
                Logger.Log(e);
            }
        }

        #endregion
        //////////////////////////////////////////////////////////////////////////////
        #region================ Properties

        private bool _isTranslationMode;

        public bool IsTranslationMode
        {
            get => _isTranslationMode;
            private set
            {
                // The early return keeps duplicate stream values from raising PropertyChanged or
                // logging.
                if (_isTranslationMode == value) return;
                _isTranslationMode = value;
                Logger.Log(LogLevel.Debug, $"GRPC Translation IsTranslationMode changed to {_isTranslationMode}");
                NotifyPropertyChanged();
            }
        }

        #endregion
        //////////////////////////////////////////////////////////////////////////////
        #region================ Methods

        public void OpenGuiScreenInTranslationMode(string wizardName, string screenName)
        {
            try
            {
                // Does not set IsTranslationMode; if the server switches mode, the change arrives
                // over the stream. RpcException is logged and not rethrown, so callers get no
                // failure signal.
                _stub.OpenGuiScreenInTranslationMode(new TranslationWizardScreenMessage { WizardName = wizardName, ScreenName = screenName });
                Logger.Log(LogLevel.Debug, "GRPC Performed Translation_OpenGuiScreenInTranslationMode - OK");
            }
            catch (RpcException exception)
            {
                Logger.Log(LogLevel.Error, $"GRPC Translation_OpenGuiScreenInTranslationMode - gRPC exception: {exception}");
            }
        }

        public void ExitTranslationMode()
        {
            try
            {
                // As with the call above, a failed exit leaves the flag as it was and is only
                // logged.
                _stub.ExitTranslationMode(new VoidMessage());
                Logger.Log(LogLevel.Debug, "GRPC Performed Translation_ExitTranslationMode - OK");
            }
            catch (RpcException exception)
            {
                Logger.Log(LogLevel.Error, $"GRPC Translation_ExitTranslationMode - gRPC exception: {exception}");
            }
        }

        #endregion
        //////////////////////////////////////////////////////////////////////////////
        #region=============== Task and Class Termination

        private async Task WaitForTasksTermination()
        {
            try
            {
                await _propertyChangedResponsesTask.ConfigureAwait(false);
            }
            catch (Exception e)
            {
                Logger.Log(LogLevel.Error, "Exception in WaitForTasksTermination");
                Logger.Log(e);
            }
            finally
            {
                // Runs whether or not awaiting the reader failed, releasing the call's resources.
                _propertyChangedCall.Dispose();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Ordering matters: the reader stops only on cancellation or server completion, so
                // the Wait below would hang without it while the server keeps the stream open.
                _cancellationTokenSource.Cancel();
                WaitForTasksTermination().Wait();
            }

            base.Dispose(disposing);
        }

        #endregion
    }
}
