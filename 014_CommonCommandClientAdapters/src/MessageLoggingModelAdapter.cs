/*
 * Bridges a gRPC message-logging service to local event handlers and, optionally, to local NLog
 * output. The constructor only creates the client, and Handshake probes the server. Init does the
 * real setup in order: it decides whether messages must also be written locally, prunes old
 * per-machine log folders, fetches the known log types, builds one MessageReadyEventWrapper per
 * type, and finally opens the server stream and starts a background loop that hands each message
 * to the wrapper for its log type. RegisterForMessageReadyEvent and UnregisterForMessageReadyEvent
 * attach handlers to those wrappers, so they only accept types loaded by Init. Dispose cancels the
 * shared token and blocks until the loop ends.
 */
namespace Common.CommandClient.Adapters
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Net.NetworkInformation;
    using System.Threading;
    using System.Threading.Tasks;
    using Common.Business;
    using Common.CommandClient.Interfaces;
    using Common.Services;
    using Common.Utilities;
    using Grpc.Core;
    using LogEventInfo = NLog.LogEventInfo;
    using LogManager = NLog.LogManager;
    using Jaldetia.Common.Utilities.Events;
    using Jaldetia.Common.Utilities.Logging;
    using Jaldetia.Common.Utilities.MVVM;
    using GalleNo;
    using static System.Net.IPAddress;
    using static GalleNo.MessageLoggingService;

    public class MessageLoggingModelAdapter : DisposableModelBase, IMessageLoggingModelAdapter
    {
        #region Fields
        private readonly CancellationTokenSource _cancellationTokenSource;
        /// <summary>
        /// Decided once in Init before the wrappers are built, since each wrapper reads it only in
        /// its constructor.
        /// </summary>
        private bool _saveMachineLogsNeeded;
        private MessageLoggingServiceClient _stub;
        private AsyncServerStreamingCall<LogResponseMessage> _messageReadyCall;
        private Task _messageReadyResponsesTask;
        /// <summary>
        /// One wrapper per log type reported by the server; empty until Init fills it.
        /// </summary>
        private Dictionary<LogType, MessageReadyEventWrapper> _messageReadyEventHandlersPerLogType;
        #endregion Fields
        #region Constructors
        public MessageLoggingModelAdapter(Channel channel)
        {
            _cancellationTokenSource = new CancellationTokenSource();
            _stub = new MessageLoggingServiceClient(channel);
            _messageReadyEventHandlersPerLogType = new Dictionary<LogType, MessageReadyEventWrapper>();
        }

        /// <summary>
        /// Returns true when the unary Handshake call gets any reply, and false when the stub is
        /// null or the call raises RpcException; other exceptions propagate to the caller.
        /// </summary>
        public bool Handshake()
        {
            if (_stub == null)
            {
                Logger.Log(LogLevel.Error, $"GRPC MessageLogging stub is 'null'. Cannot call MessageLogging_Handshake");
                return false;
            }

            try
            {
                _ = _stub.Handshake(new VoidMessage());
                Logger.Log(LogLevel.Debug, $"GRPC Performed MessageLogging_Handshake - OK");
                return true;
            }
            catch (RpcException)
            {
                return false;
            }
        }

        /// <summary>
        /// Nothing is subscribed and no log types are known until this method reaches its last
        /// lines. An address that IPAddress.Parse cannot read throws out of this method before any
        /// setup is done.
        /// </summary>
        public void Init(string serverGrpcIpAddress)
        {
            SetIfSaveMachineLogsNeeded(serverGrpcIpAddress);
            string machinesLogsFolder = LogManager.Configuration.Variables["machinesLogsFolder"].Render(new LogEventInfo());

            if (_saveMachineLogsNeeded)
            {
                bool useDefaultMachineNumber = false;
                // Stays 1 when the variable text is empty.
                int maxMachinesNumber = 1;
                string maximumMachinesNumber = LogManager.Configuration.Variables["maxMachinesNumber"].Text;
                if (string.IsNullOrEmpty(maximumMachinesNumber))
                    useDefaultMachineNumber = true;
                else if (!int.TryParse(maximumMachinesNumber, out maxMachinesNumber))
                    useDefaultMachineNumber = true;

                if (useDefaultMachineNumber)
                {
                    Logger.Log(LogLevel.Error, $"NLog.config file doesn't contain definition of max number of logging machines' subfolders. Use '{maxMachinesNumber}' as a default.");
                }

                // Pruning happens only when this process writes machine logs itself.
                CleanLoggingFolders(maxMachinesNumber, machinesLogsFolder);
            }
            InitLogTypes();
            // The subscription opens after the log types are loaded, so the first messages already
            // find their wrappers.
            _messageReadyCall = _stub.MessageReadySubscribe(new VoidMessage());
            _messageReadyResponsesTask =
                 HandleMessageReadyResponsesAsync();
            // Registered only after the stream and its read loop are running.
            InterfaceRepository.Add(typeof(IMessageLoggingModelAdapter), this);
        }

        private void SetIfSaveMachineLogsNeeded(string serverGrpcIpAddress)
        {
            bool useDefaultSaveDeterminingFlag = false;
            bool saveLocalMachineLogsAsWell = false;
            string saveLocalMachineLogs = LogManager.Configuration.Variables["saveLocalMachineLogsAsWell"].Text;
            if (string.IsNullOrEmpty(saveLocalMachineLogs))
                useDefaultSaveDeterminingFlag = true;
            else if (!bool.TryParse(saveLocalMachineLogs, out saveLocalMachineLogsAsWell))
                useDefaultSaveDeterminingFlag = true;

            if (useDefaultSaveDeterminingFlag)
            {
                Logger.Log(LogLevel.Error, $"NLog.config file doesn't contain definition of 'saveLocalMachineLogsAsWell'. Use '{saveLocalMachineLogsAsWell}' as a default.");
            }

            if (!saveLocalMachineLogsAsWell)
            {
                IPAddress serverIpAddress = Parse(serverGrpcIpAddress);
                if (GetAllLocalIPv4Addresses().Any(ip => ip.Equals(serverIpAddress))) _saveMachineLogsNeeded = false;
                else _saveMachineLogsNeeded = true;
            }
            else
            {
                _saveMachineLogsNeeded = true;
            }
        }

        /// <summary>
        /// Collects IPv4 unicast addresses of interfaces that are up and whose
        /// duplicate-address-detection state is Preferred; addresses in other states and all IPv6
        /// addresses are left out of the comparison.
        /// </summary>
        private IPAddress[] GetAllLocalIPv4Addresses()
        {
            IList<IPAddress> ipAddrList = new List<IPAddress>();
            NetworkInterface[] allNetworks = NetworkInterface.GetAllNetworkInterfaces();
            foreach (var item in allNetworks)
            {
                if (item.OperationalStatus == OperationalStatus.Up)
                {
                    foreach (var uniCast in item.GetIPProperties().UnicastAddresses)
                    {
                        if (uniCast.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                        {
                            if (uniCast.DuplicateAddressDetectionState == DuplicateAddressDetectionState.Preferred)
                            {
                                ipAddrList.Add(uniCast.Address);
                            }
                        }
                    }
                }
            }
            return ipAddrList.ToArray();
        }

        /// <summary>
        /// Keeps at most maxMachinesNumber - 1 subfolders besides the current machine's own,
        /// deleting the oldest by last write time. Example: with maxMachinesNumber 3 and five other
        /// subfolders, 5 - 3 + 1 = 3 oldest are deleted, leaving two plus the current one; with
        /// four others and a maximum of 5, nothing is deleted. Any exception is logged and stops
        /// the cleanup, so some folders may already be gone.
        /// </summary>
        private void CleanLoggingFolders(int maxMachinesNumber, string machinesLogsFolder)
        {
            try
            {
                if (string.IsNullOrEmpty(machinesLogsFolder))
                {
                    Logger.Log(LogLevel.Error, $"Path for machines' logs is empty.");
                    return;
                }

                if (!Directory.Exists(machinesLogsFolder))
                {
                    Logger.Log(LogLevel.Debug, $"'{machinesLogsFolder}' logging folder still doesn't exist.");
                    return;
                }

                string currentMachineSubFolder = LogManager.Configuration.Variables["currentMachineSubFolder"].Render(new LogEventInfo());
                // Only directories count, so plain files in the folder are never deleted. The
                // current machine's subfolder is matched case-insensitively by lowercasing both
                // names and is never counted or deleted.
                var directories =
                    new DirectoryInfo(machinesLogsFolder).GetFileSystemInfos().Where(i => i is DirectoryInfo)
                    .ToList().ConvertAll(i => (DirectoryInfo)i).Where(i => Path.GetFileName(i.Name.ToLower()) != currentMachineSubFolder.ToLower());
                int subfoldersNum = directories.Count();
                if (subfoldersNum < maxMachinesNumber)
                {
                    Logger.Log(LogLevel.Debug, $"'{machinesLogsFolder}' folder contains '{subfoldersNum}' subfolders which is less than {maxMachinesNumber}. No clean procedure is needed.");
                    return;
                }

                var extraSubfolders =
                    from fi in directories
                    orderby fi.LastWriteTime
                    select fi;

                var extraSubfoldersList = extraSubfolders.Take(subfoldersNum - maxMachinesNumber + 1);
                foreach (var junkSubFolder in extraSubfoldersList)
                    junkSubFolder.Delete(true);
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, $"Exception during cleaning machines' logging folders: {ex}");
            }
        }

        /// <summary>
        /// Each unsigned value from the server is cast to LogType and gets its own wrapper; a
        /// repeated value replaces the earlier wrapper. On failure the error is logged and the
        /// dictionary keeps whatever was added, possibly nothing, in which case every message is
        /// dropped and every registration refused.
        /// </summary>
        private void InitLogTypes()
        {
            try
            {
                var responseMessage = _stub.GetLogTypes(new VoidMessage());

                Logger.Log(LogLevel.Debug, $"GRPC Received MessageLogging_GetLogTypes, numOfLogTypes = {responseMessage.UintArray.Count}");

                foreach (var value in responseMessage.UintArray)
                {
                    _messageReadyEventHandlersPerLogType[(LogType)value] = new MessageReadyEventWrapper((LogType)value, _saveMachineLogsNeeded);
                }
            }
            catch (RpcException e)
            {
                Logger.Log(LogLevel.Error,
                    $"GRPC Get MessageLogging_GetLogTypes - gRPC exception: {e}");
            }
            catch (Exception e)
            {
                Logger.Log(LogLevel.Error,
                    $"GRPC Get MessageLogging_GetLogTypes - exception: {e}");
            }
        }
        #endregion Constructors

        #region Event Handlers 
        /// <summary>
        /// Holds the handlers for one log type and, when local saving is on, an NLog logger that
        /// writes each message at Info level.
        /// </summary>
        public class MessageReadyEventWrapper
        {
            private NLog.Logger _logger;

            public event EventHandler<string> MessageReady;
            public MessageReadyEventWrapper(LogType logType, bool saveMachineLogsNeeded)
            {
                // The logger is created only when saving is needed and some logging rule's name
                // pattern equals the log type name exactly, so a rule that would match only
                // through a wildcard pattern does not enable it.
                if (saveMachineLogsNeeded && LogManager.Configuration.LoggingRules.Any(t => t.LoggerNamePattern.Equals(logType.ToString())))
                {
                    _logger = LogManager.GetLogger(logType.ToString());
                }
            }

            /// <summary>
            /// Handlers receive the wrapper itself as sender; the sender argument is not passed on.
            /// Handlers run before the message is written to the logger.
            /// </summary>
            public void RaiseEvent(object sender, string message)
            {
                MessageReady?.Invoke(this, message);
                if (_logger != null)
                {
                    _logger.Log(NLog.LogLevel.Info, message);
                }
            }
        }
        /// <summary>
        /// Runs on the task started by Init; messages whose log type has no wrapper are dropped.
        /// With ConfigureAwait(false), handlers may be called on a thread-pool thread. Cancellation
        /// appears as a Cancelled RpcException or as OperationCanceledException, both logged at
        /// debug level.
        /// </summary>
        private async Task HandleMessageReadyResponsesAsync()
        {
            var stream = _messageReadyCall.ResponseStream;
            try
            {
                await foreach (var notificationMessage in stream
                    .ReadAllAsync(_cancellationTokenSource.Token)
                    .ConfigureAwait(false))
                {
                    if (_messageReadyEventHandlersPerLogType.TryGetValue((LogType)notificationMessage.LogType, out var eventWrapper))
                        eventWrapper?.RaiseEvent(this, notificationMessage.Message);
                }
            }
            catch (RpcException e) when (e.StatusCode == StatusCode.Cancelled)
            {
                Logger.Log(LogLevel.Debug,
                    $"MessageLogging_MessageReady - gRPC Cancelled: e.StatusCode = {e.StatusCode}");
            }
            catch (RpcException e)
            {
                Logger.Log(LogLevel.Error,
                    $"MessageLogging_MessageReady - gRPC exception: e.StatusCode = {e.StatusCode} (NotCancelled)");
            }
            catch (OperationCanceledException)
            {
                Logger.Log(LogLevel.Debug, "MessageLogging_MessageReady subscription finished.");
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error,
                    $"Exception in MessageLogging_MessageReady");
                Logger.Log(ex);
            }
        }
        #endregion Event Handlers

        #region Properties
        /// <summary>
        /// A fresh copy of the known log types on each read; empty until Init has loaded them.
        /// </summary>
        public LogType[] LogTypes => _messageReadyEventHandlersPerLogType.Keys?.ToArray();

        #endregion Properties

        #region Methods
        /// <summary>
        /// Logs and returns false for a type Init did not load; otherwise adds the handler, and
        /// adding the same handler twice makes it run twice per message.
        /// </summary>
        public bool RegisterForMessageReadyEvent(LogType logType, EventHandler<string> handler)
        {
            if (!_messageReadyEventHandlersPerLogType.ContainsKey(logType))
            {
                Logger.Log(LogLevel.Error, $"GRPC RegisterForMessageReadyEvent: unknown LogType {logType}.");
                return false;
            }

            if (_messageReadyEventHandlersPerLogType[logType] != null) _messageReadyEventHandlersPerLogType[logType].MessageReady += handler;

            return true;
        }

        /// <summary>
        /// Removes one registration of the handler; an unknown type returns false, while a handler
        /// that was never added still returns true.
        /// </summary>
        public bool UnregisterForMessageReadyEvent(LogType logType, EventHandler<string> handler)
        {
            if (!_messageReadyEventHandlersPerLogType.ContainsKey(logType))
            {
                Logger.Log(LogLevel.Error, $"GRPC UnregisterForMessageReadyEvent: unknown LogType {logType}.");
                return false;
            }

            if (_messageReadyEventHandlersPerLogType[logType] != null) _messageReadyEventHandlersPerLogType[logType].MessageReady -= handler;

            return true;
        }

        /// <summary>
        /// Waits for the read loop to end and disposes the streaming call in the finally, even if
        /// waiting threw.
        /// </summary>
        private async Task WaitForTasksTermination()
        {
            try
            {
                await _messageReadyResponsesTask.ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error,
                    $"Exception in WaitForTasksTermination");
                Logger.Log(ex);
            }
            finally
            {
                _messageReadyCall.Dispose();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Cancelling first is what stops the read loop; without it the blocking Wait would
                // last until the server closed the stream.
                _cancellationTokenSource.Cancel();
                WaitForTasksTermination().Wait();
            }

            base.Dispose(disposing);
        }
        #endregion Methods
    }
}
