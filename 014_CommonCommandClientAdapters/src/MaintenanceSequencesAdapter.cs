/*
 * Client-side adapter over a gRPC maintenance sequences service. The constructor makes blocking
 * calls to fetch sequence configurations, primitive configuration and primitive categories, then
 * starts a background task that reads a server stream of property-changed notifications. Sequence
 * configurations arrive as JSON strings holding an OperationSequenceConfigurationWrapper and are
 * cached in one list guarded by a lock, which the query properties filter and sort. A
 * "MaintenanceConfigurationUpdated" notification replaces that cache from its payload and raises
 * the matching event. Server calls log gRPC and other exceptions and return a failure value
 * instead of throwing, and Dispose cancels the shared token, waits for the stream reader and then
 * disposes the call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Common.Business;
using Common.Business.Configuration.Operation;
using Common.Business.Configuration.Primitives;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;
using Common.CommandClient.Interfaces;
using Common.CommandServer.Utilities;
using Common.Hardware;
using Common.Utilities;
using Grpc.Core;
using Jaldetia.Common.Utilities;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.MVVM;
using Newtonsoft.Json;
using GalleNo;

namespace Common.CommandClient.Adapters
{
	public class MaintenanceSequencesAdapter : DisposableModelBase, IMaintenanceSequencesAdapter
	{
        /// <summary>
        /// Shared by the notification stream read and, through a linked token, by every
        /// RunPrimitive call, so cancelling it in Dispose stops both.
        /// </summary>
        private readonly CancellationTokenSource _cancellationTokenSource;
		private MaintenanceSequencesService.MaintenanceSequencesServiceClient _stub;
		private IPrimitivesConfiguration _primitivesConfiguration;
		/// <summary>
		/// Pairs each primitive with a category string; set to null when the fetch at construction
		/// fails, and replaced by SavePrimitiveConfigurationCategories only after its server call
		/// returns without throwing.
		/// </summary>
		private IList<Tuple<OperationPrimitive, string>> _primitivesCategories;
		/// <summary>
		/// Null before the first load, after a failed fetch or after a null message; otherwise
		/// holds only the entries that deserialized, because entries that fail to parse are
		/// skipped.
		/// </summary>
		private IList<IOperationSequenceConfiguration> _operationSequenceConfigurations;
        /// <summary>
        /// Taken by every reader and writer of _operationSequenceConfigurations, including the
        /// stream reader task, so a list is never seen while it is being filled.
        /// </summary>
        private readonly object _operationSequenceConfigurationLock;
        private AsyncServerStreamingCall<PropertyChangedResponseMessage> _propertyChangedCall;
        /// <summary>
        /// Reader loop over _propertyChangedCall; it is awaited in Dispose before the call is
        /// disposed.
        /// </summary>
        private Task _propertyChangedResponsesTask;


        /// <summary>
        /// The token source and lock must exist before InitValues, which locks, and before the
        /// reader task starts; InitValues makes blocking calls, so construction waits until the
        /// server answers or each call fails.
        /// </summary>
        public MaintenanceSequencesAdapter(Channel channel)
		{
            _cancellationTokenSource = new CancellationTokenSource();
            _operationSequenceConfigurationLock = new object();
            _stub = new MaintenanceSequencesService.MaintenanceSequencesServiceClient(channel);
            InitValues();
            _propertyChangedCall = _stub.PropertyChangedSubscribe(new VoidMessage());
            // Runs synchronously up to its first await, so the subscription reader is active once
            // the constructor returns.
            _propertyChangedResponsesTask = HandlePropertyChangedResponsesAsync();
			// Registers this instance under the IMaintenanceSequencesAdapter type once it is fully
			// set up.
			InterfaceRepository.Add(typeof(IMaintenanceSequencesAdapter), this);
		}

		/// <summary>
		/// Stays null when the server returns an empty message and becomes null when fetching or
		/// deserializing fails.
		/// </summary>
		public IPrimitivesConfiguration PrimitivesConfiguration => _primitivesConfiguration;

		public IList<Tuple<OperationPrimitive, string>> PrimitivesCategories => _primitivesCategories;

		public event System.EventHandler<System.EventArgs> MaintenanceConfigurationUpdated;

		/// <summary>
		/// Returns a new list on each call, so callers may change it freely. When the cache is null
		/// or empty it returns an empty list, never null. Example: in-use "B" and "A" with unused
		/// "C" gives ["A", "B"].
		/// </summary>
		public IList<string> SequenceNames
		{
            get
            {
                lock (_operationSequenceConfigurationLock)
                {
                    if (_operationSequenceConfigurations != null && _operationSequenceConfigurations.Any())
                    {
                        return _operationSequenceConfigurations.Where(i => i.InUse).Select(i => i.Name)
                            .OrderBy(i => i.ToString()).ToList();
                    }

                    return new List<string>();
                }
            }
		}
		
		/// <summary>
		/// Ignores InUse and keeps only entries that implement IWizardSequenceConfiguration, sorted
		/// by name like SequenceNames.
		/// </summary>
		public IList<string> WizardSequenceNames
		{
            get
            {
                lock (_operationSequenceConfigurationLock)
                {
                    if (_operationSequenceConfigurations != null && _operationSequenceConfigurations.Any())
                    {
                        return _operationSequenceConfigurations.Where(i => i is IWizardSequenceConfiguration)
                            .Select(i => i.Name)
                            .OrderBy(i => i.ToString()).ToList();
                    }

                    return new List<string>();
                }
            }
		}
		
		/// <summary>
		/// Returns the cached list itself, which may be null. A refresh assigns a new list instead
		/// of clearing this one, so a reference already handed out is not changed by later
		/// refreshes.
		/// </summary>
		public IList<IOperationSequenceConfiguration> OperationSequenceConfigurations
		{
            get
            {
                lock (_operationSequenceConfigurationLock)
                {
                    return _operationSequenceConfigurations;
                }
            }
		}

        /// <summary>
        /// Unlike the other queries, returns null instead of an empty list when the cache is null.
        /// </summary>
        public IList<IErrorRecoverySequenceConfiguration> ErrorRecoveryConfigurationsList
		{
            get
            {
                lock (_operationSequenceConfigurationLock)
                {
                    return _operationSequenceConfigurations?.OfType<IErrorRecoverySequenceConfiguration>().ToList();
                }
            }
		}
		
		public IList<IOperationSequenceConfiguration> ActiveSequences
		{
            get
            {
                lock (_operationSequenceConfigurationLock)
                {
                    if (_operationSequenceConfigurations != null && _operationSequenceConfigurations.Any())
                    {
                        return _operationSequenceConfigurations.Where(i => i.InUse).ToList();
                    }

                    return new List<IOperationSequenceConfiguration>();
                }
            }
		}

		/// <summary>
		/// Serializes the wrapped configuration to JSON, sends it and awaits the reply.
		/// Cancellation by the caller's token or by Dispose surfaces as an exception and, like any
		/// failure, yields OperationResult(false, -1).
		/// </summary>
		public async Task<OperationResult> RunPrimitive(IOperationConfiguration operationConfiguration, CancellationToken token)
		{
			try
			{
                OperationConfigurationWrapper operationConfigurationWrapper = new OperationConfigurationWrapper(operationConfiguration);
                
                var operationConfigurationJsonString = JsonConvert.SerializeObject(operationConfigurationWrapper);

                // The linked source ends either the caller's cancellation or this adapter's
                // disposal, and is disposed only after the reply has been awaited.
                using (var linkedCancellationToken = CancellationTokenSource.CreateLinkedTokenSource(token,_cancellationTokenSource.Token))
                {
				    var response = _stub.RunPrimitiveAsync(new StringMessage
				    {
					    Message = operationConfigurationJsonString
				    }, cancellationToken: linkedCancellationToken.Token);
 
				    var reply = await response.ResponseAsync.ConfigureAwait(false);

				    return new OperationResult(reply.Succeeded, reply.NextOperationId);
                }
			}
			catch (RpcException exp)
			{
				Logger.Log(LogLevel.Error, $"GRPC Get MaintenanceSequences_RunPrimitive - gRPC exception: {exp}");
				return new OperationResult(false, -1);
			}
			catch (System.Exception exp)
			{
				Logger.Log(LogLevel.Error, "Exception in MaintenanceSequences_RunPrimitive");
				Logger.Log(exp);
				return new OperationResult(false, -1);
			}
		}
        
        /// <summary>
        /// Null entries are skipped. After the server answers, the cache is re-fetched from the
        /// server rather than built from the passed objects; this happens even when the server's
        /// confirmation is false. The result is only the server's boolean answer.
        /// </summary>
        public bool UpdateMaintenanceSequenceConfiguration(IList<IOperationSequenceConfiguration> operationSequenceConfigurations)
        {
            try
            {
                Logger.Log(LogLevel.Info, "GRPC Called MaintenanceSequences_UpdateMaintenanceSequenceConfiguration");
                IList<string> operationSequenceConfigurationsStrings = new List<string>();
                foreach(var operationSequenceConfiguration in operationSequenceConfigurations)
                {
                    if( operationSequenceConfiguration == null)
                    {
                        continue;
                    }
                    OperationSequenceConfigurationWrapper operationsSequenceConfigurationWrapper = new OperationSequenceConfigurationWrapper(operationSequenceConfiguration);
                    operationSequenceConfigurationsStrings.Add(JsonConvert.SerializeObject(operationsSequenceConfigurationWrapper));
                }
                
                // Blocking call; the thread waits here for the server's confirmation.
                var confirmationMessage = _stub.UpdateMaintenanceSequenceConfiguration(ClassToMessage.BuildStringArrayMessage(operationSequenceConfigurationsStrings.ToArray()));
                if (confirmationMessage == null)
                {
                    Logger.Log(LogLevel.Error, "GRPC MaintenanceSequences_UpdateMaintenanceSequenceConfiguration - returned 'null'");
                    return false;
                }


                // Clears the cache first, so if this re-fetch fails the cache becomes null while
                // this method can still return true; its errors are logged inside it, not here.
                InitOperationSequenceConfigurations();

                return confirmationMessage.Message;
            }
            catch (RpcException exp)
            {
                Logger.Log(LogLevel.Error, $"GRPC MaintenanceSequences_UpdateMaintenanceSequenceConfiguration - gRPC exception: {exp}");
                return false;
            }
            catch (System.Exception exp)
            {
                Logger.Log(LogLevel.Error, "Exception in MaintenanceSequences_UpdateMaintenanceSequenceConfiguration");
                Logger.Log(exp);
                return false;
            }
        }
		
		/// <summary>
		/// The local cache is updated only after the server call succeeds. A null list throws at
		/// ToArray, and that exception is logged by the general handler.
		/// </summary>
		public void SavePrimitiveConfigurationCategories(IList<Tuple<OperationPrimitive, string>> categories)
		{
			try
			{
				Logger.Log(LogLevel.Info, "GRPC Called MaintenanceSequences_SavePrimitiveConfigurationCategories");
				_stub.SavePrimitiveConfigurationCategories(ClassToMessage.BuildPrimitiveConfigurationCategoriesArrayMessage(categories.ToArray()));
                _primitivesCategories = categories;
			}
			catch (RpcException exp)
			{
				Logger.Log(LogLevel.Error, $"GRPC MaintenanceSequences_SavePrimitiveConfigurationCategories - gRPC exception: {exp}");
			}
			catch (System.Exception exp)
			{
				Logger.Log(LogLevel.Error, "Exception in MaintenanceSequences_SavePrimitiveConfigurationCategories");
				Logger.Log(exp);
			}
		}
		
		/// <summary>
		/// Returns an empty string on any failure, so callers cannot tell a failure from an empty
		/// name the server sent.
		/// </summary>
		public string BuildSequenceFileName(string sequenceName)
		{
			try
			{
                Logger.Log(LogLevel.Info, $"GRPC Called MaintenanceSequences_GetSequenceFileName for sequenceName = {sequenceName}");
			    var stringMessage = _stub.GetSequenceFileName(new StringMessage { Message = sequenceName});
				return stringMessage.Message;
			}
			catch (RpcException exp)
			{
				Logger.Log(LogLevel.Error, $"GRPC MaintenanceSequences_GetSequenceFileName - gRPC exception: {exp}");
				return "";
			}
			catch (System.Exception exp)
			{
				Logger.Log(LogLevel.Error, "Exception in MaintenanceSequences_GetSequenceFileName");
				Logger.Log(exp);
				return "";
			}
		}
		
        private const StatusCode CancelledStatusCode = StatusCode.Cancelled;

        /// <summary>
        /// Each step catches its own exceptions, so a failed fetch leaves its field null and does
        /// not stop the later steps.
        /// </summary>
        private void InitValues()
		{
            InitOperationSequenceConfigurations();
            InitPrimitivesConfiguration();
            InitPrimitivesCategories();
        }

        private void InitOperationSequenceConfigurations()
        {
            try
            {
                // The lock is held across the blocking server call, so the query properties wait
                // until the refresh ends instead of seeing a partial list.
                lock (_operationSequenceConfigurationLock)
                {
                    Logger.Log(LogLevel.Info, "GRPC Called MaintenanceSequences_GetOperationSequenceConfigurations");
                    // Cleared before the call so that a failure leaves null rather than a stale
                    // list.
                    _operationSequenceConfigurations = null;
                    var stringsArrayMessage = _stub.GetOperationSequenceConfigurations(new VoidMessage());
                    SetOperationSequenceConfigurations(stringsArrayMessage);
                    Logger.Log(LogLevel.Info, $"After SetOperationSequenceConfigurations");
                }
            }
            catch (RpcException exp)
            {
                Logger.Log(LogLevel.Error, $"GRPC MaintenanceSequences_GetOperationSequenceConfigurations - gRPC exception: {exp}");
            }
            catch (System.Exception exp)
            {
                Logger.Log(LogLevel.Error, "Exception in MaintenanceSequences_GetOperationSequenceConfigurations");
                Logger.Log(exp);
            }
        }

        private void SetOperationSequenceConfigurations(StringArrayMessage stringsArrayMessage)
        {
            // Re-entering the lock already held by InitOperationSequenceConfigurations is allowed
            // because C# lock is re-entrant on the same thread.
            lock (_operationSequenceConfigurationLock)
            {
                _operationSequenceConfigurations = null;
                if (stringsArrayMessage == null)
                {
                    Logger.Log(LogLevel.Error, $"SetOperationSequenceConfigurations - received 'null' operationSequenceConfigurations.");
                    return;
                }

                // Filled while the lock is held, so readers only see the list after every string
                // has been processed.
                _operationSequenceConfigurations = new List<IOperationSequenceConfiguration>();
                foreach (string sequenceString in stringsArrayMessage.StringArray)
                {
                    // Empty strings are skipped, and a JSON "null" that yields a null wrapper is
                    // not added.
                    if (!string.IsNullOrEmpty(sequenceString))
                    {
                        {
                            // Each string is parsed in its own try, so one bad entry is logged and
                            // dropped without losing the rest.
                            try
                            {
                                var operationSequenceConfigurationWrapper =
                                    JsonConvert.DeserializeObject<OperationSequenceConfigurationWrapper>(sequenceString);
                                if (operationSequenceConfigurationWrapper != null)
                                    _operationSequenceConfigurations.Add(operationSequenceConfigurationWrapper
                                        .OperationSequenceConfiguration);
                            }
                            catch (System.Exception exp)
                            {
                                Logger.Log(LogLevel.Error,
                                    "Exception thrown deserializing Operation Sequence Configuration Json string");
                                Logger.Log(exp);
                            }
                        }
                    }
                }
            }
        }

        private void InitPrimitivesConfiguration()
        {
            try
            {
                Logger.Log(LogLevel.Info, "GRPC Called MaintenanceSequences_GetPrimitivesConfiguration");
                var stringMessage = _stub.GetPrimitivesConfiguration(new VoidMessage());
                // An empty message leaves the current value unchanged, and a null message throws
                // and is caught below, setting the field to null.
                if (!string.IsNullOrEmpty(stringMessage.Message))
                {
                    try
                    {
                        _primitivesConfiguration = JsonConvert.DeserializeObject<PrimitivesConfiguration>(stringMessage.Message);
                    }
                    catch (System.Exception exp)
                    {
                        Logger.Log(LogLevel.Error, "Exception thrown deserializing primitives configuration Json string");
                        Logger.Log(exp);
                        _primitivesConfiguration = null;
                    }
                }
            }
            catch (RpcException exp)
            {
                Logger.Log(LogLevel.Error, $"GRPC MaintenanceSequences_GetPrimitivesConfiguration - gRPC exception: {exp}");
                _primitivesConfiguration = null;
            }
            catch (System.Exception exp)
            {
                Logger.Log(LogLevel.Error, "Exception in MaintenanceSequences_GetPrimitivesConfiguration");
                Logger.Log(exp);
                _primitivesConfiguration = null;
            }
        }

        private void InitPrimitivesCategories()
        {
            try
            {
                Logger.Log(LogLevel.Info, "GRPC Called MaintenanceSequences_GetPrimitivesCategories");
                var primitiveConfigurationCategoriesArrayMessage = _stub.GetPrimitiveConfigurationCategories(new VoidMessage());
                // MessageToClass turns the gRPC array message into the tuple list the
                // PrimitivesCategories property exposes.
                _primitivesCategories = MessageToClass.BuildPrimitiveConfigurationCategories(primitiveConfigurationCategoriesArrayMessage);
            }
            catch (RpcException exp)
            {
                Logger.Log(LogLevel.Error, $"GRPC MaintenanceSequences_GetPrimitivesCategories - gRPC exception: {exp}");
                _primitivesCategories = null;
            }
            catch (System.Exception exp)
            {
                Logger.Log(LogLevel.Error, "Exception in MaintenanceSequences_GetPrimitivesCategories");
                Logger.Log(exp);
                _primitivesCategories = null;
            }
        }

        /// <summary>
        /// Called by constructor. Subscribe for notification of properties changes
        /// </summary>
        private async Task HandlePropertyChangedResponsesAsync()
        {
            var stream = _propertyChangedCall.ResponseStream;
            try
            {
                // Reads until the server ends the stream, which exits the loop normally, or until
                // the adapter's token is cancelled. Because of ConfigureAwait(false), the body and
                // the event run on a thread-pool thread.
                await foreach (var notificationMessage in stream.ReadAllAsync(_cancellationTokenSource.Token).ConfigureAwait(false))
                {
                        // Only "MaintenanceConfigurationUpdated" is handled; any other property
                        // name is read and ignored.
                        switch (notificationMessage.PropertyName)
                        {
                            case "MaintenanceConfigurationUpdated":
                                Logger.Log(LogLevel.Info, "MaintenanceSequences_PropertyChanged - started");
                                // The cache is rebuilt from the notification's own payload, with
                                // no extra call to the server.
                                SetOperationSequenceConfigurations(notificationMessage.StringArrayMessage);
                                // Raised after the cache is replaced, so handlers that read the
                                // query properties see the new configurations; the event args are
                                // null.
                                MaintenanceConfigurationUpdated?.Invoke(this, null);
                                Logger.Log(LogLevel.Info, "MaintenanceSequences_PropertyChanged - ended");
                                break;
                            default:
                                break;
                        }
                }

            }
            catch (RpcException exp)
            {
                // Cancelling the token from Dispose usually ends the read this way, so Cancelled
                // is logged as information and any other status as an error.
                if (exp.StatusCode == CancelledStatusCode)
                    Logger.Log(LogLevel.Info, $"MaintenanceSequences_PropertyChanged - gRPC Cancelled: e.StatusCode = {exp.StatusCode}");
                else
                    Logger.Log(LogLevel.Error, $"MaintenanceSequences_PropertyChanged - gRPC exception: e.StatusCode = {exp.StatusCode} (NotCancelled)");
            }
            catch (OperationCanceledException)
            {
                // Cancellation can also surface as OperationCanceledException, which also means
                // normal shutdown.
                Logger.Log(LogLevel.Info, $"MaintenanceSequences_PropertyChanged subscription finished.");
            }
            catch (System.Exception exp)
            {
                Logger.Log(LogLevel.Error, "Exception in MaintenanceSequences_PropertyChanged");
                Logger.Log(exp);
            }
        }
        
        /// <summary>
        /// The reader task catches its own exceptions, so this catch is only a fallback; the
        /// finally still disposes the call if awaiting fails.
        /// </summary>
        private async Task WaitForTasksTermination()
        {
            try
            {
                await _propertyChangedResponsesTask.ConfigureAwait(false);
            }
            catch (System.Exception exp)
            {
                Logger.Log(LogLevel.Error, "Exception in WaitForTasksTermination");
                Logger.Log(exp);
            }
            finally
            {
                // Disposed only after the reader has stopped, so the stream is not released while
                // it is still being read.
                _propertyChangedCall.Dispose();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Cancelling first lets the reader loop end; waiting without it could block until
                // the server closed the stream.
                _cancellationTokenSource.Cancel();

                // Blocks the disposing thread until the reader task and the call disposal have
                // finished.
                WaitForTasksTermination().Wait();
            }

            base.Dispose(disposing);
        }
    }
}
