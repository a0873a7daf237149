/*
 * Connects to one server address through two insecure gRPC channels, a main one and a logging one,
 * and builds one adapter per service over the main channel. The constructor calls Connect in a
 * loop, waiting two seconds between attempts, until both channels pass the state check and both
 * handshakes succeed. Each attempt creates fresh channels and, on any failure, shuts both down
 * before returning false. The handshake adapters are created first and only initialised once both
 * handshakes pass; the other adapters are built after that, and Dispose tears everything down with
 * the channels last.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Common.CommandClient.Adapters;
using Grpc.Core;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.MVVM;


namespace Common.CommandClient
{
    public class CycloneGuiGrpcCommunicationManager : DisposableModelBase
    {
        /// <summary>
        /// Main channel, shared by the connection adapter and every adapter built in
        /// CreateAllAdapters; replaced on each Connect attempt.
        /// </summary>
        private Channel _channel;
        /// <summary>
        /// Logging channel, used only by the message logging adapter; replaced on each Connect
        /// attempt.
        /// </summary>
        private Channel _loggingChannel;

        /// <summary>
        /// Created during the logging handshake and given the server address in CreateAllAdapters.
        /// </summary>
        private MessageLoggingModelAdapter _messageLoggingModelAdapter;
        /// <summary>
        /// Created during the main handshake; Dispose calls Disconnect on it before disposing it.
        /// </summary>
        private ConnectionAdapter _connectionAdapter;
        private PrintManagerAdapter _printManagerAdapter;
        private PrinterAdapter _printerAdapter;
        private StateMachineAdapter _stateMachineAdapter;
        private CommandHandlerAdapter _commandHandlerAdapter;
        private MaintenanceSequencesAdapter _maintenanceSequencesAdapter;
        private MaterialManagerAdapter _materialManagerAdapter;
        private WasteCuringManagerAdapter _wasteCuringManagerAdapter;
        private ScaleWrapperAdapter _scaleWrapperAdapter;
        private HardwareConfigurationAdapter _hardwareConfigurationAdapter;
        private MachineConfigurationAdapter _machineConfigurationAdapter;
        private SimulatedMainBoardDeviceAdapter _simulatedMainBoardDeviceAdapter;
        private ParameterManagerAdapter _parameterManagerAdapter;
        private FirmwareUpdateManagerAdapter _firmwareUpdateManagerAdapter;
        private PrimitiveModeManagerAdapter _primitiveModeManagerAdapter;
        private MaintenanceDataManagerAdapter _maintenanceDataManagerAdapter;
        private MaterialsLicenseApiWrapperAdapter _materialsLicenseApiWrapperAdapter;
        private ParameterDominationAdapter _parameterDominationAdapter;
        private TranslationAdapter _translationAdapter;
        private GmApiWrapperAdapter _gmApiWrapperAdapter;
        private SimulatedGmApiWrapperAdapter _simulatedGmApiWrapperAdapter;

        /// <summary>
        /// Blocks the calling thread with no attempt limit, so the constructor returns only after a
        /// successful connection.
        /// </summary>
        public CycloneGuiGrpcCommunicationManager(string serverGrpcIpAddress, int serverGrpcCyclonePort, int serverGrpcLoggingPort)
        {
            while (!Connect(serverGrpcIpAddress, serverGrpcCyclonePort, serverGrpcLoggingPort))
            {
                // Synchronous 2000 ms pause between failed attempts.
                Task.Delay(2000).Wait();
            }
        }

        private bool Connect(string serverGrpcIpAddress, int serverGrpcCyclonePort, int serverGrpcLoggingPort)
        {
            // Keepalive pings every 10000 ms (10 s); the receive limit is 64 * 1024 * 1024 =
            // 67,108,864 bytes.
            var channelOptions = new List<ChannelOption>()
            {
                new ChannelOption("grpc.keepalive_time_ms", 10000),
                new ChannelOption(ChannelOptions.MaxReceiveMessageLength, 64 * 1024 * 1024) // 64 MB
            };
            _channel = new Channel($"{serverGrpcIpAddress}:{serverGrpcCyclonePort}", ChannelCredentials.Insecure, channelOptions);

            // Same values as the main channel but a separate list, so editing one does not change
            // the other.
            var channelLoggingOptions = new List<ChannelOption>()
            {
                new ChannelOption("grpc.keepalive_time_ms", 10000),
                new ChannelOption(ChannelOptions.MaxReceiveMessageLength, 64 * 1024 * 1024) // 64 MB
            };

            _loggingChannel = new Channel($"{serverGrpcIpAddress}:{serverGrpcLoggingPort}", ChannelCredentials.Insecure, channelLoggingOptions);

            // The state is read right after the channels are constructed, and any state other than
            // Idle counts as a failed attempt.
            if (_channel.State != ChannelState.Idle || _loggingChannel.State != ChannelState.Idle)
            {
                // Only one message is logged: when both channels fail, just the main-server
                // message appears.
                if (_channel.State != ChannelState.Idle)
                    Logger.Log(LogLevel.Info, "Cannot connect to Cyclone gRPC server. Try again..."); 

                else if (_loggingChannel.State != ChannelState.Idle)
                    Logger.Log(LogLevel.Info, "Cannot connect to Cyclone Logging gRPC server. Try again...");

                // Both channels are shut down even if only one failed, so the next attempt starts
                // from two new channels.
                _channel.ShutdownAsync().Wait();
                _loggingChannel.ShutdownAsync().Wait();


                return false;
            }

            // The logging handshake runs only if the main handshake succeeds.
            if (!PerformHandshake())
            {
                Logger.Log(LogLevel.Info, "Cannot Handshake with Cyclone gRPC server. Try again...");
                _channel.ShutdownAsync().Wait();
                _loggingChannel.ShutdownAsync().Wait();
                return false;
            }

            // A failure here still shuts down the main channel even though its handshake passed.
            if (!PerformLoggingHandshake())
            {
                Logger.Log(LogLevel.Info, "Cannot Handshake with Cyclone Logging gRPC server. Try again...");
                _channel.ShutdownAsync().Wait();
                _loggingChannel.ShutdownAsync().Wait();
                return false;
            }

            CreateAllAdapters(serverGrpcIpAddress);
            return true;
        }

        private bool PerformHandshake()
        {
            // A new connection adapter is created on every attempt, bound to that attempt's
            // channel.
            _connectionAdapter = new ConnectionAdapter(_channel);
            return _connectionAdapter.Handshake();
        }

        private bool PerformLoggingHandshake()
        {
            _messageLoggingModelAdapter = new MessageLoggingModelAdapter(_loggingChannel);
            return _messageLoggingModelAdapter.Handshake();
        }

        /// <summary>
        /// Runs only after both handshakes succeed, so both handshake adapters are set when Init is
        /// called here.
        /// </summary>
        private void CreateAllAdapters(string serverGrpcIpAddress)
        {         
            _connectionAdapter?.Init();
            // The server address is used only by the logging adapter's Init.
            _messageLoggingModelAdapter?.Init(serverGrpcIpAddress);
            // All of these adapters share the main channel; none uses the logging channel.
            _hardwareConfigurationAdapter = new HardwareConfigurationAdapter(_channel);
            _printManagerAdapter = new PrintManagerAdapter(_channel);
            _printerAdapter = new PrinterAdapter(_channel);
            _stateMachineAdapter = new StateMachineAdapter(_channel);
            _commandHandlerAdapter = new CommandHandlerAdapter(_channel);
            _maintenanceSequencesAdapter = new MaintenanceSequencesAdapter(_channel);
            _materialManagerAdapter = new MaterialManagerAdapter(_channel);
            _wasteCuringManagerAdapter = new WasteCuringManagerAdapter(_channel);
            _scaleWrapperAdapter = new ScaleWrapperAdapter(_channel);
            _machineConfigurationAdapter = new MachineConfigurationAdapter(_channel);
            _simulatedMainBoardDeviceAdapter = new SimulatedMainBoardDeviceAdapter(_channel);
            _parameterManagerAdapter = new ParameterManagerAdapter(_channel);
            _firmwareUpdateManagerAdapter = new FirmwareUpdateManagerAdapter(_channel);
            _primitiveModeManagerAdapter = new PrimitiveModeManagerAdapter(_channel);
            _maintenanceDataManagerAdapter = new MaintenanceDataManagerAdapter(_channel);
            _materialsLicenseApiWrapperAdapter = new MaterialsLicenseApiWrapperAdapter(_channel);
            _parameterDominationAdapter = new ParameterDominationAdapter(_channel);
            _translationAdapter = new TranslationAdapter(_channel);
            _gmApiWrapperAdapter = new GmApiWrapperAdapter(_channel);
            _simulatedGmApiWrapperAdapter = new SimulatedGmApiWrapperAdapter(_channel);                       
        }
        
        /// <summary>
        /// Every call is null-conditional, so disposal also works when construction never finished
        /// creating all adapters.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _printManagerAdapter?.Dispose();
                _printerAdapter?.Dispose();
                _stateMachineAdapter?.Dispose();
                _commandHandlerAdapter?.Dispose();
                _materialManagerAdapter?.Dispose();
                _simulatedGmApiWrapperAdapter?.Dispose();
                _simulatedMainBoardDeviceAdapter?.Dispose();
                _gmApiWrapperAdapter?.Dispose();
                _hardwareConfigurationAdapter?.Dispose();
                _machineConfigurationAdapter?.Dispose();
                _parameterDominationAdapter?.Dispose();
                _translationAdapter?.Dispose();
                _parameterManagerAdapter?.Dispose();
                _maintenanceSequencesAdapter?.Dispose();
                _primitiveModeManagerAdapter?.Dispose();
                _materialsLicenseApiWrapperAdapter?.Dispose();
                _maintenanceDataManagerAdapter?.Dispose();
                _scaleWrapperAdapter?.Dispose();
                _firmwareUpdateManagerAdapter?.Dispose();
                _messageLoggingModelAdapter?.Dispose();
                // The connection adapter is disconnected and disposed after the other adapters.
                _connectionAdapter?.Disconnect();
                _connectionAdapter?.Dispose();
                // Channels are shut down only after every adapter over them has been handled; each
                // Wait blocks until shutdown completes.
                _channel?.ShutdownAsync().Wait();
                _loggingChannel?.ShutdownAsync().Wait();
            }
            // The base class is called whether or not disposing is true.
            base.Dispose(disposing);
        }
    }
}
