/*
 * Mirrors a server-side connection service over gRPC. It reads the connected-client count once,
 * keeps it current from a server stream, and forwards handshake and disconnect requests. The
 * constructor only builds the client stub, so Init must be called next. Init fetches the initial
 * value, opens the PropertyChangedSubscribe stream, starts the background reader task and
 * registers the instance in InterfaceRepository under IConnectionAdapter. The reader task and
 * Dispose share the cancellation token source: Dispose cancels it, blocks until the reader ends
 * and then disposes the streaming call.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Common.CommandClient.Interfaces;
using Common.CommandServer.Utilities;
using Common.ExtensionMethod;
using Common.Utilities;
using Grpc.Core;
using Newtonsoft.Json.Linq;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.MVVM;
using GalleNo;

namespace Common.CommandClient.Adapters
{
    public class ConnectionAdapter : DisposableModelBase, IConnectionAdapter
    {
        /// <summary>
        /// Shared by the stream reader and Dispose; cancelling it is what ends the otherwise
        /// open-ended read loop.
        /// </summary>
        private readonly CancellationTokenSource _cancellationTokenSource;

        private ConnectionService.ConnectionServiceClient _stub;

        /// <summary>
        /// Opened in Init and disposed only in WaitForTasksTermination, after the reader task has
        /// finished using its ResponseStream.
        /// </summary>
        private AsyncServerStreamingCall<PropertyChangedResponseMessage> _propertyChangedCall;

        /// <summary>
        /// Background reader started in Init; only disposal waits on it.
        /// </summary>
        private Task _propertyChangedResponsesTask;

        //////////////////////////////////////////////////////////////////////////////
        #region================ Creation

        public ConnectionAdapter(Channel channel)
        {
            _cancellationTokenSource = new CancellationTokenSource();

            _stub = new ConnectionService.ConnectionServiceClient(channel);
        }

        public void Init()
        {
            // The initial value is fetched before subscribing, so NumClientsConnected already
            // holds a value before any change message arrives.
            InitValues();

            _propertyChangedCall = _stub.PropertyChangedSubscribe(new VoidMessage());
            // Not awaited: the reader runs for the adapter's lifetime and is awaited only during
            // disposal.
            _propertyChangedResponsesTask = HandlePropertyChangedResponsesAsync();

            InterfaceRepository.Add(typeof(IConnectionAdapter), this);
        }

        private void InitValues()
        {
            try
            {
                IntMessage stubNumClientsConnected = _stub.GetNumClientsConnected(new VoidMessage());
                Logger.Log(LogLevel.Debug, $"GRPC Received Connection_NumClients = {stubNumClientsConnected.Message}");

                NumClientsConnected = stubNumClientsConnected.Message;
            }
            catch (RpcException exception)
            {
                // Failures are logged and not rethrown, so Init does not throw on an RpcException
                // here.
                Logger.Log(LogLevel.Error, $"GRPC Get Connection_NumClients - gRPC exception: {exception}");

                // The count falls back to 0 when the server cannot be reached.
                NumClientsConnected = 0;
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
                // With ConfigureAwait(false), each iteration may resume on a thread-pool thread,
                // so the setter and its change notification can run off the caller's thread. The
                // loop ends when the server closes the stream or the token is cancelled.
                await foreach (PropertyChangedResponseMessage notificationMessage in stream.ReadAllAsync(_cancellationTokenSource.Token).ConfigureAwait(false))
                {
                    // Only NumClientsConnected is handled; messages for any other property name
                    // are ignored.
                    switch (notificationMessage.PropertyName)
                    {
                        case nameof(NumClientsConnected):
                            NumClientsConnected = notificationMessage.IntValue;
                            break;
                    }
                }
            }
            catch (RpcException exception)
            {
                // Cancelling the token can surface here with Cancelled status, which is the normal
                // shutdown path and is logged only at Debug.
                if (exception.StatusCode == StatusCode.Cancelled)
                {
                    Logger.Log(LogLevel.Debug, $"Connection_PropertyChanged - gRPC Cancelled: e.StatusCode = {exception.StatusCode}");
                }
                else
                {
                    Logger.Log(LogLevel.Error, $"Connection_PropertyChanged - gRPC exception: e.StatusCode = {exception.StatusCode} (NotCancelled)");
                }
            }
            catch (OperationCanceledException)
            {
                Logger.Log(LogLevel.Debug, "Connection_PropertyChanged subscription finished.");
            }
            catch (Exception e)
            {
                // Every exception is caught, so the task completes without faulting and the wait
                // in WaitForTasksTermination can return.
                Logger.Log(LogLevel.Error, "Exception in Connection_PropertyChanged");
                Logger.Log(e);
            }
        }

        #endregion
        //////////////////////////////////////////////////////////////////////////////
        #region================ Properties

        private int _numClientsConnected;

        public int NumClientsConnected
        {
            get => _numClientsConnected;
            private set
            {
                // A repeated value, e.g. the server resending 3 while the count is already 3,
                // raises no log entry and no notification.
                if (_numClientsConnected == value) return;
                _numClientsConnected = value;
                Logger.Log(LogLevel.Debug, $"GRPC Connection NumClientsConnected changed to {_numClientsConnected}");
                NotifyPropertyChanged(string.Empty);
            }
        }

        #endregion
        //////////////////////////////////////////////////////////////////////////////
        #region================ Methods

        public bool Handshake()
        {
            // Returns false both when there is no stub and when the RPC fails, so callers cannot
            // tell the two apart. True means the server answered.
            if (_stub == null)
            {
                Logger.Log(LogLevel.Error, "GRPC Connection stub is 'null'. Cannot call Connection_Handshake");
                return false;
            }
            else
            {
                try
                {
                    VoidMessage stubConnectionHandshake = _stub.Handshake(new VoidMessage());
                    Logger.Log(LogLevel.Debug, "GRPC Performed Connection_Handshake - OK");
                    return true;
                }
                catch (RpcException)
                {
                    return false;
                }
            }
        }

        public void Disconnect()
        {
            if (_stub == null)
            {
                Logger.Log(LogLevel.Error, "GRPC Connection stub is 'null'. Cannot call Connection_Disconnect");
            }
            else
            {
                // RPC failures are swallowed without logging, so Disconnect never reports whether
                // the server got the request.
                try
                {
                    VoidMessage stubConnectionDisconnect = _stub.Disconnect(new VoidMessage());
                    Logger.Log(LogLevel.Debug, "GRPC Performed Connection_Disconnect - OK");
                }
                catch (RpcException)
                {
                }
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
                // In finally so the call is released even if awaiting the task throws.
                _propertyChangedCall.Dispose();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Cancel must come before the wait; otherwise Wait would block until the server
                // itself closed the stream.
                _cancellationTokenSource.Cancel();
                // Blocks the disposing thread until the reader task has ended.
                WaitForTasksTermination().Wait();
            }

            base.Dispose(disposing);
        }

        #endregion
    }
}
