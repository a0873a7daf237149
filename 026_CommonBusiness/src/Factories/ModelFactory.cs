/*
 * Builds the business-layer objects of the printer application: managers, print-job models, waste
 * and material helpers, small data models, and the hardware factory they run on. The constructor
 * checks and stores shared dependencies, then picks one hardware factory from the configured
 * hardware type. Create methods combine those stored dependencies with per-call arguments and the
 * settable MachineConfiguration. Several of them pass the factory itself onward, so the objects
 * they build can build more objects. Three licensing-related helpers are created once and cached
 * in fields, and one lock object is shared between the HASP storage helper and the printer
 * monitor.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using Common.Business.Helpers;
using Common.Business.Interfaces;
using Common.Business.Interfaces.Configuration;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Helpers;
using Common.Business.Interfaces.Logging;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Models;
using Common.Business.Interfaces.Models.PrintJobs;
using Common.Business.Interfaces.Operations;
using Common.Business.Interfaces.StateMachines;
using Common.Business.Interfaces.Sync;
using Common.Business.Interfaces.Wrappers;
using Common.Business.Logging;
using Common.Business.Managers;
using Common.Business.Models;
using Common.Business.Models.PrintJobs;
using Common.Business.Wrappers;
using Common.DataAccess.Interfaces;
using Common.Hardware;
using Common.Hardware.Factories;
using Common.Hardware.Interfaces.Configuration;
using Common.Hardware.Interfaces.Devices;
using Common.Hardware.Interfaces.Factories;
using Common.Hardware.Interfaces.Messages;
using Common.Hardware.Interfaces.Printer;
using Common.Hardware.Printer;
using Common.Services;
using Common.Services.Interfaces;
using Common.Services.Interfaces.Errors;
using Common.Services.Models;
using Common.Utilities;
using Common.Utilities.Helpers.Interfaces;
using Jaldetia.Common.Utilities.Helpers;
using Jaldetia.Common.Utilities.Helpers.Interfaces;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.Wrappers;
using Jaldetia.Devices;
using Jaldetia.Devices.Common.Interfaces;
using HeadBoardConfiguration = Common.Hardware.Configuration.HeadBoardConfiguration;
using IDeviceFactory = Jaldetia.Devices.Common.Interfaces.IDeviceFactory;
using IHardwareConfiguration = Common.Business.Interfaces.Configuration.IHardwareConfiguration;
using ISimulatedDeviceFactory = Jaldetia.Devices.Common.Interfaces.IDeviceFactory;
using IStartupSequence = Common.Business.Interfaces.IStartupSequence;
using MessageFactory = Common.Hardware.Factories.MessageFactory;
using SimulatedDeviceFactory = Common.Hardware.Simulation.Devices.SimulatedDeviceFactory;

namespace Common.Business.Factories
{
	/// <summary>
	/// Create methods work in one of three ways: they construct a concrete type with new, delegate
	/// to the hardware factory chosen at construction, or return one of three cached helpers.
	/// </summary>
	public sealed class ModelFactory : IModelFactory
	{
		/// <summary>
		/// The same router goes to the hardware factory, to each Printer and to the
		/// FirmwareUpdateManager.
		/// </summary>
		private readonly IMessageRouter _messageRouter;
		private readonly IHardwareConfiguration _hardwareConfiguration;
		private readonly ICycloneRepository _repository;
		private readonly IHardwareFactory _hardwareFactory;
		private readonly IErrorHandler _errorHandler;
		private readonly IMaintenanceDataManager _maintenanceDataManager;
		private readonly IPlanParserFactory _planParserFactory;
		private readonly string _dataDirectory;
		/// <summary>
		/// Kept unsigned after casting the int constructor argument, and handed to whichever
		/// hardware factory GetHardwareFactory builds.
		/// </summary>
		private readonly uint _mainboardTimeout;
		private readonly ITelnedexSolvatoFsm _systemDirector;
		/// <summary>
		/// Forwarded to all three print-job model kinds: travel file, studio and slice file.
		/// </summary>
		private readonly bool _travelDataAnalysisOn;
		/// <summary>
		/// Forwarded only to the studio and slice-file job models; the travel-file model does not
		/// receive it.
		/// </summary>
		private readonly bool _travelCrcValidationOn;
		private readonly IJobQueueManager _jobQueueManager;
		/// <summary>
		/// Not readonly because CreateMaterialsLicenseApi fills it on first use and returns it on
		/// every later call.
		/// </summary>
		private MaterialsLicenseWrapper _materialsLicenseWrapper;
		/// <summary>
		/// Filled lazily by CreateHaspDataStorageApi; once set, the same helper is returned
		/// whatever arguments later calls pass.
		/// </summary>
		private IHaspDataStorageHelper _haspDataStorageHelper;
		/// <summary>
		/// Filled lazily by CreateHaspPackageHelper, following the same first-call-wins rule as the
		/// other cached helpers.
		/// </summary>
		private IHaspDonglePackageHelper _haspDonglePackageHelper;

		/// <summary>
		/// Shared filter passed only to MaintenanceManager; the factory never reads or changes it
		/// itself.
		/// </summary>
		private readonly ConcurrentList<Tuple<uint, string>> _errorFilter;
		/// <summary>
		/// One instance is created in the constructor. It is exposed through the MessageFactory
		/// property and given to every Printer this factory creates.
		/// </summary>
		private readonly MessageFactory _messageFactory;
		/// <summary>
		/// The same object is given to HaspDataStorageHelper and to PrinterMonitor, so both
		/// synchronize on one lock.
		/// </summary>
		private readonly object _haspLock;

		/// <summary>
		/// Throws ArgumentNullException for each required reference argument.
		/// simulatedFwCartridgesFilePath, mainboardTimeout and the two flags are not checked; the
		/// path only reaches the simulated branches of GetHardwareFactory.
		/// </summary>
		public ModelFactory(IMessageRouter messageRouter, IHardwareConfiguration hardwareConfiguration,
			ICycloneRepository repository, IErrorHandler errorHandler, IMaintenanceDataManager maintenanceDataManager,
			IPlanParserFactory planParserFactory, string dataDirectory, ConcurrentList<Tuple<uint, string>> errorFilter,
			int mainboardTimeout, ITelnedexSolvatoFsm systemDirector, bool travelDataAnalysisOn, bool travelCrcValidationOn,
			string simulatedFwCartridgesFilePath, IJobQueueManager jobQueueManager)
		{
			if (messageRouter == null) throw new ArgumentNullException(nameof(messageRouter));
			if (hardwareConfiguration == null) throw new ArgumentNullException(nameof(hardwareConfiguration));
			if (repository == null) throw new ArgumentNullException(nameof(repository));
			if (errorHandler == null) throw new ArgumentNullException(nameof(errorHandler));
			if (maintenanceDataManager == null) throw new ArgumentNullException(nameof(maintenanceDataManager));
			if (planParserFactory == null) throw new ArgumentNullException(nameof(planParserFactory));
			// An empty string is also rejected, and it is still reported as ArgumentNullException
			// rather than ArgumentException.
			if (string.IsNullOrEmpty(dataDirectory)) throw new ArgumentNullException(nameof(dataDirectory));
			if (errorFilter == null) throw new ArgumentNullException(nameof(errorFilter));
			if (systemDirector == null) throw new ArgumentNullException(nameof(systemDirector));
			if (jobQueueManager == null) throw new ArgumentNullException(nameof(jobQueueManager));

			_messageRouter = messageRouter;
			_hardwareConfiguration = hardwareConfiguration;
			_errorHandler = errorHandler;
			// The int is cast to uint. In an unchecked context a negative value wraps, for example
			// -1 becomes 4294967295.
			_mainboardTimeout = (uint)mainboardTimeout;
			_travelDataAnalysisOn = travelDataAnalysisOn;
			_travelCrcValidationOn = travelCrcValidationOn;
			// This call must stay after the assignments of _messageRouter and _mainboardTimeout,
			// because GetHardwareFactory reads those fields rather than its arguments. If it ran
			// earlier, the hardware factory would receive null and 0. An unsupported hardware type
			// throws here and aborts construction.
			_hardwareFactory =
				GetHardwareFactory(_hardwareConfiguration, _errorHandler, simulatedFwCartridgesFilePath);
			_repository = repository;
			_maintenanceDataManager = maintenanceDataManager;
			_planParserFactory = planParserFactory;
			_dataDirectory = dataDirectory;
			_errorFilter = errorFilter;
			_systemDirector = systemDirector;
			_messageFactory = new MessageFactory();
			_jobQueueManager = jobQueueManager;
			// Created once per factory, so every helper that receives it shares exactly this
			// instance.
			_haspLock = new object();
		}

		/// <summary>
		/// Returns the instance built in the constructor; every read gets the same object.
		/// </summary>
		public IMessageFactory MessageFactory => _messageFactory;

		/// <summary>
		/// Delegates to the hardware factory, so the monitor is real or simulated according to the
		/// hardware type chosen at construction.
		/// </summary>
		public IDeviceMonitor CreateDeviceMonitor(IntPtr mainWindowHandle)
		{
			return _hardwareFactory.CreateDeviceMonitor(mainWindowHandle);
		}

		/// <summary>
		/// Built directly rather than through the hardware factory; the caller's isSimulated flag,
		/// not the configured hardware type, decides simulation.
		/// </summary>
		public IScaleWrapper CreateScaleWrapper(bool isSimulated, IParameterManager parameterManager, IPrinter printer)
		{
			return new ScaleWrapper(isSimulated, parameterManager, printer);
		}

		public IDataPathWrapper CreateDataPathWrapper(IPrinter printer, LogLevel pcieRegisterLogLevel)
		{
			return _hardwareFactory.CreateDataPathWrapper(printer, pcieRegisterLogLevel);
		}

		/// <summary>
		/// Two steps: build a PrintController from head-board settings, then wrap it in a
		/// PrintManager configured from main-board settings. Each call creates a new controller and
		/// a new manager.
		/// </summary>
		public IPrintManager CreatePrintManager(IPrinter printer, IHeaterManager heaterManager,
			ITravelMonitor travelMonitor, IParameterManager paramterManager, IDataPathWrapper dataPathWrapper,
			ISlice2TravelsWrapper slice2TravelsWrapper, IMaintenanceOperationDataManager maintenanceOperationDataManager,
			IMaterialManager materialManager, ICentralStateChanger centralStateChanger, IQuavaVioWrapper quavaVioService)
		{
			// This main-board buffer size goes to PrintManager, while the PrintController below
			// gets the head-board TravelBufferSize. The two come from different configuration
			// sections and are not compared here.
			var travelBufferSize = _hardwareConfiguration.MainBoardConfiguration.TravelBufferSize;

			// A new FileSystem and a ManualResetEvent created unsignaled (false) are made per
			// call, so separate print managers never share them.
			var printController = new PrintController(dataPathWrapper, new FileSystem(),
				_hardwareConfiguration.HeadBoardConfiguration.WriteTravelTimeout,
				_hardwareConfiguration.HeadBoardConfiguration.PauseCancelTimeout,
				_hardwareConfiguration.HeadBoardConfiguration.EnablePcie,
				_hardwareConfiguration.HeadBoardConfiguration.TravelBufferSize, _errorHandler,
				_hardwareConfiguration.HeadBoardConfiguration.DebugProgramming, new ManualResetEvent(false));

			// Passes this factory so PrintManager can create job models and other objects through
			// it. _repository is supplied in two parameter positions. MachineConfiguration is read
			// at this moment, so a later assignment does not reach this manager.
			return new PrintManager(printer,
				heaterManager, travelBufferSize, printController,
				_repository, this, travelMonitor,
				_planParserFactory,
				_hardwareConfiguration.MainBoardConfiguration.PrintStartTimeout,
				_hardwareConfiguration.MainBoardConfiguration.PauseCancelTimeout,
				_hardwareConfiguration.MainBoardConfiguration.ResourceReadTimeout,
				_errorHandler, slice2TravelsWrapper, _repository,
				paramterManager, _maintenanceDataManager, maintenanceOperationDataManager, materialManager,
				centralStateChanger, _systemDirector, MachineConfiguration, _jobQueueManager, quavaVioService);
		}

		public IPrimitiveModeManager CreatePrimitiveModeManager(IPrintManager printManager)
		{
			return new PrimitiveModeManager(printManager, _errorHandler);
		}

		/// <summary>
		/// The firmware timeout comes from the main-board configuration and the FPGA timeout from
		/// the head-board configuration. A new packager and timer are created for each manager.
		/// </summary>
		public IFirmwareUpdateManager CreateFirmwareUpdateManager(IPrintManager printManager,
			IStartupSequence startupSequence, IParameterRepository paramterRepository,
			IPeripheralsManager peripheralsManager)
		{
			return new FirmwareUpdateManager(_hardwareConfiguration.MainBoardConfiguration.FirmwareUpdateTimeout,
				_hardwareConfiguration.HeadBoardConfiguration.FpgaUpdateTimeout, printManager, _messageRouter,
				new FirmwarePackager(), new SaferTimer(false),
				startupSequence, _errorHandler, paramterRepository, MachineConfiguration, peripheralsManager);
		}

		/// <summary>
		/// Receives this factory, so the data manager can create MaintenanceOperationData objects
		/// through CreateMaintenanceOperationData.
		/// </summary>
		public IMaintenanceOperationDataManager CreateMaintenanceOperationDataManager()
		{
			return new MaintenanceOperationDataManager(this, _repository);
		}

		/// <summary>
		/// Combines the maintenance data manager stored at construction with the caller's operation
		/// data manager, and adds the shared error filter.
		/// </summary>
		public IMaintenanceManager CreateMaintenanceManager(IOperationFactory operationFactory, IPrinter printer,
			IMaintenanceOperationDataManager maintenanceOperationDataManager, bool verboseDbLog,
			IParameterManager parameterManager, IMaterialManager materialManager, IWetWasteManager wetWasteManager)
		{
			return new MaintenanceManager(operationFactory, maintenanceOperationDataManager, _maintenanceDataManager,
				printer, _errorHandler, _repository, verboseDbLog, _errorFilter,
				_systemDirector, parameterManager, materialManager, wetWasteManager);
		}

		/// <summary>
		/// Returns the concrete DiagnosticManager type rather than an interface.
		/// MachineConfiguration is passed first, as it stands at call time.
		/// </summary>
		public DiagnosticManager CreateDiagnosticManager(IParameterManager parameterManager, IPrinter printer,
			IMaterialsLicenseApiWrapper materialsLicenseApi, List<BitDefinition> allBitDefinitions,
			string cycloneVersion)
		{
			return new DiagnosticManager(MachineConfiguration, _errorHandler, parameterManager, printer,
				materialsLicenseApi, allBitDefinitions, cycloneVersion);
		}

		public IInJobMaintenanceManager CreateInJobMaintenanceManager(IMaintenanceManager maintenanceManager,
			ITimer timer)
		{
			return new InJobMaintenanceManager(maintenanceManager, timer, _systemDirector, _errorHandler);
		}

		/// <summary>
		/// Uses the errorHandler argument, not the handler given to the constructor, so whichever
		/// handler the caller supplies is the one ErrorManager receives.
		/// </summary>
		public IErrorManager CreateErrorManager(IErrorHandler errorHandler, IOperationFactory operationFactory,
			IStateMachine stateMachine, IPrintManager printManager, IMaintenanceManager maintenanceManager,
			IInJobMaintenanceManager inJobMaintenanceManager, IShutdownStateRepository shutDownStateRepository,
			IAlertManager alertManager, IMaintenanceOperationDataManager maintenanceOperationDataManager,
			bool handleErrors, bool logRepeatErrors, ICentralStateChanger centralStateChanger,
			IParameterManager parameterManager, IMaterialManager materialManager)
		{
			return new ErrorManager(errorHandler, operationFactory,
				stateMachine, printManager, maintenanceManager, inJobMaintenanceManager, shutDownStateRepository,
				alertManager, maintenanceOperationDataManager, handleErrors, logRepeatErrors, centralStateChanger,
				_systemDirector, parameterManager, materialManager);
		}

		/// <summary>
		/// Door configurations and printer hardware type are read from the hardware configuration.
		/// All other collaborators come from the caller apart from the system director and error
		/// handler.
		/// </summary>
		public IApplicationManager CreateApplicationManager(IStateMachine stateMachine,
			IHeaterManager heaterManager, IPrintManager printManager,
			IFirmwareUpdateManager firmwareUpdateManager, IMaintenanceManager maintenanceManager,
			IInJobMaintenanceManager inJobMaintenanceManager, IPasswordManager passwordManager,
			IErrorManager errorManager, IParameterManager parameterManager,
			IConfigurationZipper configurationZipper, ICentralStateChanger centralStateChanger,
			IAlertIndicationManager alertIndicationManager)
		{
			return new ApplicationManager(stateMachine, printManager, firmwareUpdateManager,
				maintenanceManager, inJobMaintenanceManager, heaterManager, _hardwareConfiguration.DoorConfigurations,
				passwordManager, errorManager, parameterManager, configurationZipper, centralStateChanger,
				_systemDirector, _hardwareConfiguration.PrinterHardwareType, _errorHandler, alertIndicationManager);
		}
		/// <summary>
		/// Passes both arguments straight through; the action is what the manager invokes to switch
		/// the indication on or off.
		/// </summary>
		public IAlertIndicationManager CreateAlertIndicationManager(IEnumerable<uint> alertsToIndicate, Action<bool> setIndicationOn)
		{
			return new AlertIndicationManager(alertsToIndicate, setIndicationOn);
		}

		/// <summary>
		/// Each call asks the hardware factory for a new mainboard, so calling it twice yields two
		/// printers with two mainboards. The stored times and upgrade flag come from the caller.
		/// </summary>
		public IPrinter CreatePrinter(IDeviceMonitor deviceMonitor, TimeSpan storedPrintTime,
			TimeSpan storedUvOnTime, TimeSpan storedUvEquivalentOnTime, bool isUpgradeStage,
			FanThresholdsMap fanThresholdsMap, int fwVersionStabilizationTime, MachineType installedDBMachineType)
		{
			var mainboard = _hardwareFactory.CreateMainBoard(deviceMonitor);
			// TimeSpan intervals are converted to milliseconds, e.g. a 0.5 s polling interval
			// gives Interval 500.
			var statusMessageTimer = new SaferTimer(true)
			{
				Interval = _hardwareConfiguration.PrinterStatusPollingInterval.TotalMilliseconds
			};
			var materialStatusTimer = new SaferTimer(true)
			{
				Interval = _hardwareConfiguration.MaterialsPollInterval.TotalMilliseconds
			};

			// The printer also receives the hardware factory, so any devices it builds follow the
			// same real-or-simulated choice made in the constructor.
			var printer = new Printer(mainboard, _messageFactory, _messageRouter, _hardwareFactory,
				_hardwareConfiguration.RgbLedStripConfigurations, _errorHandler, statusMessageTimer,
				materialStatusTimer, storedPrintTime, storedUvOnTime, storedUvEquivalentOnTime,
				isUpgradeStage, _hardwareConfiguration.PrinterHardwareType, fanThresholdsMap,
				fwVersionStabilizationTime, installedDBMachineType);

			return printer;
		}

		public ILowLatencyPrinterCommand CreateLowLatencyPrinterCommand(IResourceFactory resourceFactory)
		{
			return new LowLatencyPrinterCommand(resourceFactory, _hardwareFactory);
		}

		/// <summary>
		/// Uses the caller's error handler. The manager is enabled before being returned, so
		/// callers always receive an active heater manager.
		/// </summary>
		public IHeaterManager CreateHeaterManager(IPrinter printer, IErrorHandler errorHandler)
		{
			var heaterManager = new HeaterManager(printer, errorHandler);
			heaterManager.SetEnabled(true); // always on;
			return heaterManager;
		}

		/// <summary>
		/// Forwards the data directory, which the constructor guarantees is non-empty, together
		/// with the stored error handler and maintenance data manager.
		/// </summary>
		public ICommandHandler CreateCommandManager(
			IApplicationManager applicationManager, IPrintManager printManager, IAlertManager alertManager,
			IParameterManager parameterManager, IPrinterConfigurationManager printerConfigurationManager,
			IMaterialManager materialManager, IWetWasteManager wetWasteManager, IPrinterMonitor printerMonitor,
			IPeripheralsManager peripheralsManager, IMrwManager mrwManager, ISystemPowerManager systemPowerManager,
			IDiagnosticManager diagnosticManager, IBomgarApi bomgarApi)
		{
			return new CommandManager(applicationManager, printManager, alertManager,
				parameterManager, printerConfigurationManager, materialManager, _errorHandler, _maintenanceDataManager,
				_dataDirectory, wetWasteManager, printerMonitor, peripheralsManager, mrwManager, MachineConfiguration,
				systemPowerManager, diagnosticManager, bomgarApi);
		}

		/// <summary>
		/// The travel-file model gets the data-analysis flag and job queue manager but no error
		/// handler and no CRC-validation flag.
		/// </summary>
		public IPrintJobModel CreateTravelFilePrintJobModel(IPrinter printer, IPrintController printController,
			ITravelPlanParser planParser, IParameterManager parameterManager,
			IPrintJobRepository repository, int travelBufferSize, uint jobId, string jobName, string owner)
		{
			return new TravelFilePrintJobModel(printer, printController, planParser, parameterManager,
				repository, travelBufferSize, jobId, jobName, owner, _travelDataAnalysisOn, _jobQueueManager,
				MachineConfiguration);
		}

		/// <summary>
		/// Studio jobs get both travel flags, the stored error handler and job queue manager, plus
		/// the caller's flex and tough-loaded flags.
		/// </summary>
		public IPrintJobModel CreateStudioPrintJobModel(IParameterManager parameterManager,
			ISlice2TravelsWrapper slice2TravelsWrapper,
			PrintJobMetadata printJobMetadata, IPrinter printer, IPrintController printController,
			PrintJobData printJobData, IPrintJobRepository repository,
			int travelBufferSize, uint jobId,
			string jobName, string owner, bool flexMode, bool isToughLoaded, IQuavaVioWrapper quavaVioWrapper,
			IPrintManager printManager)
		{
			return new StudioPrintJobModel(slice2TravelsWrapper,
				parameterManager, printJobMetadata,
				printer, printController, printJobData, repository, travelBufferSize, jobId, jobName, owner,
				_errorHandler, _travelDataAnalysisOn, _travelCrcValidationOn, _jobQueueManager, flexMode, isToughLoaded,
				MachineConfiguration, quavaVioWrapper, printManager);
		}

		/// <summary>
		/// Same stored dependencies as the studio model, but parsing comes from the given slice
		/// plan parser.
		/// </summary>
		public IPrintJobModel CreateSliceFilePrintJobModel(ISlicePlanParser slicePlanParser,
			IParameterManager parameterManager, ISlice2TravelsWrapper slice2TravelsWrapper,
			PrintJobMetadata printJobMetadata, IPrinter printer, IPrintController printController,
			PrintJobData printJobData, IPrintJobRepository repository, int travelBufferSize,
			uint jobId, string jobName, string owner, bool FlexMode, bool isToughLoaded, IPrintManager printManager)
		{
			return new SliceFilePrintJobModel(slicePlanParser, slice2TravelsWrapper,
				parameterManager, printJobMetadata, printer, printController, printJobData, repository,
				travelBufferSize, jobId, jobName, owner, _errorHandler, _travelDataAnalysisOn,
				_travelCrcValidationOn, _jobQueueManager, FlexMode, isToughLoaded, MachineConfiguration, printManager);
		}

		/// <summary>
		/// Each waste adder is bound to the single inlet passed in.
		/// </summary>
		public IWasteAdder CreateWasteAdder(WasteInlet intlet)
		{
			return new WasteAdder(intlet);
		}

		/// <summary>
		/// Created on the first call and reused afterwards; dataFilePath only matters the first
		/// time. For example, calls with "a" then "b" both return the wrapper built with "a".
		/// </summary>
		public IMaterialsLicenseApiWrapper CreateMaterialsLicenseApi(string dataFilePath)
		{
			return _materialsLicenseWrapper ??
			       (_materialsLicenseWrapper = new MaterialsLicenseWrapper(dataFilePath));
		}

		/// <summary>
		/// Cached like the license wrapper: every argument after the first call is ignored. The
		/// helper receives the shared _haspLock.
		/// </summary>
		public IHaspDataStorageHelper CreateHaspDataStorageApi(IParameterManager parameterManager,
			IMaterialsLicenseApiWrapper materialsLicenseApi, IErrorHandler errorHandler, IPrinter printer,
			IHaspStatus haspStatus, bool isSimulated,  bool cycloneUpgrade, UpgradeStage upgradeStage,
			bool dbVerified)
		{
			return _haspDataStorageHelper ?? (_haspDataStorageHelper =
				new HaspDataStorageHelper(parameterManager, materialsLicenseApi, errorHandler, printer,
					haspStatus, isSimulated,  cycloneUpgrade, upgradeStage, dbVerified, MachineConfiguration,
					_haspLock));
		}

		/// <summary>
		/// First call creates and stores the helper; later calls return it and ignore their
		/// arguments.
		/// </summary>
		public IHaspDonglePackageHelper CreateHaspPackageHelper(
			IMaterialsLicenseApiWrapper materialsLicenseApi,
			IErrorHandler errorHandler, IHaspStatus haspStatus)
		{
			return _haspDonglePackageHelper ?? (_haspDonglePackageHelper =
				new HaspDonglePackageHelper(materialsLicenseApi, errorHandler, haspStatus));
		}

		/// <summary>
		/// Uses the stored error handler and the MachineConfiguration current at call time.
		/// </summary>
		public IMaterialPumpManager CreateMaterialPumpManager(IParameterManager parameterManager, IPrinter printer)
		{
			return new MaterialPumpManager(_errorHandler, parameterManager, printer,MachineConfiguration  );
		}

		public IMrwManager CreateMrwManager(IParameterManager parameterManager, IPrinter printer,
			IMaintenanceDataManager maintenanceDataManager, IMaterialsLicenseApiWrapper materialsLicenseApi)
		{
			return new MrwManager(_errorHandler, parameterManager, printer, maintenanceDataManager,
				MachineConfiguration, materialsLicenseApi);
		}

		/// <summary>
		/// Passes this factory, letting MaterialManager create further objects such as waste adders
		/// or data models through it.
		/// </summary>
		public IMaterialManager CreateMaterialManager(IParameterManager parameterManager,
			IMaterialsLicenseApiWrapper materialsLicenseApi, string updateHookFilePath, IPrinter printer,
			IMaintenanceDataManager maintenanceDataManager, IGmApiWrapper gmApiWrapper, IScaleWrapper scaleWrapper,
			IHaspStatus haspStatus, bool isSimulated, IHaspDataStorageHelper haspDataStorageApi,
			IMrwManager mrwManager)
		{
			return new MaterialManager(parameterManager, materialsLicenseApi, updateHookFilePath,
				_errorHandler, printer, this, maintenanceDataManager, gmApiWrapper, scaleWrapper, haspStatus, isSimulated,
				haspDataStorageApi, mrwManager, MachineConfiguration);
		}

		/// <summary>
		/// Straight pass-through; the drop volumes array and roller percentage are not checked
		/// here.
		/// </summary>
		public IWasteMonitor CreateWasteMonitor(IList<IWasteAdder> wasteAdders, IMaterialManager materialManager,
			float rollerWastePercentage, float[] dropVolumeByChannel, IWasteChannelVolumeMonitor wasteChannelVolumeMonitor)
		{
			return new WasteMonitor(wasteAdders, materialManager, rollerWastePercentage,
				dropVolumeByChannel, wasteChannelVolumeMonitor);
		}

		/// <summary>
		/// Builds one accumulator per curing inlet: service-station high rate, service-station low
		/// rate and roller. Each takes its offset and per-shift maximum from its own configuration
		/// section.
		/// </summary>
		public IWasteCuringManager CreateWasteCuringManager(IOperationFactory operationFactory, IPrinter printer,
			IList<IWasteAdder> wasteAdders, IWasteCuringConfiguration configuration,
			Common.Business.Interfaces.Configuration.Primitives.ILedConfiguration alongWasteCure,
			ITimer shiftTimer, IWasteVolumeRepository repository, IParameterManager parameterManager,
			IErrorHandler errorHandler)
		{
			// One scaling factor is shared by all three accumulators.
			var curingScale = configuration.ScalingFactor;
			var wasteAccumulators = new List<IWasteAccumulator>
			{
				new WasteAccumulator(WasteInlet.ServiceStationHighRateInlet, configuration.ServiceStationHighRateInlet.Offset,
					configuration.ServiceStationHighRateInlet.MaxDosageUnitsPerShift, curingScale),
				new WasteAccumulator(WasteInlet.ServiceStationLowRateInlet, configuration.ServiceStationLowRateInlet.Offset,
					configuration.ServiceStationLowRateInlet.MaxDosageUnitsPerShift, curingScale),
				new WasteAccumulator(WasteInlet.RollerInlet, configuration.RollerInlet.Offset,
					configuration.RollerInlet.MaxDosageUnitsPerShift, curingScale),
			};

			// Only DutyCycle and Duration are taken from the along-waste LED configuration.
			return new WasteCuringManager(operationFactory, printer, wasteAdders, wasteAccumulators, configuration,
				alongWasteCure.DutyCycle, alongWasteCure.Duration, shiftTimer, repository, parameterManager, errorHandler);
		}

		public IWasteCuringLogModel CreateWasteCuringLogModel(IWasteCuringManager wasteCuringManager,
			IWasteCuringConfiguration configuration, IMaintenance maintenance,
			IReportState applicationState)
		{
			// The interval is the configured log interval in milliseconds, e.g. 5 minutes gives
			// 300000.
			var logTimer = new SaferTimer(false)
			{
				Interval = configuration.LogInterval.TotalMilliseconds
			};

			return new WasteCuringLogModel(wasteCuringManager, maintenance, applicationState, logTimer);
		}

		/// <summary>
		/// Forwards the modelFactory argument rather than this instance, so the caller decides
		/// which factory the wet waste manager uses.
		/// </summary>
		public IWetWasteManager CreateWetWasteManager(IPrinter printer, IParameterManager parameterManager,
			TimeSpan wetWasteInterval, bool isSimulated, IModelFactory modelFactory)
		{
			return new WetWasteManager(printer, parameterManager, wetWasteInterval, _errorHandler, isSimulated, modelFactory);
		}

		/// <summary>
		/// Returns a new empty object on each call; MaintenanceOperationDataManager obtains these
		/// through this factory.
		/// </summary>
		public IMaintenanceOperationData CreateMaintenanceOperationData()
		{
			return new MaintenanceOperationData();
		}

		/// <summary>
		/// Wraps the waste tank level and cartridge array as given, without copying or validating
		/// them here.
		/// </summary>
		public ICartridgesInfo CreateCartridgesInfo(int wasteTankLevel, ICartridgeInfo[] cartridges)
		{
			return new CartridgesInfoModel(wasteTankLevel, cartridges);
		}

		public IChannelsForQt CreateChannelsInfo(IChannelBase[] channels)
		{
			return new ChannelsInfoModel(channels);
		}

		/// <summary>
		/// Plain snapshot model; every value is forwarded unchanged in the same order.
		/// </summary>
		public IWetWasteInfo CreateWetWasteInfo(int wetWasteWeightInPercent, bool wetWasteInPlace,
			bool wetWasteAlmostFull, bool wetWasteFull, int loadCellAtoD, int wetWasteWeight,
			int rollerPumpStatus, int serviceStationPumpStatus, bool wasteLoadCellDisconnected)
		{
			return new WetWasteInfoModel(wetWasteWeightInPercent, wetWasteInPlace,
				wetWasteAlmostFull, wetWasteFull, loadCellAtoD, wetWasteWeight,
				rollerPumpStatus, serviceStationPumpStatus, wasteLoadCellDisconnected);
		}

		/// <summary>
		/// Packs three roller pump statuses and the service-station pump status into one data
		/// model.
		/// </summary>
		public IWetWastePumpsData CreateWetWastePumpsData(int rollerPumpInnerStatus, int rollerPumpMiddleStatus, int rollerPumpOuterStatus,
			int serviceStationPumpStatus)
		{
			return new WetWastePumpsDataModel(rollerPumpInnerStatus, rollerPumpMiddleStatus, rollerPumpOuterStatus, serviceStationPumpStatus);
		}

		/// <summary>
		/// Forwards the stored error handler and the shared _haspLock, so monitoring and
		/// HaspDataStorageHelper synchronize on the same object.
		/// </summary>
		public IPrinterMonitor CreatePrinterMonitor(IOperationFactory operationFactory, IPrinter printer,
			IParameterManager parameterManager, IMaintenanceDataManager maintenanceDataManager, ITimer alertTimer,
			IErrorHandler errorHandler, IWasteChannelVolumeMonitor wasteChannelVolumeMonitor, IMaterialManager materialManager,
			IWetWasteManager wetWasteManager, IErrorManager errorManager,
			IHaspDataStorageHelper haspDataStorageApi, IAlertManager alertManager, IStateMachine stateMachine)
		{
			return new PrinterMonitor(operationFactory, printer, parameterManager, maintenanceDataManager, alertTimer,
				_errorHandler, wasteChannelVolumeMonitor, materialManager,
				wetWasteManager, errorManager, haspDataStorageApi, alertManager, MachineConfiguration, stateMachine,
				_haspLock, 60000d);
		}

		/// <summary>
		/// Records the job name, job id and slice index to restart at.
		/// </summary>
		public IResumeStudioJob CreateResumeStudioJob(string jobName, uint jobId, int restartAtSlice)
		{
			return new ResumeStudioJob(jobName, jobId, restartAtSlice);
		}

		/// <summary>
		/// Each call returns a new, independent timing list.
		/// </summary>
		public ISequenceTimingList CreateSequenceTimingList()
		{
			return new SequenceTimingList();
		}

		public ISequenceTiming CreateSequenceTiming()
		{
			return new SequenceTiming();
		}

		/// <summary>
		/// Pairs an operation with the time it took.
		/// </summary>
		public IPrimitiveTiming CreatePrimitiveTiming(IOperation primitive, TimeSpan duration)
		{
			return new PrimitiveTiming(primitive, duration);
		}

		/// <summary>
		/// Not set by the constructor, so it stays null until assigned. Every Create method that
		/// forwards it passes the value current at that call, so it should be assigned before those
		/// methods run.
		/// </summary>
		public IMachineConfiguration MachineConfiguration { get; set; }

		/// <summary>
		/// Chooses the hardware factory from the configured hardware type. All cases use the stored
		/// router and main-board timeout, which is why the constructor calls this only after
		/// setting them.
		/// </summary>
		private IHardwareFactory GetHardwareFactory(IHardwareConfiguration hardwareConfiguration,
			IErrorHandler errorHandler, string simulatedFwCartridgesFilePath)
		{
			switch (hardwareConfiguration.PrinterHardwareType)
			{
				// Real hardware pairs a DeviceFactory with the main-board configuration and has no
				// simulation file.
				case HardwareType.StandardRealHardware:
					var realDeviceFactory = new DeviceFactory();
					return new Common.Hardware.Factories.HardwareFactory(realDeviceFactory, _messageRouter,
						hardwareConfiguration.MainBoardConfiguration, errorHandler, _mainboardTimeout);
				// Each simulated case builds a new SimulatedDeviceFactory and passes its own
				// MachineType, the cartridge file path and three fixed numeric arguments that
				// differ between cases.
				case HardwareType.SimulatedHardware:
					var simulatedDevice = new SimulatedDeviceFactory();
					return new Common.Hardware.Simulation.SimulatedHardwareFactory(simulatedDevice, _messageRouter,
						MachineType.Simulated, hardwareConfiguration.MainBoardConfiguration,
						simulatedFwCartridgesFilePath, 2, 12, 6, errorHandler, _mainboardTimeout);
				case HardwareType.SimulatedD2HardwareWithI3:
					var simulatedD2I3Device = new SimulatedDeviceFactory();
					return new Common.Hardware.Simulation.SimulatedHardwareFactory(simulatedD2I3Device, _messageRouter,
						MachineType.IonD2, hardwareConfiguration.MainBoardConfiguration,
						simulatedFwCartridgesFilePath, 1, 4, 4, errorHandler, _mainboardTimeout);
				case HardwareType.SimulatedJ55Hardware:
					var simulatedJ55Device = new SimulatedDeviceFactory();
					return new Common.Hardware.Simulation.SimulatedHardwareFactory(simulatedJ55Device, _messageRouter,
						MachineType.J55, hardwareConfiguration.MainBoardConfiguration,
						simulatedFwCartridgesFilePath, 2, 6, 6, errorHandler, _mainboardTimeout);
				// Any other hardware type throws, which makes the constructor fail.
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// The adapter gets the stored error handler and job queue manager, and
		/// MachineConfiguration as it stands at call time.
		/// </summary>
		public IMTConnectAdapterManager CreateMTConnectAdapterManager(IOperationFactory operationFactory,
			IPrintManager printManager, IFirmwareUpdateManager firmwareUpdateManager,
			IParameterManager parameterManager, IMaintenanceDataManager maintenanceDataManager,
			IErrorHandler errorHandler, IMaterialManager materialManager, IWetWasteManager wetWasteManager,
			IErrorManager errorManager, IHaspDataStorageHelper haspDataStorageApi,
			IAlertManager alertManager, IStateMachine stateMachine, IMaterialsLicenseApiWrapper materialsLicenseApi,
			IMaintenanceManager maintenanceManager, ISystemPowerManager systemPowerManager)
		{
			return new MTConnectAdapterManager(operationFactory, printManager, firmwareUpdateManager,
				parameterManager, maintenanceDataManager, _errorHandler, materialManager, wetWasteManager,
				errorManager, haspDataStorageApi, alertManager, MachineConfiguration, stateMachine,
				materialsLicenseApi, maintenanceManager, _jobQueueManager, systemPowerManager);
		}

		/// <summary>
		/// Each call returns a new instance with no dependencies.
		/// </summary>
		public IBomgarApi CreateBomgarApi()
		{
			return new BomgarApi();
		}
	}
}
