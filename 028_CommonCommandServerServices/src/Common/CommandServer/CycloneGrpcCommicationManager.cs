/*
 * Hosts the printer's gRPC API as two servers on the loopback interface: one carries only the
 * message-logging service on the configured logging port, and the other carries every other
 * printer service on the main port. Initialize wraps the supplied business objects in service
 * adapters, binds each adapter to its generated GalleNo service definition, and starts both
 * servers. Dispose releases the adapters, then shuts down both servers and blocks until they stop.
 * Dispose expects Initialize to have run, because it calls ShutdownAsync on both servers without
 * checking them for null.
 */
using Common.CommandServer.Services;
using Common.Hardware;
using Common.Protos.Utilities;
using Grpc.Core;
using MTConnectCycloneAdapter;
using Jaldetia.Common.Utilities;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.MTConnect;
using Jaldetia.Common.Utilities.MVVM;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net;
using Common.UniLogger;
namespace Common.CommandServer
{
    /// <summary>
    /// Owns both gRPC Server instances and every service adapter bound to them, so their lifetime
    /// ends with this object's Dispose.
    /// </summary>
    public class CycloneGrpcCommicationManager : DisposableModelBase
    {
        /// <summary>
        /// Command server holding every service except message logging; it listens on
        /// tcpConfiguration.Port.
        /// </summary>
        private Server _server;
        /// <summary>
        /// Separate server for message logging alone, on tcpConfiguration.LoggingPort, so log
        /// traffic does not share a port with command traffic.
        /// </summary>
        private Server _loggingServer;


        /// <summary>
        /// Adapter instances are kept in fields after binding so Dispose can release them; the
        /// servers hold only the bound service definitions.
        /// </summary>
        private MessageLoggingService _messageLoggingService;
        private RPCPrinterCommandService _rpcPrinterCommandService;
        private HardwareConfigurationService _hardwareConfigurationService;
        private MachineConfigurationService _machineConfigurationService;
        private ConnectionService _connectionService;
        private PrintManagerService _printManagerService;
        private PrinterService _printerService;
        private StateMachineService _stateMachineService;
        private MaterialManagerService _materialManagerService;
        private GmApiWrapperService _gmApiWrapperService;
        private ParameterDominationService _parameterDominationService;
        private ParameterManagerService _parameterManagerService;
        private MaintenanceSequencesService _maintenanceSequencesService;
        private PrimitiveModeManagerService _primitiveModeManagerService;
        private MaterialsLicenseApiWrapperService _materialsLicenseApiWrapperService;
        private MaintenanceDataManagerService _maintenanceDataManagerService;
        private ScaleWrapperService _scaleWrapperService;
        private TranslationService _translationService;
        private FirmwareUpdateManagerService _firmwareUpdateManagerService;
        private SimulatedMainBoardService _simulatedMainBoardService;

        public CycloneGrpcCommicationManager() : base()
        {
        }

        /// <summary>
        /// Builds all adapters from the given dependencies, registers them, and starts listening.
        /// It should run once per instance, because a second call would replace the fields and
        /// leave the first servers running with nothing to stop them.
        /// </summary>
        public void Initialize(Common.Services.Interfaces.Configurations.ITcpConfiguration tcpConfiguration, Common.Business.Interfaces.Configuration.IHardwareConfiguration hardwareConfiguration, Common.Services.IMachineConfiguration machineConfiguration, Common.Services.Interfaces.ICommandHandler commandHandler, Common.Services.Interfaces.IMaintenanceValidation maintenanceValidation, Common.Services.Interfaces.IMonitorClientConnections clientConnectionMonitor, Common.Business.Interfaces.Managers.IJobQueueManager queueManager, Common.Business.Interfaces.Wrappers.IGmApiWrapper gmApiWrapper, Common.DataAccess.Interfaces.IParameterDomination parameterDomination, Cyclone.Business.Interfaces.IAppConfigurationAccess appConfiguration, IDictionary<Business.LogType, Common.Business.Interfaces.Logging.IMessageLoggingModel> loggingModels)
        {
            // Both ports come from the TCP configuration and are bound as given, so the two values
            // must differ or the second Start fails to bind.
            var port = tcpConfiguration.Port;
            var loggingPort = tcpConfiguration.LoggingPort;

            // The command adapter takes five collaborators: command handler, maintenance
            // validation, connection monitor, job queue and machine configuration.
            _rpcPrinterCommandService = new RPCPrinterCommandService(commandHandler, maintenanceValidation, clientConnectionMonitor, queueManager, machineConfiguration);

            _hardwareConfigurationService = new HardwareConfigurationService(hardwareConfiguration);

            _machineConfigurationService = new MachineConfigurationService(machineConfiguration);

            // Adapters built without arguments take nothing from Initialize and find their own
            // collaborators, as FirmwareUpdateManagerService does through InterfaceRepository.
            _printManagerService = new PrintManagerService();

            _printerService = new PrinterService();

            // Shares clientConnectionMonitor with the command adapter, so handshakes counted here
            // are visible to it.
            _connectionService = new ConnectionService(clientConnectionMonitor);

            _stateMachineService = new StateMachineService();

            _materialManagerService = new MaterialManagerService();

            _gmApiWrapperService = new GmApiWrapperService(gmApiWrapper);

            _parameterDominationService = new ParameterDominationService(parameterDomination);

            _parameterManagerService = new ParameterManagerService();

            _maintenanceSequencesService = new MaintenanceSequencesService(appConfiguration);

            _primitiveModeManagerService = new PrimitiveModeManagerService();

            _materialsLicenseApiWrapperService = new MaterialsLicenseApiWrapperService();

            _maintenanceDataManagerService = new MaintenanceDataManagerService();

            _scaleWrapperService = new ScaleWrapperService();

            _translationService = new TranslationService();

            _firmwareUpdateManagerService = new FirmwareUpdateManagerService();

            _simulatedMainBoardService = new SimulatedMainBoardService();

            // Receives the per-LogType dictionary of logging models, the only adapter that reads
            // loggingModels.
            _messageLoggingService = new MessageLoggingService(loggingModels);

            // Binds to IPAddress.Loopback with insecure credentials, so only local clients on this
            // machine can connect, without TLS.
            _loggingServer = new Server
            {
                // Register services with the logging server.
                Services = {
                    GalleNo.MessageLoggingService.BindService(_messageLoggingService)
                },
                Ports = { new ServerPort(IPAddress.Loopback.ToString(), loggingPort, ServerCredentials.Insecure) }
            };

            // Register services with the command server.

            _server = new Server
            {
                Services = {
                    /* global services */
                    GalleNo.GalleNoService.BindService(_rpcPrinterCommandService),
                    GalleNo.ConnectionService.BindService(_connectionService),
                    GalleNo.HardwareConfigurationService.BindService(_hardwareConfigurationService), 
                    GalleNo.MachineConfigurationService.BindService(_machineConfigurationService), 
                    GalleNo.PrintManagerService.BindService(_printManagerService), 
                    GalleNo.PrinterService.BindService(_printerService), 
                    GalleNo.StateMachineService.BindService(_stateMachineService), 
                    GalleNo.MaterialManagerService.BindService(_materialManagerService), 
                    GalleNo.GmApiWrapperService.BindService(_gmApiWrapperService), 
                    GalleNo.ParameterDominationService.BindService(_parameterDominationService), 
                    GalleNo.ParameterManagerService.BindService(_parameterManagerService), 
                    GalleNo.MaintenanceSequencesService.BindService(_maintenanceSequencesService),
                    GalleNo.PrimitiveModeManagerService.BindService(_primitiveModeManagerService),
                    GalleNo.MaterialsLicenseApiWrapperService.BindService(_materialsLicenseApiWrapperService),
                    GalleNo.MaintenanceDataManagerService.BindService(_maintenanceDataManagerService),
                    GalleNo.ScaleWrapperService.BindService(_scaleWrapperService),
                    GalleNo.TranslationService.BindService(_translationService),
                    GalleNo.FirmwareUpdateManagerService.BindService(_firmwareUpdateManagerService),
                    GalleNo.SimulatedMainBoardService.BindService(_simulatedMainBoardService),
                },
                Ports = { new ServerPort(IPAddress.Loopback.ToString(), port, ServerCredentials.Insecure) }
            };

            // The logging server starts first. If the command server's Start then throws, for
            // example because its port is taken, the logging server is already listening.
            _loggingServer.Start();

            _server.Start();
        }

        /// <summary>
        /// Releases adapters in a fixed order, then stops the servers. Calls with disposing false
        /// skip all of this and go straight to the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Each block checks for null and then clears the field, so a repeated Dispose call
                // skips every adapter that has already been released.
                if (null != _rpcPrinterCommandService)
                {
                    _rpcPrinterCommandService.Dispose();
                    _rpcPrinterCommandService = null;
                }

                if (null != _connectionService)
                {
                    _connectionService.Dispose();
                    _connectionService = null;
                }

                if (null != _printManagerService)
                {
                    _printManagerService.Dispose();
                    _printManagerService = null;
                }

                if (null != _printerService)
                {
                    _printerService.Dispose();
                    _printerService = null;
                }

                if (null != _stateMachineService)
                {
                    _stateMachineService.Dispose();
                    _stateMachineService = null;
                }

                if (null != _materialManagerService)
                {
                    _materialManagerService.Dispose();
                    _materialManagerService = null;
                }

                // For the GmApi wrapper, parameter domination and parameter manager adapters, only
                // the reference is dropped; no Dispose is called on them here.
                if (null != _gmApiWrapperService)
                {
                    _gmApiWrapperService = null;
                }

                if (null != _parameterDominationService)
                {
                    _parameterDominationService = null;
                }

                if (null != _parameterManagerService)
                {
                    _parameterManagerService = null;
                }

                if (null != _maintenanceSequencesService)
                {
                    _maintenanceSequencesService.Dispose();
                    _maintenanceSequencesService = null;
                }

                // The simulated main-board adapter is disposed before the configuration adapters
                // are cleared.
                if (null != _simulatedMainBoardService)
                {
                    _simulatedMainBoardService.Dispose();
                    _simulatedMainBoardService = null;
                }

                if (null != _machineConfigurationService)
                {
                    _machineConfigurationService = null;
                }

                if(null != _hardwareConfigurationService)
                    _hardwareConfigurationService = null;

                if (null != _primitiveModeManagerService)
                {
                    _primitiveModeManagerService.Dispose();
                    _primitiveModeManagerService = null;
                }

                if (null != _materialsLicenseApiWrapperService)
                    _materialsLicenseApiWrapperService = null;

                if (null != _maintenanceDataManagerService)
                    _maintenanceDataManagerService = null;
                
                if (null != _scaleWrapperService)
                {
                    _scaleWrapperService.Dispose();
                    _scaleWrapperService = null;
                }
                if (null != _translationService)
                {
                    _translationService.Dispose();
                    _translationService = null;
                }
                
                if (null != _firmwareUpdateManagerService)
                {
                    _firmwareUpdateManagerService.Dispose();
                    _firmwareUpdateManagerService = null;
                }
                // Message logging is released last among the adapters.
                if (null != _messageLoggingService)
                {
                    _messageLoggingService.Dispose();
                    _messageLoggingService = null;
                }

                // Wait blocks the disposing thread until each server's shutdown completes. The
                // command server stops before the logging server.
                _server.ShutdownAsync().Wait();
                _loggingServer.ShutdownAsync().Wait();
            }

            base.Dispose(disposing);
        }
    }
}
