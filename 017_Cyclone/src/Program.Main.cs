/*
 * Starts the back end in one long sequence and then blocks the main thread. It sets up logging,
 * reads the upgrade state from the registry and the configuration files, opens the Cyclone and
 * parameter databases, picks the machine configuration, and builds the printer and the managers
 * through the model factory in the order their constructors need. References that would be
 * circular are set by properties afterwards, and each manager then registers with the printer.
 * After the main board version check and any upgrade, the state machine starts in PowerUp, the
 * gRPC servers come up, and Main waits on the termination event.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Common.Business;
using Common.Business.Configuration;
using Common.Business.Factories;
using Common.Business.Helpers;
using Common.Business.Interfaces.Logging;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Models;
using Common.Business.Interfaces.Operations;
using Common.Business.Logging;
using Common.Business.Managers;
using Common.Business.Models;
using Common.Business.StateMachines;
using Common.Business.Sync;
using Common.Business.Wrappers;
using Common.CommandServer;
using Common.CommandServer.Services;
using Common.DataAccess;
using Common.DataAccess.Factories;
using Common.DataAccess.Interfaces;
using Common.DataAccess.Repositories;
using Common.Hardware;
using Common.Hardware.Factories;
using Common.Hardware.Interfaces.Printer;
using Common.Hardware.Messages;
using Common.Services;
using Common.UniLogger.Interfaces;
using Common.UniLogger.Logging;
using Common.Utilities;
using Cyclone.Business.Configurations.Converters;
using Cyclone.Business.Factories;
using Jaldetia.Common.Utilities.Helpers;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.Logging.Interfaces;
using Jaldetia.Common.Utilities.Wrappers;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Cyclone
{
    public partial class Program
    {
        /// <summary>
        /// Builds the back end from its configuration, databases and hardware (simulated when the
        /// configuration says so), serves it over gRPC and runs until CloseApplication.
        /// </summary>
        public static void Main(string[] args)
        {
            // Both handlers are registered before anything else, so a failure anywhere later in
            // startup still reaches them.
            AppDomain.CurrentDomain.UnhandledException += CurrentDomainUnhandledException;
            TaskScheduler.UnobservedTaskException += TaskSchedulerOnUnobservedTaskException;
            // When CanStartInstance refuses, Main returns before any logging, configuration,
            // database or hardware is touched.
            if (!CanStartInstance())
            {
                return;
            }

            // Measures the whole startup; the elapsed time is logged once the servers and status
            // task are up.
            _stopwatch = Stopwatch.StartNew();
            // Starts unsignalled; Main blocks on it at the very end, and Main returns only after
            // it is set.
            _terminationEvent = new AutoResetEvent(false);
            var dataFolderPath = PlatformSettings.DataFolderPath;
            var version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            // A factory rather than one settings object: every JsonConvert call made without its
            // own settings gets a new instance with these converters. It is set before anything
            // below serializes.
            JsonConvert.DefaultSettings = () =>
            {
                var settings = new JsonSerializerSettings();
                // Enum names as the UI writes and reads them (a sequence's SequenceType among them).
                settings.Converters.Add(new StringEnumConverter { CamelCaseText = true });
                settings.Converters.Add(new CycloneJsonConverter());
                settings.Converters.Add(new MonitorsActuatorsConverter());
                return settings;
            };

            // Logging: the shared logger feeds the Cyclone log model (NLog) and the unified log.
            var logModel = new LogModel(new DataQueue<ILogMessage>());
            // Verbosity comes from the application settings and can be missing, in which case null
            // is passed on.
            _logController = new LogController(logModel, ConfigurationManager.AppSettings[LoggingVerbosity], dataFolderPath, version, GitRevisionProvider.GetHash());
            var messageRouter = new MessageRouter(new ResourceFactory());
            // Keyed by log type and handed to the gRPC manager at the end, so each log stream can
            // be served from there; four of the models read from the message router rather than
            // the log model.
            var loggingModels = new Dictionary<LogType, IMessageLoggingModel>
            {
                { LogType.Cyclone, new CycloneLogModel(logModel) }, { LogType.Dev, new DevLogModel(logModel) },
                { LogType.Usb, new UsbTrafficModel(messageRouter) }, { LogType.Json, new JsonLogModel(messageRouter) },
                { LogType.Firmware, new FirmwareLogModel(messageRouter) }, { LogType.Tcl, new TclLogModel(messageRouter) },
            };
            // Started only once every model reading from it has been built.
            logModel.Start();
            _unifiedLogger = new UnifiedLogModel(new UnifiedLoggingModel(new DataQueue<IUnifiedLogMessage>(), ConfigurationManager.AppSettings[UnifiedLoggingVerbosity], version));
            Logger.Log(LogLevel.Info, "Cyclone is starting");
            ValidateEnvironmentVariables();
            DeleteShutdownStatus();

            // Upgrade state left in the registry by the installer.
            _cycloneUpgradeCode = UpgradeRegistryHelper.GetCycloneUpgradeOptions();
            _firmwareUpgradeCode = UpgradeRegistryHelper.GetFirmwareUpgradeOptions();
            _upgradePendingStage = UpgradeRegistryHelper.GetFirmwareUpgradeStage();
            _machineTypeUpgrade = UpgradeRegistryHelper.GetMachineTypeUpgradeOptions();
            _isScratchInstallation = UpgradeRegistryHelper.GetScratchInstallationUpgradeOptions() == 1;
            _isDifferentMachinesTypeUpgrade = UpgradeRegistryHelper.GetDifferentMachinesTypeUpgradeOptions() == 1;
            // Any positive upgrade code counts as a Cyclone upgrade; zero or a negative code means
            // none.
            var cycloneUpgrade = _cycloneUpgradeCode > 0;
            if (cycloneUpgrade)
            {
                // Stage 1 gives StageOne, stage 2 gives StageTwo and any other value, such as 0 or
                // 3, gives None. Without a Cyclone upgrade versionUpgrade is not assigned here.
                versionUpgrade = _upgradePendingStage == 1 ? UpgradeStage.StageOne : _upgradePendingStage == 2 ? UpgradeStage.StageTwo : UpgradeStage.None;
            }

            // Configuration files of the data folder, written from the embedded defaults when missing.
            _systemConfiguration = AppConfiguration.InitializeSystemConfiguration();
            _primitivesConfiguration = AppConfiguration.InitializePrimitivesConfiguration();
            _wasteCuringConfiguration = AppConfiguration.InitializeWasteCuringConfiguration();
            // Depends on the system configuration loaded just above for the
            // LoadDefaultMaintenaceJson flag, so these two cannot swap places.
            _maintenanceSequenceConfiguration = AppConfiguration.InitializeMaintenanceSequenceConfiguration(_systemConfiguration.LoadDefaultMaintenaceJson);
            AppConfiguration.InitializeLicensePackagesDataFile();
            var hardwareConfiguration = _systemConfiguration.HardwareConfiguration;
            var hardwareType = hardwareConfiguration.PrinterHardwareType;
            // Every hardware type other than StandardRealHardware counts as simulated, and
            // IsSimulated is passed on to the scale, HASP and material setup below.
            IsSimulated = hardwareType != HardwareType.StandardRealHardware;
            _loadParameterWindow = _systemConfiguration.ForceLoadParametersWindow;

            // Databases and parameters.
            _errorHandler = new ErrorHandler();
            _repositoryFactory = new RepositoryFactory();
            // The Cyclone database is opened before the parameter database; the migration dialog
            // is tried only in stage two of a Cyclone upgrade.
            var cycloneRepository = InitializeCycloneDatabase(_repositoryFactory, _errorHandler);
            if (cycloneUpgrade && versionUpgrade == UpgradeStage.StageTwo)
            {
                TryShowCycloneMigrationDialog();
            }

            // The parameter database gets all upgrade flags read from the registry, so it can
            // decide how to bring its data over.
            var parameterRepository = InitializeParameterDatabase(cycloneUpgrade, versionUpgrade, _machineTypeUpgrade, _isScratchInstallation,
                _isDifferentMachinesTypeUpgrade, _repositoryFactory, _errorHandler);
            var defaultParameterRepository = new DefaultParameterRepository(_errorHandler);
            // The same repository object also serves as IParameterDomination,
            // IPositionCompensation and IMaintenanceDataRepository; each cast throws
            // InvalidCastException if the object does not implement that interface.
            var parameterDomination = (IParameterDomination)parameterRepository;
            _parameterManager = new ParameterManager(parameterRepository, parameterDomination, (IPositionCompensation)parameterRepository,
                defaultParameterRepository, versionUpgrade, _errorHandler);
            SetLogFileName();

            // The machine configuration of the installed machine type.
            _deduceMachineTypeWithUnrecognizableFw = GetDeduceMachineTypeWithUnrecognizableFw();
            // Generic selects the Arbel configuration, Three the Solvato 4KG one, and every other
            // machine type, Unrecognizable included, falls to Solvato.
            switch (_deduceMachineTypeWithUnrecognizableFw)
            {
                case MachineType.Generic:
                    _machineConfiguration = new MachineConfigurationArbel(dataFolderPath);
                    break;
                case MachineType.Three:
                    _machineConfiguration = new MachineConfigurationSolvato4KG(dataFolderPath);
                    break;
                default:
                    _machineConfiguration = new MachineConfigurationSolvato(dataFolderPath);
                    break;
            }

            // Bay, channel, head and nozzle counts come from the parameter database, so it must be
            // open before this point.
            _machineConfiguration.NumberOfBays = _parameterManager.GetIntegerValue(ParameterIDs.NumBays);
            _machineConfiguration.NumberOfChannels = _parameterManager.GetIntegerValue(ParameterIDs.NumChannels);
            _machineConfiguration.NumberOfHeads = _parameterManager.GetIntegerValue(ParameterIDs.NumHeads);
            _machineConfiguration.NumberOfNozzles = _parameterManager.GetIntegerValue(ParameterIDs.NumNozzles);
            _machineConfiguration.MonitorsActuators = ConfigureMonitorsActuatorsByMachineType(AppConfiguration.InitializeMonitorsActuators());
            // One configuration object is shared by both parameter repositories and the parameter
            // manager, so a later change to it, such as the daughter board flag, is seen by all of
            // them.
            parameterRepository.MachineConfiguration = _machineConfiguration;
            defaultParameterRepository.MachineConfiguration = _machineConfiguration;
            _parameterManager.MachineConfiguration = _machineConfiguration;

            // Model factory and hardware.
            var maintenanceDataFactory = new MaintenanceDataFactory { MachineConfiguration = _machineConfiguration };
            var maintenanceDataManager = new MaintenanceDataManager(maintenanceDataFactory, cycloneRepository, (IMaintenanceDataRepository)parameterRepository);
            var planParserFactory = new PlanParserFactory(new FileSystem()) { MachineConfiguration = _machineConfiguration };
            var jobQueueManager = new JobQueueManager("localhost");
            _queueManager = jobQueueManager;
            _systemDirector = new SystemDirector();
            // Shared between the model factory and the operation factory, so both work on the same
            // list of filtered errors.
            var errorFilter = new ConcurrentList<Tuple<uint, string>>();
            var modelFactory = new ModelFactory(messageRouter, hardwareConfiguration, cycloneRepository, _errorHandler, maintenanceDataManager,
                planParserFactory, dataFolderPath, errorFilter, _parameterManager.GetIntegerValue(ParameterIDs.MainBoardConnectionTimeOut),
                _systemDirector, _systemConfiguration.TravelDataAnalysisOn, _systemConfiguration.TravelCrcValidationOn,
                AppConfiguration.InitializeSimulatedFwCartridgesDataFile(hardwareType), _queueManager)
            {
                MachineConfiguration = _machineConfiguration
            };
            // The error table is created before the printer that uses it.
            Common.Hardware.Printer.Printer.CreateErrorTable();
            var deviceMonitor = modelFactory.CreateDeviceMonitor(IntPtr.Zero);
            // The counters hold seconds and become TimeSpans; for example 3600 gives one hour. Any
            // upgrade stage other than None is passed as true.
            var printer = modelFactory.CreatePrinter(deviceMonitor,
                TimeSpan.FromSeconds(_parameterManager.GetIntegerCountersValue(CounterIDs.SystemPrintTime)),
                TimeSpan.FromSeconds(_parameterManager.GetIntegerCountersValue(CounterIDs.UvLampWorkTime)),
                TimeSpan.FromSeconds(_parameterManager.GetIntegerCountersValue(CounterIDs.UvLampDose)),
                versionUpgrade != UpgradeStage.None, FansHelper.GetFansThresholdsMap(_parameterManager),
                _parameterManager.GetIntegerValue(ParameterIDs.FwVersionStabilizationTime), _deduceMachineTypeWithUnrecognizableFw);
            _parameterManager.Printer = printer;
            // Registered by interface type, so code that looks up IPrinter in the interface
            // repository gets this printer.
            InterfaceRepository.Add(typeof(IPrinter), printer);

            // Managers, in the order of their constructors' needs.
            _materialsLicenseApi = modelFactory.CreateMaterialsLicenseApi(_systemConfiguration.LicenseDataFilePath ?? dataFolderPath);
            // One status object shared by the HASP data storage, the material manager and the HASP
            // package helper.
            var haspStatus = new HaspStatus();
            _haspDataStorageApi = modelFactory.CreateHaspDataStorageApi(_parameterManager, _materialsLicenseApi, _errorHandler, printer, haspStatus,
                IsSimulated, cycloneUpgrade, versionUpgrade, DbVerified);
            // Set after creation because the HASP data storage itself needed the parameter manager
            // to be built.
            _parameterManager.HaspDataStorageApi = _haspDataStorageApi;
            _scaleWrapper = modelFactory.CreateScaleWrapper(IsSimulated, _parameterManager, printer);
            _mrwManager = modelFactory.CreateMrwManager(_parameterManager, printer, maintenanceDataManager, _materialsLicenseApi);
            // The GM wrapper is initialized before the material manager receives it.
            var gmApiWrapper = new SimulatedGmApiWrapper(AppConfiguration.InitializeSimulatedGmCartridgesDataFile(hardwareType), _machineConfiguration);
            gmApiWrapper.Initialize();
            _materialManager = modelFactory.CreateMaterialManager(_parameterManager, _materialsLicenseApi, _systemConfiguration.MaterialsUpdateHookFilePath,
                printer, maintenanceDataManager, gmApiWrapper, _scaleWrapper, haspStatus, IsSimulated, _haspDataStorageApi, _mrwManager);
            // The same three inlet adders feed both the waste monitor and the waste curing
            // manager.
            var wasteAdders = new List<IWasteAdder>
            {
                modelFactory.CreateWasteAdder(WasteInlet.ServiceStationHighRateInlet),
                modelFactory.CreateWasteAdder(WasteInlet.ServiceStationLowRateInlet),
                modelFactory.CreateWasteAdder(WasteInlet.RollerInlet),
            };
            // Shared by the waste monitor and the printer monitor, and it writes to the Cyclone
            // database.
            var wasteChannelVolumeMonitor = new WasteChannelVolumeMonitor(cycloneRepository);
            _wasteMonitor = modelFactory.CreateWasteMonitor(wasteAdders, _materialManager, _wasteCuringConfiguration.RollerWastePercentage,
                _wasteCuringConfiguration.DropVolumeByChannelMl, wasteChannelVolumeMonitor);
            _dataPathWrapper = modelFactory.CreateDataPathWrapper(printer, hardwareConfiguration.HeadBoardConfiguration.PcieRegisterLogLevel);
            var heaterManager = modelFactory.CreateHeaterManager(printer, _errorHandler);
            var maintenanceOperationDataManager = modelFactory.CreateMaintenanceOperationDataManager();
            // One state changer shared by the print manager, the state machine factory, the error
            // manager and the application manager.
            var centralStateChanger = new CentralStateChanger();
            // Its command handler, state reporter and print manager are set only after wiring,
            // just before its server starts.
            var quavaVioService = new QuavaVioService(printer, _materialsLicenseApi, _materialManager, _parameterManager, _machineConfiguration, null, version);
            _quavaVioService = quavaVioService;
            var printManager = modelFactory.CreatePrintManager(printer, heaterManager, _wasteMonitor, _parameterManager, _dataPathWrapper,
                new Slice2TravelsWrapper(), maintenanceOperationDataManager, _materialManager, centralStateChanger, _quavaVioService);
            var primitiveModeManager = modelFactory.CreatePrimitiveModeManager(printManager);
            var peripheralsManager = new PeripheralsManager();
            _materialPumpManager = modelFactory.CreateMaterialPumpManager(_parameterManager, printer);
            var passwordManager = new PasswordManager(_haspDataStorageApi);
            var operationFactory = new OperationFactory(_primitivesConfiguration, _maintenanceSequenceConfiguration, printManager, _wasteMonitor,
                cycloneRepository, _errorHandler, _dataPathWrapper, _parameterManager, _materialManager, primitiveModeManager, maintenanceDataManager,
                _materialsLicenseApi, new SharedOperationData(), errorFilter, dataFolderPath, _systemDirector, _haspDataStorageApi,
                modelFactory.CreateHaspPackageHelper(_materialsLicenseApi, _errorHandler, haspStatus), peripheralsManager, _mrwManager,
                _materialPumpManager, _machineConfiguration, passwordManager)
            {
                JobQueueManager = _queueManager
            };
            _wetWasteManager = modelFactory.CreateWetWasteManager(printer, _parameterManager, _systemConfiguration.WetWasteInterval, IsSimulated, modelFactory);
            var maintenanceManager = modelFactory.CreateMaintenanceManager(operationFactory, printer, maintenanceOperationDataManager,
                _systemConfiguration.VerboseMaintenanceDatabase, _parameterManager, _materialManager, _wetWasteManager);
            _firmwareUpdateManager = modelFactory.CreateFirmwareUpdateManager(printManager, maintenanceManager, parameterRepository, peripheralsManager);
            var inJobMaintenanceManager = modelFactory.CreateInJobMaintenanceManager(maintenanceManager, new SaferTimer(false));
            // Starts with an empty alert list and sounds through the printer's buzzer.
            var alertIndicationManager = modelFactory.CreateAlertIndicationManager(new uint[0], printer.SetBuzzerSound);
            // Only the print manager subscribes at construction; the MTConnect adapter is added
            // once it exists.
            _alertManager = new AlertManager(printer, new List<IAlertSubscriber> { printManager }, _parameterManager, _errorHandler, alertIndicationManager);
            // The state transition timeout is passed both to the factory and to the state machine
            // itself.
            var stateMachine = new StateMachine(new StateMachineFactory(printManager, maintenanceManager, _alertManager, cycloneRepository, operationFactory,
                    _parameterManager, _errorHandler, printer, _systemConfiguration.StateTransitionTimeout, true, centralStateChanger, inJobMaintenanceManager,
                    _parameterManager.GetIntegerValue(ParameterIDs.MainBoardConnectionTimeOut)),
                printer, _systemConfiguration.StateTransitionTimeout, _firmwareUpdateManager, _errorHandler);
            _errorManager = modelFactory.CreateErrorManager(_errorHandler, operationFactory, stateMachine, printManager, maintenanceManager,
                inJobMaintenanceManager, cycloneRepository, _alertManager, maintenanceOperationDataManager, true, false, centralStateChanger,
                _parameterManager, _materialManager);
            var applicationManager = new CycloneModelFactory(hardwareConfiguration).CreateCycloneApplicationManager(stateMachine, printManager,
                _firmwareUpdateManager, maintenanceManager, inJobMaintenanceManager, heaterManager, passwordManager, _errorManager, _parameterManager,
                new ConfigurationZipper(new ZipFileCreator(), dataFolderPath, GetTempFolderPath()), centralStateChanger, _systemDirector,
                _errorHandler, alertIndicationManager);
            // The timer interval is the shift interval in milliseconds; a five minute shift gives
            // 300000.
            _wasteCuringManager = modelFactory.CreateWasteCuringManager(operationFactory, printer, wasteAdders, _wasteCuringConfiguration,
                _primitivesConfiguration.AlongWasteCure, new SaferTimer(false) { Interval = _wasteCuringConfiguration.ShiftInterval.TotalMilliseconds },
                cycloneRepository, _parameterManager, _errorHandler);
            _wasteCuringLogger = modelFactory.CreateWasteCuringLogModel(_wasteCuringManager, _wasteCuringConfiguration, printer.Maintenance, stateMachine);
            _printerMonitor = modelFactory.CreatePrinterMonitor(operationFactory, printer, _parameterManager, maintenanceDataManager, new SaferTimer(false),
                _errorHandler, wasteChannelVolumeMonitor, _materialManager, _wetWasteManager, _errorManager, _haspDataStorageApi, _alertManager, stateMachine);
            _systemPowerManager = new SystemPowerManager(printer, _parameterManager) { StateMachine = stateMachine };
            _diagnosticManager = modelFactory.CreateDiagnosticManager(_parameterManager, printer, _materialsLicenseApi, AppConfiguration.InitializeBitDefinitions(), version);
            _bomgarApi = modelFactory.CreateBomgarApi();
            var printerConfigurationManager = new PrinterConfigurationManager(maintenanceManager, _parameterManager, _materialsLicenseApi, printer,
                hardwareConfiguration, version, _machineConfiguration, _materialManager, printManager);
            _commandManager = modelFactory.CreateCommandManager(applicationManager, printManager, _alertManager, _parameterManager,
                printerConfigurationManager, _materialManager, _wetWasteManager, _printerMonitor, peripheralsManager, _mrwManager, _systemPowerManager,
                _diagnosticManager, _bomgarApi);
            _mtConnectAdapterManager = modelFactory.CreateMTConnectAdapterManager(operationFactory, printManager, _firmwareUpdateManager, _parameterManager,
                maintenanceDataManager, _errorHandler, _materialManager, _wetWasteManager, _errorManager, _haspDataStorageApi, _alertManager, stateMachine,
                _materialsLicenseApi, maintenanceManager, _systemPowerManager);

            // References that the constructors cannot take, because each side needs the other.
            printManager.MaintenanceManager = maintenanceManager;
            printManager.StateMachine = stateMachine;
            printManager.ErrorManagerReference = _errorManager;
            maintenanceManager.StateMachine = stateMachine;
            inJobMaintenanceManager.StateMachine = stateMachine;
            _parameterManager.ErrorManagerReference = _errorManager;
            _alertManager.setErrorManager(_errorManager);
            _alertManager.AddSubscriber(_mtConnectAdapterManager);
            _wetWasteManager.AlertManager = _alertManager;
            ((MaterialManager)_materialManager).AlertManager = _alertManager;
            ((MaterialManager)_materialManager).PrintManager = printManager;
            ((MaterialManager)_materialManager).MaintenanceManager = maintenanceManager;
            operationFactory.AlertManager = _alertManager;
            operationFactory.MaintenanceManager = maintenanceManager;
            operationFactory.WasteCuringManager = _wasteCuringManager;
            operationFactory.WetWasteManager = _wetWasteManager;
            operationFactory.DiagnosticReportManager = _diagnosticManager;
            _diagnosticManager.MaintenanceManager = maintenanceManager;
            _diagnosticManager.ApplicationManager = applicationManager;
            operationFactory.SystemPowerManager = _systemPowerManager;
            applicationManager.SetMTConnectAdapterManager(_mtConnectAdapterManager);
            // Registration follows the wiring, so printer events reach managers that already hold
            // all their references.
            printManager.RegisterToPrinter();
            maintenanceManager.RegisterToPrinter();
            _materialManager.RegisterToPrinter();
            _wasteCuringManager.RegisterToPrinter();
            _mrwManager.RegisterToPrinter();
            _mtConnectAdapterManager.RegisterToPrinter();
            _firmwareUpdateManager.RegisterToPrinter();
            _printerMonitor.RegisterToPrinter();
            // The job queue gets its command and error handlers before its polling thread starts.
            jobQueueManager.CommandHandler = _commandManager;
            jobQueueManager.ErrorHandler = _errorHandler;
            jobQueueManager.StartPollJmThread();
            quavaVioService.SetCommandHandler(_commandManager);
            quavaVioService.SetStateReporter(stateMachine);
            quavaVioService.SetPrintManager(printManager);
            // The service's server starts only after its handler, state reporter and print manager
            // are set.
            quavaVioService.InitializeServer();
            _systemDirector.Watch(applicationManager, maintenanceManager, printManager);
            // Maintenance is initialized after it has registered with the printer and received the
            // state machine.
            maintenanceManager.Initialize();

            // The main board answers the version request once it is connected.
            InitializeSimulation(printManager, deviceMonitor, _machineConfiguration);
            // On timeout the error is logged and startup goes on without the daughter board,
            // connection mask and machine type checks.
            if (!printer.IsVersionResponseArrived().WaitOne(IsVersionArrivedTimeout))
            {
                Logger.Log(LogLevel.Error, "Version of the main board did not arrive");
            }
            else
            {
                _machineConfiguration.IsDaughterBoardInstalled = IsDaughterBoardInstalled(printer.Version);
                UpdateReceivedConnectionMasksStatus(printer.Version);
                // A reported machine type that differs from the configured one updates the upgrade
                // stage and parameters; Unrecognizable is never treated as different.
                if (printer.MachineType != MachineType.Unrecognizable && printer.MachineType != _machineConfiguration.MachineType)
                {
                    UpdateUpgradeStageCodeAndParams();
                }
            }

            if (_checkFwErrorCodesValidity)
            {
                CheckFwErrorCodesValidity(printer.ErrorTable);
            }

            // The printer receives the configuration only after the version checks above could
            // change it.
            printer.MachineConfiguration = _machineConfiguration;
            // The upgrade result decides both whether HASP data storage is initialized and whether
            // the pending startup sequence runs.
            var isValidUpgrade = UpgradeSoftwareFirmware();
            if (isValidUpgrade && _isValidToInitHaspDataStorage)
            {
                _haspDataStorageApi.Initialize();
            }

            // Errors collected during startup are raised with a null sender before the state
            // machine starts.
            _lstErrorsToRaise.ForEach(code => _errorHandler.OnError(null, new Common.Services.ErrorEventArgs(code)));
            stateMachine.Start(ApplicationState.PowerUp);
            // Power up skips the startup sequence while an upgrade is pending; once the upgrade is
            // validated the firmware update manager runs it.
            if (isValidUpgrade && _firmwareUpdateManager.FirmwareUpdatePending)
            {
                _firmwareUpdateManager.RunStartupSequence();
            }

            // The gRPC servers, then MTConnect, the registry status and the wait for CloseApplication.
            _cycloneGrpcCommicationManager = new CycloneGrpcCommicationManager();
            _cycloneGrpcCommicationManager.Initialize(_systemConfiguration.TcpConfiguration, hardwareConfiguration, _machineConfiguration,
                _commandManager, maintenanceManager, new GRPCMonitorClientConnections(), _queueManager, gmApiWrapper, parameterDomination,
                new AppConfigurationAccess(), loggingModels);
            Logger.Log(LogLevel.Info, $"gRPC servers listen on ports {_systemConfiguration.TcpConfiguration.Port} and {_systemConfiguration.TcpConfiguration.LoggingPort}");
            MTConnectValidation(versionUpgrade);
            WriteApplicationOnStatus();
            CheckApplicationStatusTask();
            Logger.Log(LogLevel.Info, $"Cyclone started in {_stopwatch.Elapsed}");
            // The printhead serial numbers are read only when the heads report ready within the
            // timeout; otherwise that read is skipped.
            if (printer.IsHeadsReadyEvent().WaitOne(IsHeadsReadyEventTimeout))
            {
                DoPrintheadSerialNumberRead();
            }

            // Blocks the main thread until the termination event is set; Main then logs the stop
            // and returns.
            _terminationEvent.WaitOne();
            Logger.Log(LogLevel.Info, "Cyclone stopped");
        }
    }
}
