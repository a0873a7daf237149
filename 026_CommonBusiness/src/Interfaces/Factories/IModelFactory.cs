/*
 * Declares the contract for building the business-layer objects of the printer application:
 * printer and device access, the heater, print, firmware, maintenance, error, application and
 * command managers, material and waste handling, print job models and small data records. The
 * factory keeps no state of its own. The order of calls follows from the parameters, because most
 * methods take objects returned by earlier methods. One order that satisfies them is device
 * monitor, printer, heater manager, print manager, firmware update manager, error manager,
 * application manager, command manager.
 */
using Common.Business.Interfaces.Configuration;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Helpers;
using Common.Business.Interfaces.Logging;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Models;
using Common.Business.Interfaces.Models.PrintJobs;
using Common.Business.Interfaces.Operations;
using Common.Business.Interfaces.StateMachines;
using Common.Business.Interfaces.Sync;
using Common.Business.Interfaces.Wrappers;
using Common.Business.Managers;
using Common.Business.Models;
using Common.DataAccess.Interfaces;
using Common.Hardware;
using Common.Hardware.Interfaces.Devices;
using Common.Hardware.Interfaces.Printer;
using Common.Hardware.Printer;
using Common.Services;
using Common.Services.Interfaces;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities.Helpers.Interfaces;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Devices.Common.Interfaces;
using System;
using System.Collections.Generic;

namespace Common.Business.Interfaces.Factories
{
    /// <summary>
    /// Implementations decide the concrete types. Several methods, such as CreateWetWasteManager,
    /// receive the factory itself or other factory products, so the objects form a graph wired
    /// through these arguments rather than through a container.
    /// </summary>
    public interface IModelFactory
    {
        /// <summary>
        /// Needs a printer, so it can only be called after CreatePrinter. The log level is passed
        /// in by the caller rather than fixed by the factory.
        /// </summary>
        IDataPathWrapper CreateDataPathWrapper(IPrinter printer, LogLevel pcieRegisterLogLevel);
        /// <summary>
        /// Takes a native window handle, so the caller must have one before anything in the printer
        /// chain can be built.
        /// </summary>
        IDeviceMonitor CreateDeviceMonitor(IntPtr mainWindowHandle);
        /// <summary>
        /// The device monitor returned by CreateDeviceMonitor is the first argument. The three
        /// TimeSpan values and the upgrade flag are caller-held values handed over at construction.
        /// </summary>
        IPrinter CreatePrinter(IDeviceMonitor deviceMonitor, TimeSpan storedPrintTime, TimeSpan storedUvOnTime,
            TimeSpan storedUvEquivalentOnTime, bool isUpgradeStage, FanThresholdsMap fanThresholdsMap,
            int fwVersionStabilizationTime, MachineType installedDBMachineType);

        /// <summary>
        /// Needs both the printer and an error handler.
        /// </summary>
        IHeaterManager CreateHeaterManager(IPrinter printer, IErrorHandler errorHandler);
        /// <summary>
        /// The print manager sits at the center of the graph. It needs the heater manager, the data
        /// path wrapper and the maintenance operation data manager, so all three must be created
        /// first. It is later passed to the firmware update, error, application, command and
        /// MTConnect adapter managers.
        /// </summary>
        IPrintManager CreatePrintManager(IPrinter printer, IHeaterManager heaterManager, ITravelMonitor travelMonitor,
            IParameterManager paramterManager, IDataPathWrapper dataPathWrapper,
            ISlice2TravelsWrapper slice2TravelsWrapper, IMaintenanceOperationDataManager maintenanceOperationDataManager,
            IMaterialManager materialManager, ICentralStateChanger centralStateChanger, IQuavaVioWrapper quavaVioService);

        /// <summary>
        /// Needs the print manager, so it must come after CreatePrintManager.
        /// </summary>
        IFirmwareUpdateManager CreateFirmwareUpdateManager(IPrintManager printManager,
            IStartupSequence startupSequence, IParameterRepository paramterRepository, IPeripheralsManager peripheralsManager);
        /// <summary>
        /// Takes no arguments, so it can be created first. The same instance can then be handed to
        /// the print, maintenance and error managers.
        /// </summary>
        IMaintenanceOperationDataManager CreateMaintenanceOperationDataManager();
        /// <summary>
        /// Takes a wet waste manager, so CreateWetWasteManager must run before this call.
        /// </summary>
        IMaintenanceManager CreateMaintenanceManager(IOperationFactory operationFactory, IPrinter printer,
            IMaintenanceOperationDataManager maintenanceOperationDataManager, bool verboseDbLog,
            IParameterManager parameterManager, IMaterialManager materialManager, IWetWasteManager wetWasteManager);

        /// <summary>
        /// Returns the concrete DiagnosticManager class rather than an interface. The command
        /// manager later accepts it through its IDiagnosticManager parameter.
        /// </summary>
        DiagnosticManager CreateDiagnosticManager(IParameterManager parameterManager, IPrinter printer, IMaterialsLicenseApiWrapper materialsLicenseApi,
            List<BitDefinition> allBitDefinitions, string cycloneVersion);

        /// <summary>
        /// Wraps an existing maintenance manager together with a timer, so CreateMaintenanceManager
        /// must run first.
        /// </summary>
        IInJobMaintenanceManager CreateInJobMaintenanceManager(IMaintenanceManager maintenanceManager, ITimer timer);
        
        /// <summary>
        /// Needs the print, maintenance and in-job maintenance managers, so it comes after all
        /// three. The two bool flags, handleErrors and logRepeatErrors, are fixed at construction.
        /// </summary>
        IErrorManager CreateErrorManager(IErrorHandler errorHandler,
            IOperationFactory operationFactory,
            IStateMachine stateMachine,
            IPrintManager printManager,
            IMaintenanceManager maintenanceManager,
            IInJobMaintenanceManager inJobMaintenanceManager,
            IShutdownStateRepository shutDownStateRepository,
            IAlertManager alertManager,
            IMaintenanceOperationDataManager maintenanceOperationDataManager,
            bool handleErrors,
            bool logRepeatErrors,
            ICentralStateChanger centralStateChanger,
            IParameterManager parameterManager,
            IMaterialManager materialManager);

        /// <summary>
        /// Receives the alert codes as uint values and a callback for switching the indication. It
        /// gets no printer, so the only way it can act on the indication is through
        /// setIndicationOn.
        /// </summary>
        IAlertIndicationManager CreateAlertIndicationManager(IEnumerable<uint> alertsToIndicate, Action<bool> setIndicationOn);

        /// <summary>
        /// Collects most of the managers built above, including the error manager and the alert
        /// indication manager. It is therefore among the last objects to be created.
        /// </summary>
        IApplicationManager CreateApplicationManager(
            IStateMachine stateMachine,
            IHeaterManager heaterManager,
            IPrintManager printManager,
            IFirmwareUpdateManager firmwareUpdateManager,
            IMaintenanceManager maintenanceManager,
            IInJobMaintenanceManager inJobMaintenanceManager,
            IPasswordManager passwordManager,
            IErrorManager errorManager,
            IParameterManager parameterManager,
            IConfigurationZipper configurationZipper,
            ICentralStateChanger centralStateChanger,
            IAlertIndicationManager alertIndicationManager);

        /// <summary>
        /// Returns an ICommandHandler even though the method is named CreateCommandManager. It
        /// needs the application manager, so it is created after CreateApplicationManager.
        /// </summary>
        ICommandHandler CreateCommandManager(
            IApplicationManager applicationManager,
            IPrintManager printManager,
            IAlertManager alertManager,
            IParameterManager parameterManager,
            IPrinterConfigurationManager printerConfigurationManager,
            IMaterialManager materialManager,
            IWetWasteManager wetWasteManager,
            IPrinterMonitor printerMonotor,
            IPeripheralsManager peripheralsManager,
            IMrwManager mrwManager,
            ISystemPowerManager systemPowerManager,
            IDiagnosticManager diagnosticManager,
            IBomgarApi bomgarApi);
        /// <summary>
        /// Builds a job from a travel plan parser. The studio and slice-file variants below instead
        /// take metadata, job data and a slice-to-travels wrapper. All three variants share the
        /// buffer size, job id, job name and owner parameters.
        /// </summary>
        IPrintJobModel CreateTravelFilePrintJobModel(IPrinter printer, IPrintController printController, ITravelPlanParser planParser,
            IParameterManager parameterManager, IPrintJobRepository repository, int travelBufferSize, 
            uint jobId, string jobName, string owner);

        ///<summary> Create a Print Job Model for a studio print job. </summary>
        IPrintJobModel CreateStudioPrintJobModel(IParameterManager parameterManager, ISlice2TravelsWrapper slice2TravelsWrapper,
            PrintJobMetadata printJobMetadata, IPrinter printer, IPrintController printController, PrintJobData printJobData,
            IPrintJobRepository repository, int travelBufferSize, uint jobId, string jobName, string owner, bool flexMode, bool IsToughLoaded, IQuavaVioWrapper quavaVioWrapper, IPrintManager printManager);
        /// <summary> Create a Print Job Model for a print job from slice file path. </summary>
        IPrintJobModel CreateSliceFilePrintJobModel(ISlicePlanParser slicePlanParser, IParameterManager parameterManager, ISlice2TravelsWrapper slice2TravelsWrapper,
            PrintJobMetadata printJobMetadata, IPrinter printer, IPrintController printController, PrintJobData printJobData,
            IPrintJobRepository repository, int travelBufferSize, uint jobId, string jobName, string owner, bool flexMode, bool IsToughLoaded, IPrintManager printManager);
        
        /// <summary>
        /// Each call yields one adder for a single inlet. The resulting list is what
        /// CreateWasteMonitor and CreateWasteCuringManager consume.
        /// </summary>
        IWasteAdder CreateWasteAdder(WasteInlet intlet);
        /// <summary>
        /// Only a data file path is needed. The returned wrapper is passed on to the diagnostic,
        /// MRW, HASP data storage, material and MTConnect adapter creators.
        /// </summary>
        IMaterialsLicenseApiWrapper CreateMaterialsLicenseApi(string dataFilePath);

        /// <summary>
        /// Needs the materials license wrapper from CreateMaterialsLicenseApi. Its result in turn
        /// feeds CreateMaterialManager and CreatePrinterMonitor.
        /// </summary>
        IHaspDataStorageHelper CreateHaspDataStorageApi(IParameterManager parameterManager,
                                                        IMaterialsLicenseApiWrapper materialsLicenseApi,
                                                         IErrorHandler errorHandler,
                                                         IPrinter printer,
                                                         IHaspStatus haspStatus,
                                                         bool isSimulated,
                                                         bool cycloneUpgrade,
                                                         UpgradeStage upgradeStage,
                                                         bool dbVerified);
        /// <summary>
        /// Depends only on the parameter manager and the printer.
        /// </summary>
        IMaterialPumpManager CreateMaterialPumpManager(IParameterManager parameterManager, IPrinter printer);
        /// <summary>
        /// Needs the materials license wrapper. The returned manager is passed to
        /// CreateMaterialManager, so this call must come first.
        /// </summary>
        IMrwManager CreateMrwManager(IParameterManager parameterManager, IPrinter printer, IMaintenanceDataManager maintenanceDataManager, IMaterialsLicenseApiWrapper materialsLicenseApi);

        /// <summary>
        /// Needs both the HASP data storage helper and the MRW manager, which places it after
        /// CreateHaspDataStorageApi and CreateMrwManager.
        /// </summary>
        IMaterialManager CreateMaterialManager(IParameterManager parameterManager,
            IMaterialsLicenseApiWrapper materialsLicenseApi,
            string updateHookFilePath,
            IPrinter printer,
            IMaintenanceDataManager maintenanceDataManager,
            IGmApiWrapper gmApiWrapper,
            IScaleWrapper scaleWrapper,
            IHaspStatus haspStatus,
            bool isSimulated,
            IHaspDataStorageHelper haspDataStorageApi,
            IMrwManager mrwManager);

        /// <summary>
        /// The drop volume array is given per channel. The roller waste percentage is a float
        /// supplied by the caller.
        /// </summary>
        IWasteMonitor CreateWasteMonitor(IList<IWasteAdder> wasteAdders, IMaterialManager materialManager,
            float rollerWastePercentage, float[] dropVolumeByChannel, IWasteChannelVolumeMonitor wasteChannelVolumeMonitor);
        /// <summary>
        /// Uses the same kind of waste adder list as the waste monitor, plus a shift timer and a
        /// volume repository.
        /// </summary>
        IWasteCuringManager CreateWasteCuringManager(IOperationFactory operationFactory, IPrinter printer,
            IList<IWasteAdder> wasteAdders, IWasteCuringConfiguration configuration,
            ILedConfiguration alongWasteCure, ITimer shiftTimer, IWasteVolumeRepository repository,
            IParameterManager parameterManager, IErrorHandler errorHandler);
        /// <summary>
        /// Needs a waste curing manager, so it is created after CreateWasteCuringManager.
        /// </summary>
        IWasteCuringLogModel CreateWasteCuringLogModel(IWasteCuringManager wasteCuringManager,
            IWasteCuringConfiguration configuration, IMaintenance maintenance, IReportState applicationState);

        /// <summary>
        /// Receives the factory itself, so the manager can create further objects through it. It is
        /// needed by CreateMaintenanceManager, CreateCommandManager, CreatePrinterMonitor and
        /// CreateMTConnectAdapterManager.
        /// </summary>
        IWetWasteManager CreateWetWasteManager(IPrinter printer, IParameterManager parameterManager,
           TimeSpan wetWasteInterval, bool isSimulated, IModelFactory modelFactory);
        /// <summary> Monitors the state of the machine </summary>
        IPrinterMonitor CreatePrinterMonitor(IOperationFactory operationFactory, IPrinter printer,
            IParameterManager parameterManager, IMaintenanceDataManager maintenanceDataManager,
            ITimer alertTimer, IErrorHandler errorHandler, IWasteChannelVolumeMonitor wasteChannelVolumeMonitor,
            IMaterialManager materialManager, IWetWasteManager wetWasteManager, IErrorManager errorManager ,IHaspDataStorageHelper haspDataStorageApi,IAlertManager alertManager,
            IStateMachine stateMachine);

        /// <summary> Create maintenance operation data </summary>
        IMaintenanceOperationData CreateMaintenanceOperationData();

        ///<summary> Create cartridges info </summary>
        ICartridgesInfo CreateCartridgesInfo(int wasteTankLevel, ICartridgeInfo[] cartridges);
        ///<summary> Create channels info </summary>
        IChannelsForQt CreateChannelsInfo(IChannelBase[] channels);
        ///<summary> Create wet waste info </summary>
        IWetWasteInfo CreateWetWasteInfo(int wetWasteWeightInPercent, bool wetWasteInPlace, bool wetWasteAlmostFull, bool wetWasteFullint, int loadCellAtoD, int wetWasteWeight , int rollerPumpStatus, int serviceStationPumpStatus, bool wasteLoadCellDisconnected);
        ///<summary> Create Wet Waste pump data </summary>
        IWetWastePumpsData CreateWetWastePumpsData(int rollerPumpInnerStatus, int rollerPumpMiddleStatus, int rollerPumpOuterStatus, int serviceStationPumpStatus);
        ///<summary> Create resume studio job</summary>
        IResumeStudioJob CreateResumeStudioJob(string jobName, uint jobId, int restartAtSlice);
        ///<summary> Create sequence list </summary>
        ISequenceTimingList CreateSequenceTimingList();
        ///<summary> Create sequence </summary>
        ISequenceTiming CreateSequenceTiming();
        ///<summary> Create primitive </summary>
        IPrimitiveTiming CreatePrimitiveTiming(IOperation primitive, TimeSpan duration);
        /// <summary>
        /// Needs the error manager and the maintenance manager, so it is built after both exist.
        /// </summary>
        IMTConnectAdapterManager CreateMTConnectAdapterManager(IOperationFactory operationFactory,
            IPrintManager printManager,
            IFirmwareUpdateManager firmwareUpdateManager,
            IParameterManager parameterManager,
            IMaintenanceDataManager maintenanceDataManager,
            IErrorHandler errorHandler,
            IMaterialManager materialManager,
            IWetWasteManager wetWasteManager,
            IErrorManager errorManager,
            IHaspDataStorageHelper haspDataStorageApi,
            IAlertManager alertManager,
            IStateMachine stateMachine,
            IMaterialsLicenseApiWrapper materialsLicenseApi,
            IMaintenanceManager maintenanceManager,
            ISystemPowerManager systemPowerManager);
        ///<summary> Bomgar service wrapper to Bomgar activations </summary>
        IBomgarApi CreateBomgarApi();
    }
}
