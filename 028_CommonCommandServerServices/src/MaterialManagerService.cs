/*
 * Exposes the material manager from InterfaceRepository over gRPC. It offers a snapshot of
 * cartridge count, simulation flag, active cartridge per channel and each cartridge's material, a
 * command to refresh compatible materials, and a subscription stream. The subscription turns three
 * manager events into PropertyChangedResponseMessage writes keyed by property name. A service-wide
 * cancellation source, cancelled by Dispose, ends every open subscription, alongside each client's
 * own cancellation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Common.Business;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Models;
using Common.CommandServer.Utilities;
using Common.Protos.Utilities;
using Common.Services;
using Common.Utilities;
using Grpc.Core;
using Jaldetia.Common.Utilities.Events;
using Jaldetia.Common.Utilities.Logging;
using GalleNo;
using static GalleNo.MaterialManagerService;

namespace Common.CommandServer.Services
{
    public class MaterialManagerService : MaterialManagerServiceBase
    {
        #region Private  members

        private IMaterialManager _materialManager;
        /// <summary>
        /// Shared by all subscriptions; linking it into each call's token is what lets Dispose
        /// close all of them.
        /// </summary>
        private readonly CancellationTokenSource _cancellationTokenSource;

        #endregion Private  members

        #region Constructors

        /// <summary>
        /// The manager must already be registered in InterfaceRepository; otherwise construction
        /// fails with ArgumentNullException.
        /// </summary>
        public MaterialManagerService()
        {
            _materialManager = InterfaceRepository.Get<IMaterialManager>();
            if (_materialManager == null)
                throw new ArgumentNullException(nameof(_materialManager));

            _cancellationTokenSource = new CancellationTokenSource();
        }

        #endregion Constructors

        #region Service interface methods

        public override Task<MaterialManagerAllValuesMessage> GetAllValues(VoidMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Debug, "GRPC MaterialManager_GetAllValues");

            // Each ActiveCartridge entry is cast to int one by one, and materials are gathered by
            // cartridge index through BuildMaterialsArrayPerChannel.
            var response = new MaterialManagerAllValuesMessage
            {
                CartridgeCount = _materialManager.CartridgeCount,
                SimulatedApiWrapper = _materialManager.SimulatedApiWrapper,
                ActiveCartridgesPerChannel =
                    ClassToMessage.BuildIntArrayMessage(Array.ConvertAll(_materialManager.ActiveCartridge,
                        value => (int)value)),

                MaterialsArrayMessage =
                    ClassToMessage.BuildMaterialsArrayMessage(BuildMaterialsArrayPerChannel())
            };
            
            return Task.FromResult(response);
        }

        /// <summary>
        /// Asks the manager for the material of each index from 0 to CartridgeCount minus 1, so
        /// array position equals cartridge index. With a count of 3 it holds the materials for
        /// cartridges 0, 1 and 2, and with a count of 0 it is empty.
        /// </summary>
        private IMaterial[] BuildMaterialsArrayPerChannel()
        {
            var materialsPerCh = new List<IMaterial>();
            for (var i = 0; i < _materialManager.CartridgeCount; i++)
                materialsPerCh.Add(_materialManager.GetMaterialForCartridge(i));

            return materialsPerCh.ToArray();
        }

        /// <summary>
        /// Completes, without faulting, once the token is cancelled, or immediately if it already
        /// is.
        /// </summary>
        private static Task AwaitCancellation(CancellationToken token)
        {
            var completion = new TaskCompletionSource<object>();
            // ReSharper disable once AccessToDisposedClosure
            token.Register(() => completion.SetResult(null));
            return completion.Task;
        }

        /// <summary>
        /// Each handler turns one manager event into a write on the stream wrapper.
        /// WithValuePropertyChanged passes its own name and value, CartridgeChanged sends the new
        /// material under the name CartridgeChanged, and ActiveCartridgeChanged sends its whole
        /// arguments under ActiveCartridge. The method then waits until the client cancels or
        /// Dispose is called.
        /// </summary>
        public override async Task PropertyChangedSubscribe(VoidMessage request, IServerStreamWriter<PropertyChangedResponseMessage> responseStream, ServerCallContext context)
        {
            using (var linkedCancellationToken = CancellationTokenSource.CreateLinkedTokenSource(context.CancellationToken, _cancellationTokenSource.Token))
            {
                var streamWriterWrapper = new StreamWriterWrapper<PropertyChangedResponseMessage>(responseStream, linkedCancellationToken.Token);

                EventHandler<PropertyChangedWithValueEventArgs> handlerWithValuePropertyChanged =
                    async (sender, args) => await WritePropertyChangedAsync(streamWriterWrapper, args.PropertyName, args.Value);

                EventHandler<CartridgeChangedEventArgs> handlerCartridgeChanged =
                    async (sender, args) => await WritePropertyChangedAsync(streamWriterWrapper, "CartridgeChanged", args.Material);

                EventHandler<ChannelBayBoolEventArgs> handlerActiveCartridgeChanged =
                    async (sender, args) => await WritePropertyChangedAsync(streamWriterWrapper, "ActiveCartridge", args);

                _materialManager.WithValuePropertyChanged += handlerWithValuePropertyChanged;
                _materialManager.CartridgeChanged += handlerCartridgeChanged;
                _materialManager.ActiveCartridgeChanged += handlerActiveCartridgeChanged;
                
                Logger.Log(LogLevel.Debug, "GRPC MaterialManager_PropertyChangedSubscription started.");

                var writeResponsesToStreamTask = streamWriterWrapper.WriteMessageSafe("MaterialManager", linkedCancellationToken.Token);

                await AwaitCancellation(linkedCancellationToken.Token)
                    .ConfigureAwait(false);

                // Handlers are removed only after cancellation, so until then every subscribed
                // event writes to this client's stream.
                _materialManager.WithValuePropertyChanged -= handlerWithValuePropertyChanged;
                _materialManager.CartridgeChanged -= handlerCartridgeChanged;
                _materialManager.ActiveCartridgeChanged -= handlerActiveCartridgeChanged;
                
                Logger.Log(LogLevel.Debug, "GRPC MaterialManager_PropertyChangedSubscription finished.");

                // Client cancellation is tested first, so it wins the log message when both tokens
                // have fired.
                if (context.CancellationToken.IsCancellationRequested)
                    Logger.Log(LogLevel.Debug, $"GRPC MaterialManager_PropertyChangedSubscription - Subscription finished by gRPC client");
                else if ((_cancellationTokenSource.Token.IsCancellationRequested))
                    Logger.Log(LogLevel.Debug, $"GRPC MaterialManager_PropertyChangedSubscription - Subscription finished, because gRPC service terminated");
            }
        }

        /// <summary>
        /// Only four names produce a message, so any other property name reported through
        /// WithValuePropertyChanged is dropped. value is cast to the type each name implies, and a
        /// mismatch throws InvalidCastException, which the catch logs like a failed write instead
        /// of letting it escape the async event handler.
        /// </summary>
        private async Task WritePropertyChangedAsync(StreamWriterWrapper<PropertyChangedResponseMessage> responseStream, string propertyName, object value)
        {
            try
            {
                switch (propertyName)
                {
                    case "SimulatedApiWrapper":
                        await responseStream.WriteAsync(new PropertyChangedResponseMessage
                        {
                            PropertyName = propertyName,
                            BoolValue = (bool)value
                        });
                        break;

                    // Unlike GetAllValues, which converts each entry, this case casts value
                    // directly to int[].
                    case "ActiveCartridgesPerChannel":
                        await responseStream.WriteAsync(new PropertyChangedResponseMessage
                        {
                            PropertyName = propertyName,
                            IntArrayMessage = ClassToMessage.BuildIntArrayMessage((int[])value)
                        });
                        break;

                    case "CartridgeChanged":
                    {
                        await responseStream.WriteAsync(new PropertyChangedResponseMessage
                        {
                            PropertyName = propertyName,
                            MaterialMessage = ClassToMessage.BuildMaterialMessage((IMaterial) value)
                        });
                        break;
                    }

                    // Both fields are read from the ChannelBayBoolEventArgs passed on unchanged by
                    // the ActiveCartridgeChanged handler.
                    case "ActiveCartridge":
                    {
                        await responseStream.WriteAsync(new PropertyChangedResponseMessage
                        {
                            PropertyName = propertyName,
                            ChannelBayBoolMessage = new ChannelBayBoolMessage
                            {
                                Cartridge = ((ChannelBayBoolEventArgs) value).Cartridge,
                                BoolValue = ((ChannelBayBoolEventArgs) value).BoolValue
                            }
                        });
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Log(LogLevel.Error, "GRPC Error: failed to write MaterialManager_PropertyChanged message to gRPC client: " + e.Message);
            }
        }

        public override Task<VoidMessage> UpdateCompatibleMaterials(VoidMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Debug, $"GRPC Received UpdateCompatibleMaterials command");

            // The request carries no data, and the reply is an empty message returned once the
            // manager's update has returned.
            _materialManager.UpdateCompatibleMaterials();

            return Task.FromResult(new VoidMessage());
        }

        /// <summary>
        /// Cancels the shared source, which completes the wait in every open
        /// PropertyChangedSubscribe call, so each one detaches its handlers and returns.
        /// </summary>
        public void Dispose()
        {
            _cancellationTokenSource.Cancel();
        }

        #endregion Service interface methods
    }
}
