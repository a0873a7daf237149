/*
 * Client-side mirror of a firmware update service over gRPC. Construction loads the current update
 * state in one call and opens a server stream of property changes. A background reader then
 * updates CanUpdate, IsUpdatingSecondaryboardFpga and CompletedPackages from that stream and turns
 * progress messages into FirmwareUpdateManagerEventHandler events. Update uploads a file's bytes
 * when the requested image type is a package and returns the server's package state, while
 * CancelUpdate forwards a cancel request. Dispose cancels the shared token, waits for the reader
 * to stop and then disposes the streaming call.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Common.Business;
using Common.CommandClient.Interfaces;
using Common.CommandServer.Utilities;
using Common.ExtensionMethod;
using Common.Utilities;
using Grpc.Core;
using Jaldetia.Common.Utilities.Events;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.MVVM;
using Jaldetia.Common.Utilities.Wrappers;
using GalleNo;

namespace Common.CommandClient.Adapters
{
    public class FirmwareUpdateManagerAdapter : DisposableModelBase, IFirmwareUpdateManagerAdapter
    {
        /// <summary>
        /// Shared with the reader task; cancelling it in Dispose ends the stream loop.
        /// </summary>
        private readonly CancellationTokenSource _cancellationTokenSource;

        private FirmwareUpdateManagerService.FirmwareUpdateManagerServiceClient _stub;

        private AsyncServerStreamingCall<PropertyChangedResponseMessage> _propertyChangedCall;

        private Task _propertyChangedResponsesTask;

        /// <summary>
        /// Used by Update both for the file-existence check and for reading package bytes.
        /// </summary>
        private readonly FileSystem _fileSystem;

        //////////////////////////////////////////////////////////////////////////////
        #region================ Creation

        public FirmwareUpdateManagerAdapter(Channel channel)
        {
            _cancellationTokenSource = new CancellationTokenSource();

            _fileSystem = new FileSystem();

            _stub = new FirmwareUpdateManagerService.FirmwareUpdateManagerServiceClient(channel);

            // All setup runs in the constructor: the blocking GetAllValues call, the subscription
            // and the registration all finish before it returns.
            InitValues();

            _propertyChangedCall = _stub.PropertyChangedSubscribe(new VoidMessage());
            // Started without awaiting; only Dispose waits on it.
            _propertyChangedResponsesTask = HandlePropertyChangedResponsesAsync();

            InterfaceRepository.Add(typeof(IFirmwareUpdateManagerAdapter), this);
        }

        private void InitValues()
        {
            try
            {
                FirmwareUpdateManagerAllValuesMessage storeAllValues = _stub.GetAllValues(new VoidMessage());
                Logger.Log(LogLevel.Debug, "GRPC Received FirmwareUpdateManager_AllValues");

                CompletedPackages = storeAllValues.CompletedPackages;
                IsUpdatingSecondaryboardFpga = storeAllValues.IsUpdatingSecondaryboardFpga;
                CanUpdate = storeAllValues.CanUpdate;
            }
            catch (RpcException exception)
            {
                // Errors are logged and not rethrown. If GetAllValues fails, the three properties
                // keep their defaults (0, false, false) until the stream reports otherwise.
                Logger.Log(LogLevel.Error, $"GRPC Get FirmwareUpdateManager_AllValues - gRPC exception: {exception}");
            }
            catch (Exception e)
            {
                Logger.Log(LogLevel.Error, "Exception in FirmwareUpdateManager_AllValues");
                Logger.Log(e);
            }
        }

        #endregion
        //////////////////////////////////////////////////////////////////////////////
        #region================ Properties

        public uint CompletedPackages { get; private set; }

        /// <summary>
        /// Unlike CanUpdate, this property and CompletedPackages raise no change notification when
        /// the stream updates them, so listeners see new values only when they read them.
        /// </summary>
        public bool IsUpdatingSecondaryboardFpga { get; private set; }

        private bool _canUpdate;

        public bool CanUpdate
        {
            get => _canUpdate;
            private set
            {
                // Only a real change is logged and announced under the property's own name.
                if (value == _canUpdate) return;
                _canUpdate = value;
                Logger.Log(LogLevel.Debug, $"GRPC FirmwareUpdateManager CanUpdate changed to {_canUpdate}");
                NotifyPropertyChanged(nameof(CanUpdate));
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
                // Runs for the adapter's lifetime. With ConfigureAwait(false), the setters and the
                // event below may run on a thread-pool thread rather than on the subscriber's
                // thread.
                await foreach (PropertyChangedResponseMessage notificationMessage in stream.ReadAllAsync(_cancellationTokenSource.Token).ConfigureAwait(false))
                {
                    // Names not listed here are ignored.
                    switch (notificationMessage.PropertyName)
                    {
                        case nameof(CanUpdate):
                            CanUpdate = notificationMessage.BoolValue;
                            break;

                        case nameof(IsUpdatingSecondaryboardFpga):
                            IsUpdatingSecondaryboardFpga = notificationMessage.BoolValue;
                            break;

                        case nameof(CompletedPackages):
                            CompletedPackages = notificationMessage.UintValue;
                            break;

                        // Progress messages arrive on the same stream under this fixed name
                        // instead of a property name. Their numeric status, image type and package
                        // state are cast straight to the client enums, so both sides must use the
                        // same numbering.
                        case "FirmwareUpdateManager_Event":
                            FirmwareUpdateManagerEventArgs args = new FirmwareUpdateManagerEventArgs((FirmwareUpdateManagerStatus)notificationMessage.FirmwareUpdateManagerProgressMessage.Status,
                                (Hardware.FirmwareImageType)notificationMessage.FirmwareUpdateManagerProgressMessage.FirmwareImageType,
                                notificationMessage.FirmwareUpdateManagerProgressMessage.Progress)
                            {
                                PackageState = (FirmwarePackageState)notificationMessage.FirmwareUpdateManagerProgressMessage.PackageState
                            };

                            Logger.Log(LogLevel.Debug, $"GRPC FirmwareUpdateManager_Event received: Status = {args.Status}, ImageType = {args.ImageType}, Progress = {args.Progress}, PackageState = {args.PackageState}");

                            // The null-conditional call skips raising when nobody has subscribed.
                            FirmwareUpdateManagerEventHandler?.RaiseEvent(this, args);
                            break;
                    }
                }
            }
            catch (RpcException exception)
            {
                // Cancellation from Dispose can arrive with Cancelled status and is logged only at
                // Debug.
                if (exception.StatusCode == StatusCode.Cancelled)
                {
                    Logger.Log(LogLevel.Debug, $"FirmwareUpdateManager_PropertyChanged - gRPC Cancelled: e.StatusCode = {exception.StatusCode}");
                }
                else
                {
                    Logger.Log(LogLevel.Error, $"FirmwareUpdateManager_PropertyChanged - gRPC exception: e.StatusCode = {exception.StatusCode} (NotCancelled)");
                }
            }
            catch (OperationCanceledException)
            {
                Logger.Log(LogLevel.Debug, "FirmwareUpdateManager_PropertyChanged subscription finished.");
            }
            catch (Exception e)
            {
                // All exceptions end here, so the task completes without faulting and the wait in
                // Dispose returns.
                Logger.Log(LogLevel.Error, "Exception in FirmwareUpdateManager_PropertyChanged");
                Logger.Log(e);
            }
        }

        #endregion
        //////////////////////////////////////////////////////////////////////////////
        #region================ Methods

        public FirmwarePackageState Update(uint upgradeCode, string filePath)
        {
            // Null and empty paths both raise ArgumentNullException. This check and the
            // file-existence check run before the try, so they reach the caller instead of
            // becoming FirmwarePackageState.Error.
            if (string.IsNullOrEmpty(filePath))
                throw new ArgumentNullException(nameof(filePath));

            if (filePath != null && !_fileSystem.FileExists(filePath))
                throw new FileNotFoundException(filePath);

            // Stays null for non-package image types. For example, an upgradeCode with only
            // PackagePrinterFpga set passes the test below and the whole file is read. A code with
            // none of the five flags leaves this null, so the file must exist but its contents are
            // not sent.
            byte[] byteStream = null;

            // Only package is send in order to simplify GM package manager server
            // if the image type includes any FPGA it is considerated a package automatically
            if (((upgradeCode & (uint)Hardware.FirmwareImageType.PackagePrinterAndDispenserFpgas) > 0) ||
                ((upgradeCode & (uint)Hardware.FirmwareImageType.PackagePrinterFpga) > 0) ||
                ((upgradeCode & (uint)Hardware.FirmwareImageType.PackageDispenserFpga) > 0) ||
                ((upgradeCode & (uint)Hardware.FirmwareImageType.PackageSecondaryboardFpga) > 0) ||
                ((upgradeCode & (uint)Hardware.FirmwareImageType.PackageDispenserRobotBoard) > 0)
                )
            {
                // Read outside the try block, so an I/O error while reading propagates to the
                // caller.
                byteStream = _fileSystem.ReadAllBytes(filePath);
            }

            try
            {
                Logger.Log(LogLevel.Debug, $"GRPC Called FirmwareUpdateManager_Update for upgradeCode = {upgradeCode}");

                // A null buffer becomes ByteString.Empty; otherwise CopyFrom copies the bytes into
                // the request message.
                Google.Protobuf.ByteString byteString = byteStream == null ? Google.Protobuf.ByteString.Empty : Google.Protobuf.ByteString.CopyFrom(byteStream);
                var storeUpdateFirmware = _stub.Update(new UpdateFirmwareRequestMessage { FirmwareImageType = upgradeCode, ByteStream = byteString });
                // The server's numeric reply is cast directly to FirmwarePackageState.
                return (FirmwarePackageState)storeUpdateFirmware.Message;
            }
            catch (RpcException exception)
            {
                // Any RPC or other failure after the request starts is returned as
                // FirmwarePackageState.Error rather than thrown.
                Logger.Log(LogLevel.Error, $"GRPC FirmwareUpdateManager_Update - gRPC exception: {exception}");
                return FirmwarePackageState.Error;
            }
            catch (Exception e)
            {
                Logger.Log(LogLevel.Error, "Exception in FirmwareUpdateManager_Update");
                Logger.Log(e);
                return FirmwarePackageState.Error;
            }
        }

        /// <summary>
        /// Returns nothing and swallows failures after logging them, so the caller cannot tell
        /// whether the cancel reached the server.
        /// </summary>
        public void CancelUpdate()
        {
            try
            {
                Logger.Log(LogLevel.Debug, "GRPC Called FirmwareUpdateManager_CancelUpdate");
                _stub.CancelUpdate(new VoidMessage());
            }
            catch (RpcException exception)
            {
                Logger.Log(LogLevel.Error, $"GRPC FirmwareUpdateManager_CancelUpdate - gRPC exception: {exception}");
            }
            catch (Exception e)
            {
                Logger.Log(LogLevel.Error, "Exception in FirmwareUpdateManager_CancelUpdate");
                Logger.Log(e);
            }
        }

        /// <summary>
        /// Raised by the stream reader for each FirmwareUpdateManager_Event message.
        /// </summary>
        public event EventHandler<FirmwareUpdateManagerEventArgs> FirmwareUpdateManagerEventHandler;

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
                // Disposed in finally so the call is released even if the awaited task throws.
                _propertyChangedCall.Dispose();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Cancelling first lets the read loop exit; without it, Wait would block until the
                // server ended the stream.
                _cancellationTokenSource.Cancel();
                // Blocks the disposing thread until the reader task finishes.
                WaitForTasksTermination().Wait();
            }

            base.Dispose(disposing);
        }

        #endregion
    }
}
