/*
 * Exposes maintenance sequence and primitive configuration over gRPC, backed by the operation
 * factory from InterfaceRepository and an injected application configuration object. Sequence
 * configurations travel as one JSON string per sequence, produced through
 * OperationSequenceConfigurationWrapper when read and parsed back through it on update. An
 * accepted update is also saved through the application configuration. Subscribers receive the
 * full sequence list each time the factory raises MaintenanceConfigurationUpdated. One
 * cancellation source, cancelled by Dispose, ends every open subscription and signals every
 * running RunPrimitive call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Common.Business;
using Common.Business.Configuration;
using Common.Business.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Factories;
using Common.CommandServer.Utilities;
using Common.Protos.Utilities;
using Common.Utilities;
using Cyclone.Business.Interfaces;
using Grpc.Core;
using Newtonsoft.Json;
using Jaldetia.Common.Utilities.Logging;
using GalleNo;
using static GalleNo.MaintenanceSequencesService;

namespace Common.CommandServer.Services
{
    public class MaintenanceSequencesService : MaintenanceSequencesServiceBase
    {
        #region Private  members

        /// <summary>
        /// Service-wide token source, linked into each subscription and each RunPrimitive call so
        /// that Dispose stops all of them together.
        /// </summary>
        private readonly CancellationTokenSource _cancellationTokenSource;
        private IOperationFactory _operationFactory;
        private IAppConfigurationAccess _appConfiguration;

        #endregion Private  members

        #region Constructors

        /// <summary>
        /// The factory lookup is checked before the argument, so a missing factory registration is
        /// reported even when appConfiguration is also null.
        /// </summary>
        public MaintenanceSequencesService(IAppConfigurationAccess appConfiguration)
        {
            _operationFactory = InterfaceRepository.Get<IOperationFactory>();
            if (_operationFactory == null)
                throw new ArgumentNullException(nameof(_operationFactory));

            if (appConfiguration == null)
                throw new ArgumentNullException(nameof(appConfiguration));

            _appConfiguration = appConfiguration;
            _cancellationTokenSource = new CancellationTokenSource();
        }

        #endregion Constructors

        #region Service interface methods

        /// <summary>
        /// The linked token fires when either the client cancels the call or Dispose cancels the
        /// service source. Until then, each MaintenanceConfigurationUpdated event re-reads the
        /// whole sequence list and writes it through the stream wrapper, while this method only
        /// waits for cancellation.
        /// </summary>
        public override async Task PropertyChangedSubscribe(VoidMessage request, IServerStreamWriter<PropertyChangedResponseMessage> responseStream, ServerCallContext context)
        {
            using (var linkedCancellationToken = CancellationTokenSource.CreateLinkedTokenSource(context.CancellationToken, _cancellationTokenSource.Token))
            {
                var streamWriterWrapper = new StreamWriterWrapper<PropertyChangedResponseMessage>(responseStream, linkedCancellationToken.Token);

                EventHandler<EventArgs> handlerMaintenanceConfigurationUpdated =
                    async (sender, args) => await WritePropertyChangedAsync(streamWriterWrapper, "MaintenanceConfigurationUpdated", GetOperationSequenceConfigurations());

                _operationFactory.MaintenanceConfigurationUpdated += handlerMaintenanceConfigurationUpdated;

                Logger.Log(LogLevel.Debug, "GRPC MaintenanceSequences_PropertyChangedSubscription started.");
                var writeResponsesToStreamTask = streamWriterWrapper.WriteMessageSafe("MaintenanceSequences", linkedCancellationToken.Token);

                await AwaitCancellation(linkedCancellationToken.Token).ConfigureAwait(false);

                // The handler is detached only after cancellation, so events raised before then
                // keep writing to this stream; after detaching, this subscription receives nothing
                // more.
                _operationFactory.MaintenanceConfigurationUpdated -= handlerMaintenanceConfigurationUpdated;
                Logger.Log(LogLevel.Debug, "GRPC MaintenanceSequences_PropertyChangedSubscription finished.");

                // The client token is checked first, so if both the client and the service have
                // cancelled, the end is logged as client-initiated.
                if (context.CancellationToken.IsCancellationRequested)
                    Logger.Log(LogLevel.Debug, $"GRPC MaintenanceSequences_PropertyChangedSubscription - Subscription finished by gRPC client");
                else if ((_cancellationTokenSource.Token.IsCancellationRequested))
                    Logger.Log(LogLevel.Debug, $"GRPC MaintenanceSequences_PropertyChangedSubscription - Subscription finished, because gRPC service terminated");
            }
        }

        /// <summary>
        /// Only the name MaintenanceConfigurationUpdated produces a message, and any other name
        /// writes nothing. Failures are logged and swallowed because the caller is an async
        /// event-handler lambda with no awaiting code to receive an exception.
        /// </summary>
        private async Task WritePropertyChangedAsync(StreamWriterWrapper<PropertyChangedResponseMessage> responseStream, string propertyName, object value)
        {
            try
            {
                switch (propertyName)
                {
                    case "MaintenanceConfigurationUpdated":
                        // value is cast to string[], which matches what the private
                        // GetOperationSequenceConfigurations returns.
                        await responseStream.WriteAsync(new PropertyChangedResponseMessage
                        {
                            PropertyName = propertyName,
                            StringArrayMessage = ClassToMessage.BuildStringArrayMessage((string[])value)
                        });
                        break;
                }
            }
            catch (Exception e)
            {
                Logger.Log(LogLevel.Error, "GRPC Error: failed to write MaintenanceSequences_PropertyChanged message to gRPC client: " + e.Message);
            }
        }

        /// <summary>
        /// Turns a token into a task that completes, never faults, when cancellation is requested.
        /// If the token is already cancelled, Register runs the callback at once and the task is
        /// complete on return.
        /// </summary>
        private static Task AwaitCancellation(CancellationToken token)
        {
            var completion = new TaskCompletionSource<object>();
            // ReSharper disable once AccessToDisposedClosure
            token.Register(() => completion.SetResult(null));
            return completion.Task;
        }

        public override Task<StringArrayMessage> GetOperationSequenceConfigurations(VoidMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Debug, $"Received GetOperationSequenceConfigurations command");

            // Delegates to the private helper below, so a missing sequence configuration reaches
            // the message builder as null.
            return Task.FromResult(ClassToMessage.BuildStringArrayMessage(GetOperationSequenceConfigurations()));
        }

        /// <summary>
        /// Returns null when the factory has no sequence configuration, and otherwise one JSON
        /// string per non-null sequence in the original order. For three entries with the middle
        /// one null, the result holds two strings.
        /// </summary>
        private string[] GetOperationSequenceConfigurations()
        {
            if(_operationFactory.MaintenanceSequenceConfiguration == null)
                return null;

            var listOperationSequences = new List<string>();
            foreach (var operationSequence in _operationFactory.MaintenanceSequenceConfiguration.OperationSequenceConfigurations)
            {
                if (operationSequence == null)
                    continue;

                var osctwrap = new OperationSequenceConfigurationWrapper(operationSequence);
                var json = JsonConvert.SerializeObject(osctwrap);
                listOperationSequences.Add(json);
            }

            return listOperationSequences.ToArray();
        }

        public override Task<StringMessage> GetPrimitivesConfiguration(VoidMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Debug, $"Received GetPrimitivesConfiguration command");

            // Starts as an empty string, so the reply carries an empty message rather than null
            // when the factory has no primitives configuration.
            var primitivesConfigurationJson = "";
            if (_operationFactory.PrimitivesConfiguration != null)
                primitivesConfigurationJson = JsonConvert.SerializeObject(_operationFactory.PrimitivesConfiguration);

            return Task.FromResult(new StringMessage { Message = primitivesConfigurationJson });
        }

        public override Task<StringMessage> GetSequenceFileName(StringMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Debug, $"Received GetSequenceFileName command for sequenceName = {request.Message}");

            // The sequence name is passed straight to the application configuration, which builds
            // the file name; this method does no validation of its own.
            return Task.FromResult(new StringMessage { Message = _appConfiguration.BuildSequenceFileName(request.Message) });
        }

        public override Task<PrimitiveConfigurationCategoriesArrayMessage> GetPrimitiveConfigurationCategories(VoidMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Debug, $"Received GetPrimitiveConfigurationCategories command");

            var listPrimitiveConfigCategories = _appConfiguration.GetPrimitiveConfigurationCategories();
            // The null-conditional keeps a null category list as null instead of throwing when
            // converting it to an array.
            return Task.FromResult(ClassToMessage.BuildPrimitiveConfigurationCategoriesArrayMessage(listPrimitiveConfigCategories?.ToArray()));
        }

        public override Task<VoidMessage> SavePrimitiveConfigurationCategories(PrimitiveConfigurationCategoriesArrayMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Debug, $"Received SavePrimitiveConfigurationCategories command");

            // The request is converted back into category objects and saved as a whole, and the
            // reply is the same empty message whatever the save does, unless it throws.
            _appConfiguration.SavePrimitiveConfigurationCategories(MessageToClass.BuildPrimitiveConfigurationCategories(request));

            return Task.FromResult(new VoidMessage());
        }

        /// <summary>
        /// Runs the primitive named by the request string through the factory, under a token that
        /// fires on client cancellation or service Dispose. Any failure, including a cancellation
        /// that surfaces as an exception, becomes Succeeded false with NextOperationId -1, so
        /// failures are reported in the reply rather than as an RPC error.
        /// </summary>
        public override async Task<OperationResultMessage> RunPrimitive(StringMessage request, ServerCallContext context)
        {
            try
            {
                Logger.Log(LogLevel.Debug, $"Received RunPrimitive command");

                using (var linkedCancellationToken = CancellationTokenSource.CreateLinkedTokenSource(_cancellationTokenSource.Token, context.CancellationToken))
                {
                    var result = await _operationFactory.RunPrimitive(request.Message, linkedCancellationToken.Token).ConfigureAwait(false);
                    return new OperationResultMessage { Succeeded = result.Succeeded, NextOperationId = result.NextOperationId };
                }
            }
            catch (RpcException e)
            {
                Logger.Log(LogLevel.Error, $"GRPC Get RunPrimitive - gRPC exception: {e}");
                return new OperationResultMessage { Succeeded = false, NextOperationId = -1};
            }
            catch (Exception e)
            {
                Logger.Log(LogLevel.Error, "Exception in RunPrimitive");
                Logger.Log(e);

                return new OperationResultMessage { Succeeded = false, NextOperationId = -1 };
            }
        }

        public override Task<BoolMessage> UpdateMaintenanceSequenceConfiguration(StringArrayMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Debug, $"Received UpdateMaintenanceSequenceConfiguration command");

            if (request == null)
            {
                Logger.Log(LogLevel.Error, $"GRPC UpdateMaintenanceSequenceConfiguration - reqeust is 'null'");
                return Task.FromResult(new BoolMessage { Message = false});
            }

            // A fresh configuration is built from the request alone, so any sequence the client
            // leaves out is not part of the update.
            var operationSequenceConfigurations = new MaintenanceSequenceConfiguration();
            foreach (var osct in request.StringArray)
            {
                // Empty strings are skipped, and a string that fails to deserialize is logged and
                // dropped, so the rest still go forward. For three strings where one is empty and
                // one is malformed JSON, the new configuration holds one sequence.
                if (string.IsNullOrEmpty(osct))
                    continue;

                try
                {
                    var osctWrap = JsonConvert.DeserializeObject<OperationSequenceConfigurationWrapper>(osct);
                    if (osctWrap != null)
                        operationSequenceConfigurations.OperationSequenceConfigurations.Add(osctWrap.OperationSequenceConfiguration);
                }
                catch (Exception e)
                {
                    Logger.Log(LogLevel.Error, $"Exception thrown deserializing Operation Sequence Configuration Json string");
                    Logger.Log(e);
                }
            }

            var res = false;
            // The configuration is saved through the application configuration only after the
            // factory accepts it, and the reply is true only in that case.
            if (_operationFactory.UpdateMaintenanceSequenceConfiguration(operationSequenceConfigurations))
            {
                _appConfiguration.SaveMaintenanceSequencesConfiguration(operationSequenceConfigurations);
                res = true;
            }

            return Task.FromResult(new BoolMessage { Message = res });
        }

        /// <summary>
        /// Cancelling the shared source ends every open PropertyChangedSubscribe call and signals
        /// cancellation to any RunPrimitive in progress.
        /// </summary>
        public void Dispose()
        {
            _cancellationTokenSource.Cancel();
        }


        #endregion Service interface methods
    }
}
