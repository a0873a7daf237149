/*
 * Mirrors a remote material manager over gRPC. The constructor first fetches a full snapshot: the
 * cartridge count, the simulation flag, the active cartridge per channel and the materials array.
 * Only then does it open a server-streaming subscription, so notifications that index into
 * _materials or compare against CartridgeCount find both already set. A background task reads the
 * stream and applies each notification to the same properties and array that GetMaterialForChannel
 * reads, raising CartridgeChanged or ActiveCartridgeChanged as it goes. Dispose cancels the shared
 * token, blocks until the reading task ends and then disposes the streaming call.
 */
namespace Common.CommandClient.Adapters
{
    using System;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using Common.Business;
    using Common.Business.Interfaces.Models;
    using Common.CommandClient.Interfaces;
    using Common.CommandServer.Utilities;
    using Common.Hardware;
    using Common.Services;
    using Common.Utilities;
    using Grpc.Core;
    using Jaldetia.Common.Utilities.Events;
    using Jaldetia.Common.Utilities.Logging;
    using Jaldetia.Common.Utilities.MVVM;
    using GalleNo;
    using static GalleNo.MaterialManagerService;

    public class MaterialManagerAdapter : DisposableModelBase, IMaterialManagerAdapter
    {
        #region Fields
        /// <summary>
        /// Shared by the streaming read loop and Dispose; cancelling it is what ends the
        /// subscription.
        /// </summary>
        private readonly CancellationTokenSource _cancellationTokenSource;
        private MaterialManagerServiceClient _stub;
        private AsyncServerStreamingCall<PropertyChangedResponseMessage> _propertyChangedCall;
        private Task _propertyChangedResponsesTask;
        /// <summary>
        /// Indexed by cartridge index; filled once by InitValues and then updated by notifications.
        /// </summary>
        private IMaterial[] _materials;
        #endregion Fields

        #region Constructors
        public MaterialManagerAdapter(Channel channel)
        {
            _cancellationTokenSource = new CancellationTokenSource();
            _stub = new MaterialManagerServiceClient(channel);
            InitValues();
            _propertyChangedCall = _stub.PropertyChangedSubscribe(new VoidMessage());
            // The async method runs synchronously up to its first await and then returns; the task
            // is kept so Dispose can wait for the loop to finish.
            _propertyChangedResponsesTask =
                HandlePropertyChangedResponsesAsync();
            InterfaceRepository.Add(typeof(IMaterialManagerAdapter), this);
        }

        /// <summary>
        /// Blocking unary call made during construction. On failure the error is logged and nothing
        /// is thrown, so CartridgeCount stays 0 and _materials stays null; every later bounds check
        /// then needs an index below 0 and above -1 at once, rejects all indexes, and the null
        /// array is never touched.
        /// </summary>
        private void InitValues()
        {
            try
            {
                var responseMessage = _stub.GetAllValues(new VoidMessage());

                Logger.Log(LogLevel.Debug, "GRPC Received MaterialManager_AllValues");

                CartridgeCount = responseMessage.CartridgeCount;
                SimulatedApiWrapper = responseMessage.SimulatedApiWrapper;

                // Each integer from the message is cast to the enum, one entry per channel in
                // message order.
                ActiveCartridge = Array.ConvertAll(responseMessage.ActiveCartridgesPerChannel.IntArray.ToArray(),
                     value => (ActiveCartridgeInChannel)value);

                _materials = MessageToClass.BuildMaterialsArray(responseMessage.MaterialsArrayMessage);
            }
            catch (RpcException e)
            {
                Logger.Log(LogLevel.Error,
                    $"GRPC Get MaterialManager_AllValues - gRPC exception: {e}");
            }
            catch (Exception e)
            {
                Logger.Log(LogLevel.Error,
                    $"Exception in MaterialManager_AllValues");
                Logger.Log(e);
            }
        }
        #endregion Constructors

        #region Event Handlers
        private async Task HandlePropertyChangedResponsesAsync()
        {
            var stream = _propertyChangedCall.ResponseStream;
            try
            {
                // ConfigureAwait(false) lets the loop resume on a thread-pool thread, so the
                // events below may be raised off the thread that built the adapter, and Dispose
                // can block on the task without needing the caller's context.
                await foreach (var notificationMessage in stream
                    .ReadAllAsync(_cancellationTokenSource.Token)
                    .ConfigureAwait(false))
                {
                    // Property names that match no case are ignored.
                    switch (notificationMessage.PropertyName)
                    {
                        case nameof(SimulatedApiWrapper):
                            SimulatedApiWrapper = notificationMessage.BoolValue;
                            break;

                        // Replaces the whole per-channel ActiveCartridge array; this name is a
                        // plain string because no member here carries it.
                        case "ActiveCartridgesPerChannel":
                            ActiveCartridge = Array.ConvertAll(notificationMessage.IntArrayMessage.IntArray.ToArray(),
                                value => (ActiveCartridgeInChannel)value);
                            break;

                        // A material whose cartridge index lies outside 0..CartridgeCount-1 is
                        // dropped silently; with CartridgeCount 4, index 3 is stored and index 4
                        // ignored. The slot is replaced before the event fires, so handlers
                        // calling GetMaterialForChannel already see the new material.
                        case nameof(CartridgeChanged):
                            var material = MessageToClass.BuildMaterial(notificationMessage.MaterialMessage);
                            if (material != null && material.CartridgeInfo.CartridgeIndex < CartridgeCount &&
                                material.CartridgeInfo.CartridgeIndex > -1)
                            {
                                _materials[material.CartridgeInfo.CartridgeIndex] = material;
                                CartridgeChanged?.RaiseEvent(this, new CartridgeChangedEventArgs(material));
                            }
                            break;

                        // Despite sharing the ActiveCartridge name, this case leaves the
                        // ActiveCartridge array alone: it sets the Active flag on one cartridge's
                        // existing material object in place and reports the cartridge and flag.
                        case nameof(ActiveCartridge):
                            if (notificationMessage.ChannelBayBoolMessage != null &&
                                notificationMessage.ChannelBayBoolMessage.Cartridge < CartridgeCount &&
                                notificationMessage.ChannelBayBoolMessage.Cartridge > -1)
                            {
                                _materials[notificationMessage.ChannelBayBoolMessage.Cartridge].CartridgeInfo.Active = notificationMessage.ChannelBayBoolMessage.BoolValue;
                                ActiveCartridgeChanged?.RaiseEvent(this, new ChannelBayBoolEventArgs(
                                    notificationMessage.ChannelBayBoolMessage.Cartridge,
                                    notificationMessage.ChannelBayBoolMessage.BoolValue));
                            }
                            break;
                    }
                }
            }
            catch (RpcException e) when (e.StatusCode == StatusCode.Cancelled)
            {
                Logger.Log(LogLevel.Debug,
                    $"MaterialManager_PropertyChanged - gRPC Cancelled: e.StatusCode = {e.StatusCode}");
            }
            catch (RpcException e)
            {
                Logger.Log(LogLevel.Error,
                    $"MaterialManager_PropertyChanged - gRPC exception: e.StatusCode = {e.StatusCode} (NotCancelled)");
            }
            catch (OperationCanceledException)
            {
                Logger.Log(LogLevel.Debug, "MaterialManager_PropertyChanged subscription finished.");
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error,
                    $"Exception in MaterialManager_PropertyChanged");
                Logger.Log(ex);
            }
        }

        #endregion Event Handlers

        #region Properties
        public int CartridgeCount { get; private set; }

        public ActiveCartridgeInChannel[] ActiveCartridge { get; private set; }

        public event EventHandler<CartridgeChangedEventArgs> CartridgeChanged;

        public event EventHandler<ChannelBayBoolEventArgs> ActiveCartridgeChanged;

        public bool SimulatedApiWrapper { get; private set; }
        #endregion Properties

        #region Methods
        /// <summary>
        /// Returns the material at the given cartridge index, or null for any index outside
        /// 0..CartridgeCount-1, which is every index when the snapshot failed.
        /// </summary>
        public IMaterial GetMaterialForChannel(int cartridge)
        {
            if (cartridge < CartridgeCount && cartridge > -1)
                return _materials[cartridge];

            return null;
        }

        /// <summary>
        /// Blocking call whose reply is discarded; failures are logged and not rethrown, so callers
        /// cannot tell whether it succeeded.
        /// </summary>
        public void UpdateCompatibleMaterials()
        {
            try
            {
                Logger.Log(LogLevel.Debug, "GRPC MaterialManager_UpdateCompatibleMaterials called");
                _ = _stub.UpdateCompatibleMaterials(new VoidMessage());
            }
            catch (RpcException e)
            {
                Logger.Log(LogLevel.Error,
                    $"GRPC Get MaterialManager_UpdateCompatibleMaterials - gRPC exception: {e}");
            }
            catch (Exception e)
            {
                Logger.Log(LogLevel.Error,
                    $"Exception in MaterialManager_UpdateCompatibleMaterials");
                Logger.Log(e);
            }
        }

        /// <summary>
        /// The read loop catches its own exceptions, so the await normally just waits for it to
        /// end; the finally disposes the streaming call even if waiting threw.
        /// </summary>
        private async Task WaitForTasksTermination()
        {
            try
            {
                await _propertyChangedResponsesTask.ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error,
                    $"Exception in WaitForTasksTermination");
                Logger.Log(ex);
            }
            finally
            {
                _propertyChangedCall.Dispose();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Cancel must come first: without it the blocking Wait would last until the server
                // closed the stream.
                _cancellationTokenSource.Cancel();
                WaitForTasksTermination().Wait();
            }

            base.Dispose(disposing);
        }
        #endregion Methods
    }
}
