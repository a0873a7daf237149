/*
 * Exposes the firmware update manager over gRPC. It returns a snapshot of three status values,
 * accepts a firmware image, cancels an update, and streams property changes and progress events to
 * subscribed clients. The manager is fetched from InterfaceRepository at construction, so it must
 * be registered there before this adapter is created. Subscriptions use the same pattern as the
 * connection service: a linked token ties each stream to both the client and the service-wide
 * token source that Dispose cancels.
 */
using Common.Business;
using GalleNo;
using Grpc.Core;
using Jaldetia.Common.Utilities;
using Jaldetia.Common.Utilities.Logging;
using System;
using System.Threading;
using System.Threading.Tasks;
using Common.Utilities;
using Common.Hardware;
using Common.Hardware.Devices;
using Common.Protos.Utilities;
using Google.Protobuf;
using Common.Business.Interfaces.Managers;
using PropertyChangedWithValueEventArgs = Common.Services.PropertyChangedWithValueEventArgs;

namespace Common.CommandServer.Services
{
    public class FirmwareUpdateManagerService : GalleNo.FirmwareUpdateManagerService.FirmwareUpdateManagerServiceBase
    {
        private IFirmwareUpdateManager _firmwareUpdateManager;
        private readonly CancellationTokenSource _cancellationTokenSource;

        public FirmwareUpdateManagerService()
        {
            // A null lookup aborts construction with ArgumentNullException, which also stops
            // Initialize before any server is started.
            _firmwareUpdateManager = InterfaceRepository.Get<IFirmwareUpdateManager>();

            if (_firmwareUpdateManager == null)
                throw new ArgumentNullException(nameof(_firmwareUpdateManager));

            _cancellationTokenSource = new CancellationTokenSource();
        }

        #region FirmwareUpdateManager commands
        /// <summary>
        /// Reads the three properties one at a time, so the snapshot is not atomic if the manager
        /// changes them between reads.
        /// </summary>
        public override Task<FirmwareUpdateManagerAllValuesMessage> GetAllValues(VoidMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Details, $"GRPC FirmwareUpdateManager_GetAllValues");

            return Task.FromResult(new FirmwareUpdateManagerAllValuesMessage { CanUpdate = _firmwareUpdateManager.CanUpdate, CompletedPackages = _firmwareUpdateManager.CompletedPackages, IsUpdatingSecondaryboardFpga = _firmwareUpdateManager.IsUpdatingSecondaryboardFpga });
        }

        /// <summary>
        /// Same cancellation-to-task helper as in the connection service. A token that is already
        /// cancelled completes the task at once.
        /// </summary>
        private static Task AwaitCancellation(CancellationToken token)
        {
            var completion = new TaskCompletionSource<object>();
            token.Register(() => completion.SetResult(null));
            return completion.Task;
        }

        /// <summary>
        /// Two event sources feed one stream. Property changes pass their real property name, while
        /// manager events are tagged with the fixed name "FirmwareUpdateManager_Event" so the
        /// switch below can tell them apart.
        /// </summary>
        public override async Task PropertyChangedSubscribe(VoidMessage request, IServerStreamWriter<PropertyChangedResponseMessage> responseStream, ServerCallContext context)
        {
            using (var linkedCancellationToken = CancellationTokenSource.CreateLinkedTokenSource(context.CancellationToken, _cancellationTokenSource.Token))
            {
                var streamWriterWrapper = new StreamWriterWrapper<PropertyChangedResponseMessage>(responseStream, linkedCancellationToken.Token);

                // Handler for FirmwareUpdateManager_PropertyChanged.
                EventHandler<PropertyChangedWithValueEventArgs> handlerWithValuePropertyChanged = async (sender, args) => await WritePropertyChangedAsync(streamWriterWrapper, args.PropertyName, args.Value);

                // Handler for FirmwareUpdateManager_Event.
                EventHandler<FirmwareUpdateManagerEventArgs> handlerFirmwareUpdateManager = async (sender, args) => await WritePropertyChangedAsync(streamWriterWrapper, "FirmwareUpdateManager_Event", args);

                // Subscribing to FirmwareUpdateManager_PropertyChanged.
                _firmwareUpdateManager.WithValuePropertyChanged += handlerWithValuePropertyChanged;
                // Both handlers capture this call's wrapper, and both are removed after the wait,
                // so events stop reaching a stream once it has ended.
                _firmwareUpdateManager.FirmwareUpdateManagerEventHandler += handlerFirmwareUpdateManager;
                Logger.Log(LogLevel.Details, $"GRPC FirmwareUpdateManager_PropertyChangedSubscription started.");

                // Start reading queued write tasks from queue.
                var writeResponsesToStreamTask = streamWriterWrapper.WriteMessageSafe("FirmwareUpdateManager", linkedCancellationToken.Token);

                // Block until subscription is cancelled.
                await AwaitCancellation(linkedCancellationToken.Token).ConfigureAwait(false);

                // Unsubscribing from FirmwareUpdateManager_PropertyChanged.
                _firmwareUpdateManager.WithValuePropertyChanged -= handlerWithValuePropertyChanged;
                _firmwareUpdateManager.FirmwareUpdateManagerEventHandler -= handlerFirmwareUpdateManager;
                Logger.Log(LogLevel.Details, $"GRPC FirmwareUpdateManager_PropertyChangedSubscription finished.");

                // Check the cancellation source to identify why the connection terminated.
                if (context.CancellationToken.IsCancellationRequested)
                    Logger.Log(LogLevel.Details, $"GRPC FirmwareUpdateManager_PropertyChangedSubscription - Subscription finished by gRPC client");
                else if (_cancellationTokenSource.Token.IsCancellationRequested)
                    Logger.Log(LogLevel.Details, $"GRPC FirmwareUpdateManager_PropertyChangedSubscription - Subscription finished, because gRPC service terminated");
            }
        }

        /// <summary>
        /// Dispatches on the property name to choose the payload field. CanUpdate and
        /// IsUpdatingSecondaryboardFpga go in BoolValue, CompletedPackages in UintValue, and
        /// manager events are converted to a progress message. Other names write nothing.
        /// </summary>
        private async Task WritePropertyChangedAsync(StreamWriterWrapper<PropertyChangedResponseMessage> responseStream, string propertyName, object value)
        {
            try
            {
                switch (propertyName)
                {
                    case nameof(_firmwareUpdateManager.CanUpdate):
                    case nameof(_firmwareUpdateManager.IsUpdatingSecondaryboardFpga):
                        // An unboxing cast must match exactly, so a CompletedPackages value raised
                        // as int rather than uint would throw here and only be logged.
                        await responseStream.WriteAsync(new PropertyChangedResponseMessage { PropertyName = propertyName, BoolValue = (bool)value });
                        break;
                    case nameof(_firmwareUpdateManager.CompletedPackages):
                        await responseStream.WriteAsync(new PropertyChangedResponseMessage { PropertyName = propertyName, UintValue = (uint)value });
                        break;
                    case "FirmwareUpdateManager_Event":
                        // The case string must match the literal used when the event handler is
                        // attached above, or progress events are silently dropped.
                        await responseStream.WriteAsync(new PropertyChangedResponseMessage { PropertyName = propertyName, FirmwareUpdateManagerProgressMessage = Common.CommandServer.Utilities.ClassToMessage.BuildFirmwareUpdateManagerProgressMessage((FirmwareUpdateManagerEventArgs)value) });
                        break;
                }
            }
            catch (Exception e)
            {
                Logger.Log(LogLevel.Error, "GRPC Error: failed to write FirmwareUpdateManager_PropertyChanged message to gRPC client: " + e.Message);
            }
        }

        /// <summary>
        /// Passes the image type and bytes to the manager and returns the resulting
        /// FirmwarePackageState as its numeric value.
        /// </summary>
        public override Task<UintMessage> Update(UpdateFirmwareRequestMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Details, "GRPC Received Update command");

            FirmwarePackageState bitResult;
            try
            {
                // ToByteArray copies the protobuf ByteString into a new array before handing it to
                // the manager.
                bitResult = _firmwareUpdateManager.Update(request.FirmwareImageType, request.ByteStream.ToByteArray());
            }
            catch (Exception e)
            {
                Logger.Log(LogLevel.Error, $"GRPC Error: FirmwareUpdateManager_Update failed, exception: {e.Message}");
                // Any exception becomes PackageIssueOccurred, so a client always receives a state
                // code and never an RPC error from this call.
                bitResult = FirmwarePackageState.PackageIssueOccurred;
            }

            // The enum is cast to uint for UintMessage, so the client must map the number back to
            // FirmwarePackageState.
            return Task.FromResult(new UintMessage { Message = (uint)bitResult });
        }

        public override Task<VoidMessage> CancelUpdate(VoidMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Details, "GRPC Received CancelUpdate command");

            _firmwareUpdateManager.CancelUpdate();
            return Task.FromResult(new VoidMessage());
        }


        #endregion FirmwareUpdateManager commands

        /// <summary>
        /// Ends every open subscription; it does not cancel a firmware update that is running.
        /// </summary>
        public void Dispose()
        {
            _cancellationTokenSource.Cancel();
        }
    }
}
