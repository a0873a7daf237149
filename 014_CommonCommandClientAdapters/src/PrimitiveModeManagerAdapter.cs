/*
 * Keeps a local copy of the remote primitive-mode manager's Status and forwards mode queries and
 * commands over gRPC. The constructor creates the stub, fetches the first Status with a blocking
 * GetAllValues call, then opens a server-streaming PropertyChanged subscription and starts a
 * background task that reads it and updates Status for each "Status" notification. The Status
 * setter raises a change notification only when the value really changes. Dispose cancels the
 * shared token source, waits for the reader task, and then disposes the streaming call. The other
 * methods are independent blocking calls that log gRPC failures.
 */
using Common.CommandClient.Interfaces;
using Common.Hardware;
using Grpc.Core;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.MVVM;
using System;
using System.Threading.Tasks;
using static GalleNo.PrimitiveModeManagerService;

namespace Common.CommandClient.Adapters
{
    /// <summary>
    /// The token source, the streaming call and its reader task are shared by the constructor, the
    /// reader and Dispose, and they must be set up and torn down in the order those methods use.
    /// </summary>
    public class PrimitiveModeManagerAdapter : DisposableModelBase, IPrimitiveModeManagerAdapter
    {
        //cancellation token source
        private readonly System.Threading.CancellationTokenSource _cancellationTokenSource;

        // client stub
        private PrimitiveModeManagerServiceClient _stub;

        // Async stream listeners
        private AsyncServerStreamingCall<GalleNo.PropertyChangedResponseMessage> _propertyChangedCall;

        // Async stream listeners tasks
        private Task _propertyChangedResponsesTask;

        ///<inheritdoc/>  
        public PrimitiveModeManagerStatus Status { get => _status; private set { if (_status == value) return; _status = value; Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Debug, $"GRPC PrimitiveModeManager Status changed to {_status}"); NotifyPropertyChanged("", "Status"); } }

        /// <summary>
        /// Holds the enum's default (zero) value until InitValues or a stream notification assigns
        /// a different status.
        /// </summary>
        PrimitiveModeManagerStatus _status;


        /// <summary>
        /// Initializes the values
        /// </summary>
        void InitValues()
        {
            // If this fetch fails, Status keeps its default until the first notification arrives
            // from the subscription.
            try
            {
                Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Debug, "GRPC Called PrimitiveModeManager_GetAllValues");
                var res = _stub.GetAllValues(new GalleNo.VoidMessage());
                // Only Status is taken from the reply, and it goes through the property so that a
                // change is logged and notified.
                Status = (PrimitiveModeManagerStatus)res.Status;
            }
            catch (RpcException ex)
            {
                Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, $"GRPC PrimitiveModeManager_GetAllValues - gRPC exception: {ex}");
            }
            catch (Exception ex)
            {
                Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, "Exception in PrimitiveModeManager_GetAllValues");
                Logger.Log(ex);
            }
        }


        /// <summary>
        /// Handler for incoming event notifications of type: PropertyChanged
        /// </summary>
        private async Task HandlePropertyChangedResponsesAsync()
        {
            // Read before the try block, so this relies on the constructor assigning
            // _propertyChangedCall before it starts this task.
            var responseStream = _propertyChangedCall.ResponseStream;
            try
            {
                // The loop ends when the server closes the stream or when the token is cancelled
                // in Dispose; ConfigureAwait(false) means the Status updates may run on a
                // thread-pool thread rather than the constructing thread's context.
                await foreach (var notificationMessage in responseStream.ReadAllAsync(_cancellationTokenSource.Token).ConfigureAwait(false))
                {
                    string prop = notificationMessage.PropertyName;
                    // Only "Status" is handled; notifications for any other property name are read
                    // and ignored.
                    switch (prop)
                    {
                        case "Status":
                            // The enum is carried as an integer in IntValue and is cast back
                            // without range checking.
                            Status = (PrimitiveModeManagerStatus)notificationMessage.IntValue;
                            break;
                    }
                }
            }
            catch (RpcException e)
            {
                // Cancelled is the expected result of Dispose cancelling the token, so it is
                // logged at Debug; any other status code is logged as an error.
                if (e.StatusCode == StatusCode.Cancelled)
                {
                    Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Debug, $"PrimitiveModeManager_PropertyChanged - gRPC Cancelled: e.StatusCode = {e.StatusCode}");
                }
                else
                    Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, $"PrimitiveModeManager_PropertyChanged - gRPC exception: e.StatusCode = {e.StatusCode} (NotCancelled)");
            }
            catch (OperationCanceledException)
            {
                // Cancellation can also surface as OperationCanceledException instead of
                // RpcException; it is likewise treated as a normal end.
                Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Debug, "PrimitiveModeManager_PropertyChanged subscription finished.");
            }
            catch (Exception ex)
            {
                Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, $"Exception in PrimitiveModeManager_PropertyChanged");
                Logger.Log(ex);
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="channel"></param>
        public PrimitiveModeManagerAdapter(Channel channel)
        {
            // Created first because the reader task started below reads this token.
            _cancellationTokenSource = new System.Threading.CancellationTokenSource();

            // initializes the client stub
            _stub = new PrimitiveModeManagerServiceClient(channel);
            // The initial fetch happens before subscribing, so the start value is in place before
            // any notification can arrive.
            InitValues();

            _propertyChangedCall = _stub.PropertyChangedSubscribe(new GalleNo.VoidMessage());
            // The task is stored and not awaited, so the constructor returns while reading
            // continues in the background until Dispose.
            _propertyChangedResponsesTask = HandlePropertyChangedResponsesAsync();

            // Registration happens last, after the initial status and the subscription are both in
            // place.
            Utilities.InterfaceRepository.Add(typeof(IPrimitiveModeManagerAdapter), this);
        }



        ///<inheritdoc/>  
        public bool CanEnterPrimitiveMode()
        {
            try
            {
                Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Debug, "GRPC Called PrimitiveModeManager_CanEnterPrimitiveMode()");
                var res = _stub.CanEnterPrimitiveMode(new GalleNo.VoidMessage());
                return res.Message;
            }
            catch (RpcException ex)
            {
                Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, $"GRPC PrimitiveModeManager_CanEnterPrimitiveMode() - gRPC exception: {ex}");
                // Only RpcException is caught in these methods, so any other exception reaches the
                // caller; false means either "cannot" or "call failed".
                return false;
            }
        }


        ///<inheritdoc/>  
        public bool CanLeavePrimitiveMode()
        {
            try
            {
                Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Debug, "GRPC Called PrimitiveModeManager_CanLeavePrimitiveMode()");
                var res = _stub.CanLeavePrimitiveMode(new GalleNo.VoidMessage());
                return res.Message;
            }
            catch (RpcException ex)
            {
                Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, $"GRPC PrimitiveModeManager_CanLeavePrimitiveMode() - gRPC exception: {ex}");
                return false;
            }
        }

        ///<inheritdoc/>
        public void EnterPrimitiveMode()
        {
            try
            {
                Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Debug, "GRPC Called PrimitiveModeManager_EnterPrimitiveMode()");
                // The reply is ignored; a gRPC failure is only logged.
                _stub.EnterPrimitiveMode(new GalleNo.VoidMessage());
            }
            catch (RpcException ex)
            {
                Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, $"GRPC PrimitiveModeManager_EnterPrimitiveMode() - gRPC exception: {ex}");
            }
        }

        ///<inheritdoc/>
        public void LeavePrimitiveMode()
        {
            try
            {
                Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Debug, "GRPC Called PrimitiveModeManager_LeavePrimitiveMode()");
                _stub.LeavePrimitiveMode(new GalleNo.VoidMessage());
            }
            catch (RpcException ex)
            {
                Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, $"GRPC PrimitiveModeManager_LeavePrimitiveMode() - gRPC exception: {ex}");
            }
        }


        /// <summary>
        /// Handles the termination of all async operation tasks
        /// </summary>
        private async Task WaitForTasksTermination()
        {
            try
            {
                // The reader handles its own exceptions, so this catch only guards against
                // something unexpected.
                await _propertyChangedResponsesTask.ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, $"Exception in WaitForTasksTermination");
                Logger.Log(ex);
            }
            finally
            {
                // The finally block disposes the streaming call even if waiting for the reader
                // throws.
                _propertyChangedCall.Dispose();
            }
        }


        /// <summary>
        /// Dispose method
        /// </summary>
        /// <remarks>
        /// See <a href="https://docs.microsoft.com/en-us/dotnet/standard/garbage-collection/implementing-dispose">Implementing Dispose</a>
        /// </remarks>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Cancelling first makes the read loop end; without it, waiting on the reader
                // would block until the server closed the stream.
                _cancellationTokenSource.Cancel();
                // Blocks the disposing thread until the reader task and the call disposal have
                // finished.
                WaitForTasksTermination().Wait();
            }
            base.Dispose(disposing);
        }
    }
}
