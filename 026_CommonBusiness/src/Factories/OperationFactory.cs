using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Configuration;
using Common.Business.Configuration.Logical;
#if !NETSTANDARD
using Common.Business.Configuration.Operation;
#endif
using Common.Business.Configuration.Primitives;
using Common.Business.Interfaces;
using Common.Business.Interfaces.Configuration;
using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Helpers;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Models;
using Common.Business.Interfaces.Operations;
using Common.Business.Interfaces.Repositories;
using Common.Business.Interfaces.StateMachines;
using Common.Business.Interfaces.Wrappers;
using Common.Business.Operations;
using Common.Business.Operations.Logical;
using Common.Business.Operations.Primitives;
using Common.DataAccess.Interfaces;
using Common.Hardware.Interfaces.Devices;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.Errors;
using Common.Services.Interfaces.Errors;
using Common.Utilities;
using Jaldetia.Common.Utilities.Logging;
using Newtonsoft.Json;

namespace Common.Business.Factories
{
    public class OperationFactory : OperationConfigurationFactory, IOperationFactory, IInJobMaintenanceInfo
    {
        #region Private Fields

        private IMaintenanceSequenceConfiguration _maintenanceSequenceConfiguration;
        private readonly IPrintManager _printManager;
        private readonly IPrinter _printer;
        private readonly IWasteMonitor _wasteMonitor;
        private readonly ICycloneRepository _repository;
        private readonly IErrorHandler _errorHandler;
        private readonly IDataPathWrapper _dataPathWrapper;
        private readonly IParameterManager _parameterManager;
        private readonly IMaterialManager _materialManager;
        private readonly IMaterialPumpManager _materialPumpManager;
        private readonly IMrwManager _mrwManager;
        private readonly IPrimitiveModeManager _primitiveModeManager;
        private readonly ISharedOperationData _sharedOperationData;
        private readonly IMaintenanceDataManager _maintenanceDataManager;
        private readonly IPasswordManager _passwordManager;
        private readonly IMachineConfiguration _machineConfiguration;
        private readonly IMaterialsLicenseApiWrapper _materialsLicenseApi;
        private readonly IHaspDataStorageHelper _haspDataStorageApi;
        private readonly IHaspDonglePackageHelper _haspDonglePackagerHelper;
        private readonly IPeripheralsManager _peripheralsManager;
        private readonly ConcurrentList<Tuple<uint, string>> _errorFilter;
        private readonly string _dataDirectory;
        private readonly ITelnedexSolvatoFsm _systemDirector;
        private int _operationRunnerId;
        private IJobQueueManager _jobQueueManager;

        #endregion
        #region Events
        public event EventHandler<EventArgs> MaintenanceConfigurationUpdated;

        #endregion
        #region Constructor

        public OperationFactory(IPrimitivesConfiguration primitivesConfiguration,
                                IMaintenanceSequenceConfiguration maintenanceSequenceConfiguration,
                                IPrintManager printManager,
                                IWasteMonitor wasteMonitor,
                                ICycloneRepository repository,
                                IErrorHandler errorHandler,
                                IDataPathWrapper dataPathWrapper,
                                IParameterManager parameterManager,
                                IMaterialManager materialManager,
                                IPrimitiveModeManager primitiveModeManager,
                                IMaintenanceDataManager maintenanceDataManager,
                                IMaterialsLicenseApiWrapper materialsLicenseApi,
                                ISharedOperationData sharedOperationData,
                                ConcurrentList<Tuple<uint, string>> errorFilter,
                                string dataDirectory,
                                ITelnedexSolvatoFsm systemDirector,
                                IHaspDataStorageHelper haspDataStorageApi,
                                IHaspDonglePackageHelper haspDonglePackagerHelper,
                                IPeripheralsManager peripheralsManager,
                                IMrwManager mrwManager,
                                IMaterialPumpManager materialPumpManager,
                                IMachineConfiguration machineConfiguration,
                                IPasswordManager passwordManager)
                                : base(primitivesConfiguration)
        {
            if (machineConfiguration == null) throw new ArgumentException("machineConfiguration");
            if (printManager is null) throw new ArgumentNullException(nameof(printManager));
            if (printManager.Printer is null) throw new ArgumentException("printManager.Printer NULL");
            if (wasteMonitor is null) throw new ArgumentNullException(nameof(wasteMonitor));
            if (repository is null) throw new ArgumentNullException(nameof(repository));
            if (errorHandler is null) throw new ArgumentNullException(nameof(errorHandler));
            if (dataPathWrapper is null) throw new ArgumentNullException(nameof(dataPathWrapper));
            if (parameterManager is null) throw new ArgumentNullException(nameof(parameterManager));
            if (materialManager is null) throw new ArgumentNullException(nameof(materialManager));
            if (primitiveModeManager is null) throw new ArgumentNullException(nameof(primitiveModeManager));
            if (maintenanceDataManager is null) throw new ArgumentNullException(nameof(maintenanceDataManager));
            if (materialsLicenseApi is null) throw new ArgumentNullException(nameof(materialsLicenseApi));
            if (sharedOperationData is null) throw new ArgumentNullException(nameof(sharedOperationData));
            if (errorFilter is null) throw new ArgumentNullException(nameof(errorFilter));
            if (systemDirector is null) throw new ArgumentNullException(nameof(systemDirector));
            if (mrwManager is null) throw new ArgumentNullException(nameof(mrwManager));
            if (materialPumpManager is null) throw new ArgumentNullException(nameof(materialPumpManager));
            if (passwordManager is null) throw new ArgumentNullException(nameof(passwordManager));

            _machineConfiguration = machineConfiguration;
            _maintenanceSequenceConfiguration = maintenanceSequenceConfiguration;
            _printManager = printManager;
            _printer = _printManager.Printer;
            _wasteMonitor = wasteMonitor;
            _repository = repository;
            _errorHandler = errorHandler;
            _dataPathWrapper = dataPathWrapper;
            _parameterManager = parameterManager;
            _materialManager = materialManager;
            _primitiveModeManager = primitiveModeManager;
            _sharedOperationData = sharedOperationData;
            _maintenanceDataManager = maintenanceDataManager;
            _materialsLicenseApi = materialsLicenseApi;
            _errorFilter = errorFilter;

            _systemDirector = systemDirector;
            _haspDataStorageApi = haspDataStorageApi;
            _dataDirectory = dataDirectory;
            _haspDonglePackagerHelper = haspDonglePackagerHelper;
            _peripheralsManager = peripheralsManager;
            _mrwManager = mrwManager;
            _materialPumpManager = materialPumpManager;
            _passwordManager = passwordManager;

            InterfaceRepository.Add(typeof(IOperationFactory), this);
        }
        #endregion
        #region Functions

        private int GenerateOperationRunnerId()
        {
            return Interlocked.Increment(ref _operationRunnerId);
        }
        public void CheckErrorRecoveryTableValidity(bool outputToLog)
        {
            var errorTable = new Dictionary<uint, Error>();
            foreach (var entry in _printer.ErrorTable)
            {
                if (ErrorEvaluator.IsFatal(entry.Key))
                    Logger.Log(LogLevel.Trace, $"ErrorInStateRecoveries: Error priority Fatal {entry.Key} not added to errors table");

                if (ErrorEvaluator.IsWarning(entry.Key)
                    || ErrorEvaluator.IsAction(entry.Key)
                    || ErrorEvaluator.IsNote(entry.Key)
                    || ErrorEvaluator.IsInstallation(entry.Key)
                    || ErrorEvaluator.IsFatal(entry.Key))
                {
                }
                else
                    errorTable.Add(entry.Key, entry.Value);
            }

            var recoveryNames = new List<string>();
            foreach (var e in ErrorRecoveryList)
            {
                if (!(e.Item2?.UniqueName is null))
                    recoveryNames.Add(e.Item2.UniqueName);
                else
                {
                    Logger.Log(LogLevel.Warn, "Recovery sequence with no name");
                }
            }

            recoveryNames.Add("Not Relevant");
            var isResult = _parameterManager.IsErrorRecoveryTableValid(errorTable, recoveryNames, outputToLog);
            Logger.Log(LogLevel.Debug, isResult ? "ErrorRecoveries table is valid" : "ErrorRecoveries table is not valid");
        }

        public IWasteCuringManager WasteCuringManager { get; set; }
        public IWetWasteManager WetWasteManager { get; set; }
        public IAlertManager AlertManager { get; set; }
        public IMaintenanceManager MaintenanceManager { get; set; }
        public IDiagnosticReport DiagnosticReportManager { get; set; }
        public ISystemPowerManager SystemPowerManager { get; set; }

        public IJobQueueManager JobQueueManager
        {
            get
            {
                return _jobQueueManager;
            }

            set
            {
                if (ReferenceEquals(value, _jobQueueManager)) return;
                _jobQueueManager = value;
            }
        }

        public bool UpdateMaintenanceSequenceConfiguration(MaintenanceSequenceConfiguration configuration)
        {
            if (configuration?.OperationSequenceConfigurations == null || !configuration.OperationSequenceConfigurations.Any())
            {
                Logger.Log(LogLevel.Warn, "Attempt to update to invalid Maintenance sequence");
                return false;
            }
            _maintenanceSequenceConfiguration = configuration;

            var success = NotifyMaintenanceConfigurationChanged();
            
            return success;
        }

        public IMaintenanceSequenceConfiguration MaintenanceSequenceConfiguration => _maintenanceSequenceConfiguration;

        public IList<IOperationSequence> AllOperationsList
        {
            get
            {
                if (MaintenanceSequenceConfiguration == null) return null;

                var sequenceConfigs = MaintenanceSequenceConfiguration.OperationSequenceConfigurations;

                var operationSequenceList = new List<IOperationSequence>();

                foreach (var sequenceConfig in sequenceConfigs)
                {
                    operationSequenceList.Add(CreateSequence(sequenceConfig));
                }

                return operationSequenceList;
            }
        }

        public IList<IInJobMaintenanceSequence> InJobMaintenanceList
        {
            get
            {
                
                // NOTE: I have to explicitly say ToList here because otherwise R# interprits Enumerable.Where<...> as
                //       IEnumerable<IInJobMaintenanceSequence> instead of IEnumerable<IOperationSequenceConfiguration> (type of the list).
                var sequenceConfigs = MaintenanceSequenceConfiguration?.OperationSequenceConfigurations.Where(i => i is IInJobMaintenanceSequenceConfiguration).ToList();
                var operationSequenceList = new List<IInJobMaintenanceSequence>();

                if (sequenceConfigs != null)
                {
                    foreach (var sequenceConfig in sequenceConfigs)
                    {
                        if (sequenceConfig.InUse) 
                            operationSequenceList.Add((IInJobMaintenanceSequence)CreateSequence(sequenceConfig));
                    }
                }

                return operationSequenceList;
            }
        }

        /// <summary>
        /// This gets the in-job maintenance with the smallest execution interval.
        /// i.e. most frequent to run
        /// </summary>
        public IInJobMaintenanceSequence DefaultInJobMaintenanceSequence => InJobMaintenanceList.OrderBy(o => o.Interval).FirstOrDefault();

        /// <summary>
        /// Use this to set an in-job maintenance sequence as <b>Active</b><br />
        /// <b>Active</b> and <b>InUse</b> are basically redundant
        /// </summary>
        public void SetActiveInJobMaintenanceSequence(string name, TimeSpan interval)
        {
            var sequenceConfigs = MaintenanceSequenceConfiguration?.OperationSequenceConfigurations.Where(i => i is IInJobMaintenanceSequenceConfiguration).ToList();

            if (sequenceConfigs != null)
            {
                // clear the active flag of all configs
                foreach (var sequenceConfig in sequenceConfigs)
                {
                    ((IInJobMaintenanceSequenceConfiguration)sequenceConfig).Active = false;
                }

                // find the requested sequence and activate it
                if (sequenceConfigs.FirstOrDefault(i => i.Name == name) is IInJobMaintenanceSequenceConfiguration activeConfig)
                {
                    if (activeConfig.InUse)
                    {
                        activeConfig.Active = true;
                        activeConfig.Interval = interval;
                    }
                    else
                    {
                        Logger.Log(LogLevel.Warn, $"In job maintenance sequence {name} found but wasn't enabled, not configuring");
                    }
                }
                else
                {
                    Logger.Log(LogLevel.Warn, $"In job maintenance sequence {name} was not found");
                }
            }
        }

        public IOperationSequence PrePrintSequence =>
            MaintenanceSequenceConfiguration
                ?.OperationSequenceConfigurations
                .Where(i => i.SequenceType == OperationSequenceType.PrePrint && i.InUse)
                .ToList()
                .FirstOrDefault() is IOperationSequenceConfiguration config
                ? CreateSequence(config)
                : null;

        public IOperationSequence PostPrintSequence =>
            MaintenanceSequenceConfiguration?.OperationSequenceConfigurations
                .Where(i => i.SequenceType == OperationSequenceType.PostPrint && i.InUse)
                .ToList()
                .FirstOrDefault() is IOperationSequenceConfiguration config
                ? CreateSequence(config)
                : null;

        public IOperationSequence ShutdownSequence =>
            MaintenanceSequenceConfiguration?.OperationSequenceConfigurations
                .Where(i => i.SequenceType == OperationSequenceType.Shutdown && i.InUse)
                .ToList()
                .FirstOrDefault() is IOperationSequenceConfiguration config
                ? CreateSequence(config)
                : null;

        public IOperationSequence RestartSequence =>
            MaintenanceSequenceConfiguration?.OperationSequenceConfigurations
                .Where(i => i.InUse && i.Name == "TELNEDEX Restart sequence")
                .ToList()
                .FirstOrDefault() is IOperationSequenceConfiguration config
                ? CreateSequence(config)
                : null;

        public IOperationSequence RestartAfterInstallationSequence =>
            MaintenanceSequenceConfiguration?.OperationSequenceConfigurations
                .Where(i => i.InUse && i.Name == "TELNEDEX Restart After Installation")
                .ToList()
                .FirstOrDefault() is IOperationSequenceConfiguration config
                ? CreateSequence(config)
                : null;

        public IOperationSequence StartupSequence =>
            MaintenanceSequenceConfiguration?.OperationSequenceConfigurations
                .Where(i => i.SequenceType == OperationSequenceType.Startup && i.InUse)
                .ToList()
                .FirstOrDefault() is IOperationSequenceConfiguration config
                ? CreateSequence(config)
                : null;

        public IOperationSequence ReadyToPrintSequence =>
            MaintenanceSequenceConfiguration?.OperationSequenceConfigurations
                .Where(i => i.SequenceType == OperationSequenceType.ReadyToPrint && i.InUse)
                .ToList()
                .FirstOrDefault() is IOperationSequenceConfiguration config
                ? CreateSequence(config)
                : null;

        public IOperationSequence ServiceSequence =>
            MaintenanceSequenceConfiguration?.OperationSequenceConfigurations
                .Where(i => i.SequenceType == OperationSequenceType.Service && i.InUse)
                .ToList()
                .FirstOrDefault() is IOperationSequenceConfiguration config
                ? CreateSequence(config)
                : null;

        public IOperationSequence BitSequence =>
            MaintenanceSequenceConfiguration?.OperationSequenceConfigurations
                .Where(i => i.SequenceType == OperationSequenceType.Bit && i.InUse)
                .ToList()
                .FirstOrDefault() is IOperationSequenceConfiguration config
                ? CreateSequence(config)
                : null;

        public IList<Tuple<IErrorRecoverySequenceConfiguration, IErrorRecoverySequence>> ErrorRecoveryList
        {
            get
            {
                var sequenceConfigs = MaintenanceSequenceConfiguration?.OperationSequenceConfigurations
                                            .Where(i => i is IErrorRecoverySequenceConfiguration)
                                            .ToList();

                var tuples = new List<Tuple<IErrorRecoverySequenceConfiguration, IErrorRecoverySequence>>();
                if (sequenceConfigs != null)
                {
                    foreach (var sequenceConfig in sequenceConfigs)
                    {
                        tuples.Add(new Tuple<IErrorRecoverySequenceConfiguration, IErrorRecoverySequence>((IErrorRecoverySequenceConfiguration)sequenceConfig, (IErrorRecoverySequence)CreateSequence(sequenceConfig)));
                    }
                }
                return tuples;
            }
        }

        public IList<IWizardSequence> WizardSequenceList
        {
            get
            {
                var sequenceConfigs = MaintenanceSequenceConfiguration?.OperationSequenceConfigurations
                                            .Where(i => i is IWizardSequenceConfiguration)
                                            .ToList();

                var operationSequenceList = new List<IWizardSequence>();

                if (sequenceConfigs != null)
                {
                    foreach (var sequenceConfig in sequenceConfigs)
                    {
                        operationSequenceList.Add((IWizardSequence)CreateSequence(sequenceConfig));
                    }
                }

                return operationSequenceList;
            }
        }
        public IOperationSequence CreateSequence(IOperationSequenceConfiguration configuration)
        {
            if (configuration is null) throw new ArgumentNullException(nameof(configuration));
            if (!(SequenceNames.Contains(configuration.Name)))
                return null;

            if (configuration.OperationConfigurations == null) return null; // likely blank xml

            var operationConfigurations = configuration.OperationConfigurations
                                                        .Select(ConfigurationToOperation).ToList();


            switch (configuration.SequenceType)
            {
                case OperationSequenceType.InJobMaintenance:
                    return new InJobMaintenanceSequence(configuration.Name, operationConfigurations)
                    {
                        Guid = configuration.Guid,
                        InUse = configuration.InUse,
                        Alert = configuration.ScheduledAlert,
                        Active = ((IInJobMaintenanceSequenceConfiguration)configuration).Active,
                        Interval = ((IInJobMaintenanceSequenceConfiguration)configuration).Interval,
                        Retries = configuration.Retries
                    };
                case OperationSequenceType.ErrorRecovery:
                    return new ErrorRecoverySequence(configuration.Name, operationConfigurations)
                    {
                        Guid = configuration.Guid,
                        InUse = configuration.InUse,
                        Alert = configuration.ScheduledAlert,
                        Retries = configuration.Retries,
                        ErrorCodes = ((IErrorRecoverySequenceConfiguration)configuration).ErrorCodes,
                        States = ((IErrorRecoverySequenceConfiguration)configuration).States
                    };
                case OperationSequenceType.PrePrint:
                    return new PrePrintSequence(configuration.Name, operationConfigurations)
                    {
                        Guid = configuration.Guid,
                        InUse = configuration.InUse,
                        Alert = configuration.ScheduledAlert,
                        Retries = configuration.Retries
                    };
                case OperationSequenceType.PostPrint:
                    return new PostPrintSequence(configuration.Name, operationConfigurations)
                    {
                        Guid = configuration.Guid,
                        InUse = configuration.InUse,
                        Alert = configuration.ScheduledAlert,
                        Retries = configuration.Retries
                    };
                case OperationSequenceType.Maintenance:
                    return new MaintenanceSequence(configuration.Name, operationConfigurations)
                    {
                        Guid = configuration.Guid,
                        InUse = configuration.InUse,
                        Alert = configuration.ScheduledAlert,
                        Retries = configuration.Retries
                    };
                case OperationSequenceType.Shutdown:
                    return new ShutdownSequence(configuration.Name, operationConfigurations)
                    {
                        Guid = configuration.Guid,
                        InUse = configuration.InUse,
                        Alert = configuration.ScheduledAlert,
                        Retries = configuration.Retries
                    };
                case OperationSequenceType.Startup:
                    return new StartupSequence(configuration.Name, operationConfigurations)
                    {
                        Guid = configuration.Guid,
                        InUse = configuration.InUse,
                        Alert = configuration.ScheduledAlert,
                        Retries = configuration.Retries
                    };
                case OperationSequenceType.ReadyToPrint:
                    return new ReadyToPrintSequence(configuration.Name, operationConfigurations)
                    {
                        Guid = configuration.Guid,
                        InUse = configuration.InUse,
                        Alert = configuration.ScheduledAlert,
                        Retries = configuration.Retries
                    };
                case OperationSequenceType.Wizard:
                    return new WizardSequence(configuration.Name, operationConfigurations)
                    {
                        Guid = configuration.Guid,
                        InUse = configuration.InUse,
                        Alert = configuration.ScheduledAlert,
                        Retries = configuration.Retries
                    };
                case OperationSequenceType.Service:
                    return new ServiceSequence(configuration.Name, operationConfigurations)
                    {
                        Guid = configuration.Guid,
                        InUse = configuration.InUse,
                        Alert = configuration.ScheduledAlert,
                        Retries = configuration.Retries
                    };
                case OperationSequenceType.Bit:
                    return new BitSequence(configuration.Name, operationConfigurations)
                    {
                        Guid = configuration.Guid,
                        InUse = configuration.InUse,
                        Alert = configuration.ScheduledAlert,
                        Retries = configuration.Retries
                    };
                default:
                    throw new InvalidOperationException($"Unrecognized SequenceType: {configuration.SequenceType}");
            }
        }

        public IList<string> SequenceNames
        {
            get
            {
                if ((_maintenanceSequenceConfiguration?.OperationSequenceConfigurations != null) && (_maintenanceSequenceConfiguration.OperationSequenceConfigurations.Any()))
                {
                    return _maintenanceSequenceConfiguration.OperationSequenceConfigurations.Where(i => i.InUse).Select(i => i.Name).OrderBy(i => i.ToString()).ToList();
                }
                return new List<string>();
            }
        }

        public IList<IOperationSequenceConfiguration> ActiveSequences
        {
            get
            {
                if ((_maintenanceSequenceConfiguration?.OperationSequenceConfigurations != null) && (_maintenanceSequenceConfiguration.OperationSequenceConfigurations.Any()))
                {
                    return _maintenanceSequenceConfiguration.OperationSequenceConfigurations.Where(i => i.InUse).ToList();
                }
                return new List<IOperationSequenceConfiguration>();
            }
        }
        #endregion
        #region Operations
        public IOperation ConfigurationToOperation(IOperationConfiguration configuration)
        {
            if (configuration.Primitive == OperationPrimitive.InitPlatterAxis)
            {
                if (configuration is IInitPlatterAxisConfiguration castConfiguration)
                    return CreateInitAxisPrimitive(OperationPrimitive.InitPlatterAxis, castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.InitPrintheadAxis)
            {
                if (configuration is IInitPrintheadAxisConfiguration castConfiguration)
                    return CreateInitAxisPrimitive(OperationPrimitive.InitPrintheadAxis, castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.InitUvAxis)
            {
                if (configuration is IInitUvAxisConfiguration castConfiguration)
                    return CreateInitAxisPrimitive(OperationPrimitive.InitUvAxis, castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.InitServiceStationAxis)
            {
                if (configuration is IInitServiceStationAxisConfiguration castConfiguration)
                    return CreateInitAxisPrimitive(OperationPrimitive.InitServiceStationAxis, castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.MoveUvAxis)
            {
                if (configuration is IMoveUvAxisConfiguration castConfiguration)
                    return CreateMoveAxisPrimitive(OperationPrimitive.MoveUvAxis, castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.MovePlatterAxis)
            {
                if (configuration is IMovePlatterAxisConfiguration castConfiguration)
                    return CreateMoveAxisPrimitive(OperationPrimitive.MovePlatterAxis, castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.MovePrintheadAxis)
            {
                if (configuration is IMovePrintheadAxisConfiguration castConfiguration)
                    return CreateMoveAxisPrimitive(OperationPrimitive.MovePrintheadAxis, castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.MoveServiceStationAxis)
            {
                if (configuration is IMoveServiceStationAxisConfiguration castConfiguration)
                    return CreateMoveAxisPrimitive(OperationPrimitive.MoveServiceStationAxis, castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.InitMaint)
            {
                if (configuration is IInitMaintConfiguration castConfiguration)
                    return CreateInitMaintPrimitive(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.MaintMoveToSs)
            {
                if (configuration is IMaintMoveToSsConfiguration castConfiguration)
                    return CreateMaintMoveToSsPrimitive(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.MaintMoveToWipeIn)
            {
                if (configuration is IMaintMoveToWipeInConfiguration castConfiguration)
                    return CreateMaintMoveToWipeInPrimitive(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.MaintWipe)
            {
                if (configuration is IMaintWipeConfiguration castConfiguration)
                    return CreateMaintWipePrimitive(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.MaintWipeIn)
            {
                if (configuration is IMaintWipeInConfiguration castConfiguration)
                    return CreateMaintWipeInPrimitive(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.Purge)
            {
                if (configuration is IPurgeConfiguration castConfiguration)
                    return CreatePurge(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.FireAll)
            {
                if (configuration is IFireAllConfiguration castConfiguration)
                    return CreateFireAll(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.SetBlockAutofill)
            {
                if (configuration is ISetBlockAutofillConfiguration castConfiguration)
                    return CreateSetBlockAutofill(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.PressVac)
            {
                return CreatePressVac(configuration);
            }
            else if (configuration.Primitive == OperationPrimitive.RunRoller)
            {
                if (configuration is IRollerConfiguration castConfiguration)
                    return CreateRunRoller(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.AlongWasteCure)
            {
                if (configuration is ILedConfiguration castConfiguration)
                    return CreateAlongWasteCure(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.FreezeWaste)
            {
                if (configuration is ILedConfiguration castConfiguration)
                    return CreateFreezeWaste(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.RetractMaterial)
            {
                if (configuration is IRetractMaterialConfiguration castConfiguration)
                    return CreateRetractMaterial(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.PromptYesNo)
            {
                if (configuration is IPromptYesNoConfiguration castConfiguration)
                    return CreatePromptYesNo(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.PromptToContinue)
            {
                if (configuration is IPromptToContinueConfiguration castConfiguration)
                    return CreatePromptToContinue(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.RecoverWizard)
            {
                if (configuration is IRecoverWizardConfiguration castConfiguration)
                    return CreateRecoverWizard(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.Repeat)
            {
                if (configuration is IRepeatConfiguration castConfiguration)
                    return CreateRepeat(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.Wait)
            {
                if (configuration is IParameterWaitConfiguration castConfiguration)
                    return CreateWait(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.SelectFromList)
            {
                if (configuration is ISelectionConfiguration castConfiguration)
                    return CreateSelection(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.EnterValue)
            {
                if (configuration is IEnterValueConfiguration castConfiguration)
                    return CreateEnterValue(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.ErrorSimulator)
            {
                if (configuration is IErrorSimulatorConfiguration castConfiguration)
                    return CreateErrorSimulator(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.AirBlast)
            {
                if (configuration is IAirBlastConfiguration castConfiguration)
                    return CreateAirBlast(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.WriteHeadboardReg)
            {
                if (configuration is IWriteHeadboardRegConfiguration castConfiguration)
                    return CreateWriteHeadboardReg(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.WriteHeadboardDriverReg)
            {
                if (configuration is IWriteHeadboardDriverRegConfiguration castConfiguration)
                    return CreateWriteHeadboardDriverReg(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.PowerDown)
            {
                if (configuration is IPowerDownConfiguration castConfiguration)
                    return CreatePowerDown(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.ReadHeadboardReg)
            {
                if (configuration is IReadHeadboardRegConfiguration castConfiguration)
                    return CreateReadHeadboardReg(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.SetHeadboardVpp)
            {
                if (configuration is ISetHeadboardVppConfiguration castConfiguration)
                    return CreateSetHeadboardVpp(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.SetHeadboardWaveform)
            {
                if (configuration is ISetHeadboardWaveformConfiguration castConfiguration)
                    return CreateSetHeadboardWaveform(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.LockUnlockDoor)
            {
                if (configuration is ILockUnlockDoorConfiguration castConfiguration)
                    return CreateLockUnlockDoor(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.SetMainUvIntensity)
            {
                if (configuration is ISetMainUvIntensityConfiguration castConfiguration)
                    return CreateSetMainUvIntensity(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.SetLevelSenseState)
            {
                if (configuration is ISetLevelSenseStateConfiguration castConfiguration)
                    return CreateSetLevelSenseState(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.DisablePlatterAxis)
            {
                if (configuration is IDisablePlatterAxisConfiguration castConfiguration) 
                    return CreateDisableAxisPrimitive(configuration.Primitive, castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.DisablePrintheadAxis)
            {
                if (configuration is IDisablePrintheadAxisConfiguration castConfiguration)
                    return CreateDisableAxisPrimitive(configuration.Primitive, castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.DisableServiceStationAxis)
            {
                if (configuration is IDisableServiceStationAxisConfiguration castConfiguration)
                    return CreateDisableAxisPrimitive(configuration.Primitive, castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.DisableUvAxis)
            {
                if (configuration is IDisableUvAxisConfiguration castConfiguration)
                    return CreateDisableAxisPrimitive(configuration.Primitive, castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.EmbeddedSequence)
            {
                if (configuration is IEmbeddedSequenceConfiguration castConfiguration)
                    return CreateEmbeddedSequence(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.InJobBranch)
            {
                if (configuration is IEmbeddedSequenceBranchConfiguration castConfiguration)
                    return CreateEmbeddedSequenceBranch(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.RaiseErrorOperation)
            {
                if (configuration is IRaiseErrorOperationConfiguration castConfiguration)
                    return CreateRaiseErrorOperation(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.HeatersOnOff)
            {
                return CreateHeatersOnOff(configuration);
            }
            else if (configuration.Primitive == OperationPrimitive.StatusAction)
            {
                if (configuration is IStatusActionConfiguration castConfiguration)
                    return CreateStatusAction(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.ParameterAction)
            {
                if (configuration is IParameterActionConfiguration castConfiguration)
                    return CreateParameterAction(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.ClearErrorState)
            {
                if (configuration is IClearErrorStateConfiguration castConfiguration)
                    return CreateClearErrorState(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.SetParameter)
            {
                if (configuration is ISetParameterConfiguration castConfiguration)
                    return CreateSetParameter(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.UpdateFromParameter)
            {
                if (configuration is IUpdateFromParameterConfiguration castConfiguration)
                    return CreateUpdateFromParameter(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.SaveStatusToParameter)
            {
                if (configuration is ISaveStatusToParameterConfiguration castConfiguration)
                    return CreateSaveStatusToParameter(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.VacuumCalibration)
            {
                if (configuration is IVacuumCalibrationConfiguration castConfiguration)
                    return CreateVacuumCalibration(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.PressureCalibration)
            {
                if (configuration is IPressureCalibrationConfiguration castConfiguration)
                    return CreatePressureCalibration(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.SelectChannels)
            {
                if (configuration is ISelectChannelsConfiguration castConfiguration)
                    return CreateSelectChannels(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.SelectPrintheads)
            {
                if (configuration is ISelectPrintheadsConfiguration castConfiguration)
                    return CreateSelectPrintheads(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.SetFirmwareState)
            {
                if (configuration is ISetFirmwareStateConfiguration castConfiguration)
                    return CreateSetFirmwareState(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.ReadWritePrintheadData)
            {
                if (configuration is IReadWritePrintheadDataConfiguration castConfiguration)
                    return CreateReadWritePrintheadData(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.RunPrintJob)
            {
                if (configuration is IRunPrintJobConfiguration castConfiguration)
                    return CreateRunPrintJob(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.ExitLoop)
            {
                if (configuration is IExitLoopConfiguration castConfiguration)
                    return CreateExitLoop(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.MaskAlert)
            {
                if (configuration is IMaskAlertConfiguration castConfiguration)
                    return CreateMaskAlert(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.EmptyHead)
            {
                if (configuration is IEmptyHeadConfiguration castConfiguration)
                    return CreateEmptyHead(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.PumpMove)
            {
                if (configuration is IPumpMoveConfiguration castConfiguration)
                    return CreatePumpMovePrimitive(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.RecoverPrintJob)
            {
                if (configuration is IRecoverPrintJobConfiguration castConfiguration)
                    return CreateRecoverPrintJob(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.CancelOnTravelIdMismatch)
            {
                if (configuration is ICancelOnTravelIdMismatchConfiguration castConfiguration)
                    return CreateCancelOnTravelIdMismatch(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.ParameterDominationOperation)
            {
                if (configuration is IParameterDominationOperationConfiguration castConfiguration)
                    return CreateParameterDominationOperation(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.CancelOnRollerKnock)
            {
                if (configuration is ICancelOnRollerKnockConfiguration castConfiguration)
                    return CreateCancelOnRollerKnock(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.CalibrateCartridge)
            {
                if (configuration is ICalibrateCartridgeConfiguration castConfiguration)
                    return CreateCalibrateCartridge(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.ClearActiveErrors)
            {
                if (configuration is IClearActiveErrorsConfiguration castConfiguration)
                    return CreateClearActiveErrors(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.PrimitiveDuration)
            {
                if (configuration is IPrimitiveDurationConfiguration castConfiguration)
                    return CreatePrimitiveDuration(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.EnvironmentFansOnOff)
            {
                if (configuration is IEnvironmentFansOnOffConfiguration castConfiguration)
                    return CreateEnvironmentFansOnOffPrimitive(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.ReadWritePositionCompensation)
            {
                if (configuration is IReadWritePositionCompensationConfiguration castConfiguration)
                    return CreateReadWritePositionCompensation(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.AirBlastFinalize)
            {
                if (configuration is IAirBlastFinalizeConfiguration castConfiguration)
                    return CreateAirBlastFinalize(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.HRWMain)
            {
                if (configuration is IHRWMainConfiguration castConfiguration)
                    return CreateHRWMain(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.EnableStop)
            {
                if (configuration is IEnableStopConfiguration castConfiguration)
                    return CreateEnableStop(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.CheckMissingNozzles)
            {
                if (configuration is ICheckMissingNozzlesConfiguration castConfiguration)
                    return CreateCheckMissingNozzles(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.HOWMain)
            {
                if (configuration is IHowMainConfiguration castConfiguration)
                    return CreateHowMain(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.GenericTrueFalse)
            {
                if (configuration is IGenericTrueFalseConfiguration castConfiguration)
                    return CreateGenericTrueFalse(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.CancelOnFillingTimeout)
            {
                if (configuration is ICancelOnFillingTimeoutConfiguration castConfiguration)
                    return CreateCancelOnFillingTimeout(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.CancelOnThetaStall)
            {
                if (configuration is ICancelOnThetaStallConfiguration castConfiguration)
                    return CreateCancelOnThetaStall(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.GeoCalibration)
            {
                if (configuration is IGeoCalibrationConfiguration castConfiguration)
                    return CreateGeoCalibration(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.IsWetWasteEnabled)
            {
                if (configuration is IIsWetWasteEnabledConfiguration castConfiguration)
                    return CreateIsWetWasteEnabled(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.WetWastePump)
            {
                if (configuration is IWetWastePumpConfiguration castConfiguration)
                    return CreateWetWastePump(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.IgnoreError)
            {
                if (configuration is IIgnoreErrorConfiguration castConfiguration)
                    return CreateIgnoreError(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.SaveExpectedMaterial)
            {
                if (configuration is ISaveExpectedMaterialConfiguration castConfiguration)
                    return CreateSaveExpectedMaterial(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.DatabaseMigration)
            {
                if (configuration is IDatabaseMigrationConfiguration castConfiguration)
                    return CreateDatabaseMigration(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.SetErrorPopupable)
            {
                if (configuration is ISetErrorPopupableConfiguration castConfiguration)
                    return CreateSetErrorPopupable(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.MoveThetaAbs)
            {
                if (configuration is IMoveThetaAbsConfiguration castConfiguration)
                    return CreateMoveThetaAbs(configuration.Primitive, castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.BlockStatus)
            {
                if (configuration is IBlockStatusConfiguration castConfiguration)
                    return CreateBlockStatus(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.SetIsLastOperation)
            {
                if (configuration is ISetIsLastOperationConfiguration castConfiguration)
                    return CreateSetIsLastOperation(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.CancelAllJobs)
            {
                if (configuration is ICancelAllJobsConfiguration castConfiguration)
                    return CreateCancelAllJobs(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.CancelOnThetaEncoderError)
            {
                if (configuration is ICancelOnThetaEncoderErrorConfiguration castConfiguration)
                    return CreateCancelOnThetaEncoderError(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.ResetCounters)
            {
                if (configuration is IResetCountersConfiguration castConfiguration)
                    return CreateResetCounters(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.CacheTableOperation)
            {
                if (configuration is ICacheTableOperationConfiguration castConfiguration)
                    return CreateCacheTableOperation(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.WiperCalibration)
            {
                if (configuration is IWiperCalibrationConfiguration castConfiguration)
                    return CreateWiperCalibration(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.ServiceStationLed)
            {
                if (configuration is IServiceStationLedConfiguration castConfiguration)
                    return CreateServiceStationLed(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.ResetMainboard)
            {
                if (configuration is IResetMainboardConfiguration castConfiguration)
                    return CreateResetMainboard(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.SelectCartridgesAndWasteContainer)
            {
                if (configuration is ISelectCartridgesAndWasteContainerConfiguration castConfiguration)
                    return CreateSelectCartridgesAndWasteContainer(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.LoadCellCalibration)
            {
                if (configuration is ILoadCellCalibrationConfiguration castConfiguration)
                    return CreateLoadCellCalibration(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.IsLoadCellCalibrationEnabledToContinue)
            {
                if (configuration is IIsLoadCellCalibrationEnabledToContinueConfiguration castConfiguration)
                    return CreateIsLoadCellCalibrationEnabledToContinue(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.EnvironmentSettings)
            {
                if (configuration is IEnvironmentSettingsConfiguration castConfiguration)
                    return CreateEnvironmentSettings(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.MoveMaterialPump)
            {
                if (configuration is IMoveMaterialPumpConfiguration castConfiguration)
                    return CreateMoveMaterialPump(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.HaspFile)
            {
                if (configuration is IHaspFileConfiguration castConfiguration)
                    return CreateHaspFile(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.MaterialManagerHowSuccess)
            {
                if (configuration is IMaterialManagerHowSuccessConfiguration castConfiguration)
                    return CreateMaterialManagerHowSuccess(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.StartMrwPrint)
            {
                if (configuration is IStartMrwPrintConfiguration castConfiguration)
                    return CreateStartMrwPrint(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.MrwSelectMaterials)
            {
                if (configuration is IMrwSelectMaterialsConfiguration castConfiguration)
                    return CreateMrwSelectMaterials(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.SaveMrwStatusSnapShot)
            {
                if (configuration is ISaveMrwStatusSnapShotConfiguration castConfiguration)
                    return CreateSaveMrwStatusSnapShot(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.IsGeoCalibFileExist)
            {
                if (configuration is IIsGeoCalibFileExistConfiguration castConfiguration)
                    return CreateIsGeoCalibFileExist(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.IsParameterValid)
            {
                if (configuration is IIsParameterValidConfiguration castConfiguration)
                    return CreateIsParameterValid(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.InitialPrinterSetup)
            {
                if (configuration is IInitialPrinterSetupConfiguration castConfiguration)
                    return CreateInitialPrinterSetup(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.PostPrintUvScanning)
            {
                if (configuration is IPostPrintUvScanningConfiguration castConfiguration)
                    return CreatePostPrintUvScanning(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.WetHOWMain)
            {
                if (configuration is IWetHOWMainConfiguration castConfiguration)
                    return CreateWetHOWMain(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.TimerOperation)
            {
                if (configuration is ITimerOperationConfiguration castConfiguration)
                    return CreateTimerOperation(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.WetHOWSetHeadboardVpp)
            {
                if (configuration is IWetHOWSetHeadboardVppConfiguration castConfiguration)
                    return CreateWetHOWSetHeadboardVpp(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.WetHOWFireAll)
            {
                if (configuration is IWetHOWFireAllConfiguration castConfiguration)
                    return CreateWetHOWFireAll(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.MoveThetaAxis)
            {
                if (configuration is IMoveThetaAxisConfiguration castConfiguration)
                    return CreateMoveAxisPrimitive(OperationPrimitive.MoveThetaAxis, castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.ExportC2VFile)
            {
                if (configuration is IExportC2VFileConfiguration castConfiguration)
                    return CreateExportC2VFile(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.LoadV2CFile)
            {
                if (configuration is ILoadV2CFileConfiguration castConfiguration)
                    return CreateLoadV2CFile(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.UsbDriveAvailable)
            {
                if (configuration is IUsbDriveAvailableConfiguration castConfiguration)
                    return CreateUsbDriveAvailable(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.FileExists)
            {
                if (configuration is IFileExistsConfiguration castConfiguration)
                    return CreateFileExists(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.CleanGCJobQueue)
            {
                if (configuration is ICleanGCJobQueueConfiguration castConfiguration)
                    return CreateCleanGCJobQueue(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.LaunchInstallerCommand)
            {
                if (configuration is ILaunchInstallerCommandConfiguration castConfiguration)
                    return CreateLaunchInstallerCommand(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.CheckMachineRestrictions)
            {
                if (configuration is ICheckMachineRestrictionsConfiguration castConfiguration) 
                    return CreateCheckMachineRestrictions(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.DisableActiveBay)
            {
                if (configuration is IDisableActiveBayConfiguration castConfiguration)
                    return CreateDisableActiveBay(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.CleansersMrwSuccessful)
            {
                if (configuration is ICleansersMrwSuccessfulConfiguration castConfiguration)
                    return CreateCleansersMrwSuccessful(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.SendMrwMessage)
            {
                if (configuration is ISendMrwMessageConfiguration castConfiguration)
                    return CreateSendMrwMessage(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.BofaEnable)
            {
                if (configuration is IBofaEnableConfiguration castConfiguration)
                    return CreateBofaEnable(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.BlockFloodSensorCalibration)
            {
                if (configuration is IBlockFloodSensorCalibrationConfiguration castConfiguration)
                    return CreateBlockFloodSensorCalibration(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.SelectiveSetHeadboardVpp)
            {
                if (configuration is ISelectiveSetHeadboardVppConfiguration castConfiguration)
                    return CreateSelectiveSetHeadboardVpp(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.SetActiveCartridge)
            {
                if (configuration is ISetActiveCartridgeConfiguration castConfiguration)
                    return CreateSetActiveCartridge(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.TrayHeightAdjustment)
            {
                if (configuration is ITrayHeightAdjustmentConfiguration castConfiguration)
                    return CreateTrayHeightAdjustment(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.DisableRoller)
            {
                if (configuration is IDisableRollerConfiguration castConfiguration)
                    return CreateDisableAxisPrimitive(configuration.Primitive, castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.DisablePlatterTheta)
            {
                if (configuration is IDisablePlatterThetaConfiguration castConfiguration)
                    return CreateDisableAxisPrimitive(configuration.Primitive, castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.MovePlatterAxisInTrayHeightAdjustment)
            {
                if (configuration is IMovePlatterAxisInTrayHeightAdjustmentConfiguration castConfiguration)
                    return CreateMovePlatterAxisInTrayHeightAdjustment(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.UpdateFwParametersFromDb)
            {
                if (configuration is IUpdateFwParametersFromDbConfiguration castConfiguration)
                    return CreateUpdateFwParametersFromDb(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.Bit)
            {
                if (configuration is IBitConfiguration castConfiguration)
                    return CreateBit(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.SetBitId)
            {
                if (configuration is ISetBitIdConfiguration castConfiguration)
                    return CreateSetBitId(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.CaptureCurrentHeaterTemperature)
            {
                if (configuration is ICaptureCurrentHeaterTemperatureConfiguration castConfiguration)
                    return CreateCaptureCurrentHeaterTemperature(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.EnableHeater)
            {
                if (configuration is IEnableHeaterConfiguration castConfiguration)
                    return CreateEnableHeater(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.SetHeaterState)
            {
                if (configuration is ISetHeaterStateConfiguration castConfiguration)
                    return CreateSetHeaterState(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.BitSample)
            {
                if (configuration is IBitSampleConfiguration castConfiguration)
                    return CreateBitSample(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.HeatersOnMaxTemp)
            {
                if (configuration is IHeatersOnMaxTempConfiguration castConfiguration)
                    return CreateHeatersOnMaxTemp(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.PreheaterFlushingOnOff)
            {
                if (configuration is IPreheaterFlushingOnOffConfiguration castConfiguration)
                    return CreatePreheaterFlushingOnOff(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.BitCheckHeadboardConnectionToMainboard)
            {
                if (configuration is IBitCheckHeadboardConnectionToMainboardConfiguration castConfiguration)
                    return CreateBitCheckHeadboardConnectionToMainboard(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.BitCheckFanSpeed)
            {
                if (configuration is IBitCheckFanSpeedConfiguration castConfiguration)
                    return CreateBitCheckFanSpeed(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.EnvironmentFansOnOffById)
            {
                if (configuration is IEnvironmentFansOnOffByIdConfiguration castConfiguration)
                    return CreateEnvironmentFansOnOffById(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.LoopFromList)
            {
                if (configuration is ILoopFromListConfiguration castConfiguration)
                    return CreateLoopFromList(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.PreventResume)
            {
                if (configuration is IPreventResumeConfiguration castConfiguration)
                    return CreatePreventResume(castConfiguration);
            }
            else if (configuration.Primitive == OperationPrimitive.SaveDataToZipFile)
            {
                if (configuration is ISaveDataToZipFileConfiguration castConfiguration)
                    return CreateSaveDataToZipFile(castConfiguration);
            }
            return null;
        }

        public IOperationRunner CreateOperationRunner(IOperationSequence operationSequence, IMaintenanceOperationDataManager maintenanceOperationDataManager, Func<bool> checkRunAllowed = null, string creator = "")
        {
            return new OperationRunner(operationSequence, _errorHandler, maintenanceOperationDataManager, _sharedOperationData, _systemDirector, checkRunAllowed, creator, GenerateOperationRunnerId());
        }

        public IOperationRunner CreateOperationRunner(IOperationSequence operationSequence, IMaintenanceOperationDataManager maintenanceOperationDataManager, Func<bool> checkRunAllowed, int nextIndex, int index, long maintDbRecordId, bool isTopLevel, int reloadFromSnapshotDepth, string creator = "")
        {
            return new OperationRunner(operationSequence, _errorHandler, maintenanceOperationDataManager, _sharedOperationData, _systemDirector, checkRunAllowed, nextIndex, index, maintDbRecordId, isTopLevel, reloadFromSnapshotDepth, creator, GenerateOperationRunnerId());
        }

        public IPrimitive CreateMoveAxisPrimitive(OperationPrimitive name, IAxisMoveConfiguration configuration)
        {
            switch (name)
            {
                case OperationPrimitive.MoveUvAxis:
                    return new MoveUvAxis(configuration, _printer, _errorHandler, _parameterManager);
                case OperationPrimitive.MovePlatterAxis:
                    return new MovePlatterAxis(configuration, _printer, _errorHandler, _parameterManager);
                case OperationPrimitive.MovePrintheadAxis:
                    return new MovePrintheadAxis(configuration, _printer, _errorHandler, _parameterManager);
                case OperationPrimitive.MoveServiceStationAxis:
                    return new MoveServiceStationAxis(configuration, _printer, _errorHandler, _parameterManager);
                case OperationPrimitive.MoveThetaAxis:
                    return new MoveThetaAxis(configuration, _printer, _errorHandler, _parameterManager);
                default:
                    throw new ArgumentException($"{name} is not a move axis primitive");
            }
        }

        public IPrimitive CreateInitAxisPrimitive(OperationPrimitive primitive, IInitAxisPrimitiveConfiguration configuration)
        {
            switch (primitive)
            {
                case OperationPrimitive.InitPlatterAxis:
                    return new InitPlatterAxis(configuration, _printer, _errorHandler, _parameterManager);
                case OperationPrimitive.InitPrintheadAxis:
                    return new InitPrintheadAxis(configuration, _printer, _errorHandler, _parameterManager);
                case OperationPrimitive.InitUvAxis:
                    return new InitUvAxis(configuration, _printer, _errorHandler, _parameterManager);
                case OperationPrimitive.InitServiceStationAxis:
                    return new InitServiceStationAxis(configuration, _printer, _errorHandler, _parameterManager);
                default:
                    throw new ArgumentException($"{primitive} is not an init axis primitive");
            }
        }

        public IPrimitive CreateInitMaintPrimitive(IInitMaintConfiguration configuration)
        {
            return new InitMaint(configuration, _printer, _errorHandler, _parameterManager);
        }

        public IPrimitive CreateMaintMoveToSsPrimitive(IMaintMoveToSsConfiguration configuration)
        {
            return new MaintMoveToSs(configuration, _printer, _errorHandler, _parameterManager);
        }

        public IPrimitive CreateMaintMoveToWipeInPrimitive(IMaintMoveToWipeInConfiguration configuration)
        {
            return new MaintMoveToWipeIn(configuration, _printer, _errorHandler, _parameterManager);
        }

        public IPrimitive CreateMaintWipePrimitive(IMaintWipeConfiguration configuration)
        {
            return new MaintWipe(configuration, _printer, _errorHandler, _parameterManager);
        }

        public IPrimitive CreateMaintWipeInPrimitive(IMaintWipeInConfiguration configuration)
        {
            return new MaintWipeIn(configuration, _printer, _errorHandler, _parameterManager);
        }

        public IPrimitive CreatePurge(IPurgeConfiguration configuration)
        {
            return new Purge(configuration, _printer, _wasteMonitor, _errorHandler, _parameterManager, _machineConfiguration);
        }

        public IPrimitive CreateFireAll(IFireAllConfiguration configuration)
        {
            return new FireAll(configuration, _printer, _printManager, _wasteMonitor, _errorHandler, _dataPathWrapper, _parameterManager, _materialManager, _machineConfiguration);
        }

        public IPrimitive CreateSetBlockAutofill(ISetBlockAutofillConfiguration configuration)
        {
            return new SetBlockAutofill(configuration, _printer, _errorHandler, _parameterManager, _materialManager);
        }

        public IPrimitive CreatePressVac(IOperationConfiguration configuration)
        {
            return new PressVac(configuration, _printer, _errorHandler, _parameterManager);
        }

        public IPrimitive CreateRunRoller(IRollerConfiguration configuration)
        {
            return new RunRoller(configuration, _printer, _errorHandler, _parameterManager);
        }

        public IPrimitive CreateAlongWasteCure(ILedConfiguration configuration)
        {
            return new AlongWasteCure(configuration, _printer, _errorHandler, _parameterManager);
        }

        public IPrimitive CreateFreezeWaste(ILedConfiguration configuration)
        {
            return new FreezeWaste(configuration, _printer, _errorHandler, _parameterManager);
        }

        public IPrimitive CreateRetractMaterial(IRetractMaterialConfiguration configuration)
        {
            return new RetractMaterial(configuration, _printer, _errorHandler, _parameterManager);
        }

        public IPrimitive CreateErrorSimulator(IErrorSimulatorConfiguration configuration)
        {
            return new ErrorSimulator(configuration, _printer, _errorHandler, _parameterManager);
        }

        public IPrimitive CreateAirBlast(IAirBlastConfiguration configuration)
        {
            return new AirBlast(configuration, _printer, _wasteMonitor, _errorHandler, _parameterManager, _machineConfiguration);
        }

        public IPrimitive CreateWriteHeadboardReg(IWriteHeadboardRegConfiguration configuration)
        {
            return new WriteHeadboardReg(configuration, _printer, _errorHandler, _parameterManager);
        }

        public IPrimitive CreateWriteHeadboardDriverReg(IWriteHeadboardDriverRegConfiguration configuration)
        {
            return new WriteHeadboardDriverReg(configuration, _printer, _dataPathWrapper, _errorHandler, _parameterManager);
        }

        public IPrimitive CreatePowerDown(IPowerDownConfiguration configuration)
        {
            return new PowerDown(configuration, _printer, _errorHandler, _parameterManager, SystemPowerManager);
        }

        public IPrimitive CreateReadHeadboardReg(IReadHeadboardRegConfiguration configuration)
        {
            return new ReadHeadboardReg(configuration, _printer, _errorHandler, _parameterManager);
        }

        public IPrimitive CreateSetHeadboardVpp(ISetHeadboardVppConfiguration configuration)
        {
            return new SetHeadboardVpp(configuration, _printer, _errorHandler, _parameterManager, _printManager);
        }

        public IPrimitive CreateSetHeadboardWaveform(ISetHeadboardWaveformConfiguration configuration)
        {
            return new SetHeadboardWaveform(configuration, _printer, _errorHandler, _parameterManager);
        }

        public IPrimitive CreateRaiseErrorOperation(IRaiseErrorOperationConfiguration configuration)
        {
            return new RaiseErrorOperation(configuration, _printer, _errorHandler, _parameterManager);
        }

        public IPrimitive CreateHeatersOnOff(IOperationConfiguration configuration)
        {
            return new HeatersOnOff(configuration, _printer, _errorHandler, _parameterManager);
        }

        public IPrimitive CreateLockUnlockDoor(ILockUnlockDoorConfiguration configuration)
        {
            return new LockUnlockDoor(configuration, _printer, _errorHandler, _parameterManager);
        }

        public IPrimitive CreateSetMainUvIntensity(ISetMainUvIntensityConfiguration configuration)
        {
            return new SetMainUvIntensity(configuration, _printer, _errorHandler, _parameterManager);
        }

        public IPrimitive CreateSetLevelSenseState(ISetLevelSenseStateConfiguration configuration)
        {
            return new SetLevelSenseState(configuration, _printer, _errorHandler, _parameterManager);
        }

        public IPrimitive CreateDisableAxisPrimitive(OperationPrimitive primitive, IDisableAxisPrimitiveConfiguration configuration)
        {
            switch (primitive)
            {
                case OperationPrimitive.DisablePlatterAxis:
                    return new DisablePlatterAxis(configuration as IDisablePlatterAxisConfiguration, _printer, _errorHandler, _parameterManager);
                case OperationPrimitive.DisablePrintheadAxis:
                    return new DisablePrintheadAxis(configuration as IDisablePrintheadAxisConfiguration, _printer, _errorHandler, _parameterManager);
                case OperationPrimitive.DisableServiceStationAxis:
                    return new DisableServiceStationAxis(configuration as IDisableServiceStationAxisConfiguration, _printer, _errorHandler, _parameterManager);
                case OperationPrimitive.DisableUvAxis:
                    return new DisableUvAxis(configuration as IDisableUvAxisConfiguration, _printer, _errorHandler, _parameterManager);
                case OperationPrimitive.DisableRoller:
                    return new DisableRoller(configuration as IDisableRollerConfiguration, _printer, _errorHandler, _parameterManager);
                case OperationPrimitive.DisablePlatterTheta:
                    return new DisablePlatterTheta(configuration as IDisablePlatterThetaConfiguration, _printer, _errorHandler, _parameterManager);
                default:
                    throw new ArgumentException($"{primitive} is not a disable axis primitive");
            }
        }

        public IPrimitive CreateClearErrorState(IClearErrorStateConfiguration configuration)
        {
            return new ClearErrorState(configuration, _printer, _repository, _errorHandler, _parameterManager);
        }

        public IPrimitive CreateVacuumCalibration(IVacuumCalibrationConfiguration configuration)
        {
            return new VacuumCalibration(configuration, _printer, _errorHandler, _parameterManager);
        }

        public IPrimitive CreatePressureCalibration(IPressureCalibrationConfiguration configuration)
        {
            return new PressureCalibration(configuration, _printer, _errorHandler, _parameterManager);
        }

        public IPrimitive CreateSetFirmwareState(ISetFirmwareStateConfiguration configruation)
        {
            return new SetFirmwareState(configruation, _printer, _primitiveModeManager, _errorHandler, _parameterManager);
        }

        public IPrimitive CreateReadWritePrintheadData(IReadWritePrintheadDataConfiguration configuration)
        {
            return new ReadWritePrintheadData(configuration, _printer, _errorHandler, _parameterManager, _materialManager, _maintenanceDataManager, _machineConfiguration);
        }

        public IPrimitive CreateRunPrintJob(IRunPrintJobConfiguration configuration)
        {
            return new RunPrintJob(configuration, _printer, _errorHandler, _parameterManager, _printManager);
        }

        public IPrimitive CreateEnvironmentFansOnOffPrimitive(IEnvironmentFansOnOffConfiguration configuration)
        {
            return new EnvironmentFansOnOff(configuration, _printer, _errorHandler, _parameterManager);
        }

        public IPrimitive CreatePumpMovePrimitive(IPumpMoveConfiguration configuration)
        {
            return new PumpMove(configuration, _printer, _errorHandler, _parameterManager);
        }

        public IPrimitive CreateMaskAlert(IMaskAlertConfiguration configuration)
        {
            if (AlertManager == null) throw new InvalidOperationException("AlertManager null");
            return new MaskAlert(configuration, _printer, _errorHandler, _parameterManager, AlertManager);
        }

        public IPrimitive CreateEmptyHead(IEmptyHeadConfiguration configuration)
        {
            return new EmptyHead(configuration, _printer, _wasteMonitor, _errorHandler, _parameterManager, _machineConfiguration);
        }

        public IPrimitive CreateCancelOnTravelIdMismatch(ICancelOnTravelIdMismatchConfiguration configuration)
        {
            return new CancelOnTravelIdMismatch(configuration, _printManager, _errorHandler, _parameterManager);
        }

        public IPrimitive CreateCancelOnRollerKnock(ICancelOnRollerKnockConfiguration configuration)
        {
            return new CancelOnRollerKnock(configuration, _printManager, _errorHandler, _parameterManager);
        }

        public IPrimitive CreateCalibrateCartridge(ICalibrateCartridgeConfiguration configuration)
        {
            return new CalibrateCartridge(configuration, _printer, _errorHandler, _parameterManager);
        }

        public IPrimitive CreateClearActiveErrors(IClearActiveErrorsConfiguration configuration)
        {
            return new ClearActiveErrors(configuration, _printer, _errorHandler, _parameterManager);
        }
        
        public IPrimitive CreateReadWritePositionCompensation(IReadWritePositionCompensationConfiguration configuration)
        {
            return new ReadWritePositionCompensation(configuration, _printer, _errorHandler, _parameterManager);
        }
        
        public IPrimitive CreateAirBlastFinalize(IAirBlastFinalizeConfiguration configuration)
        {
            return new AirBlastFinalize(configuration, _printer, _errorHandler, _parameterManager);
        }

        public IPrimitive CreateHRWMain(IHRWMainConfiguration configuration)
        {
            return new HRWMain(configuration, _printer, _errorHandler, _parameterManager, _maintenanceDataManager, MaintenanceManager, _repository, _printManager, _materialManager, _machineConfiguration);
        }

        public IPrimitive CreateEnableStop(IEnableStopConfiguration configuration)
        {
            return new EnableStop(configuration, _printer, _errorHandler, _parameterManager, _maintenanceDataManager, MaintenanceManager, _printManager);
        }
        public IPrimitive CreateCheckMissingNozzles(ICheckMissingNozzlesConfiguration configuration)
        {
            return new CheckMissingNozzles(configuration, _printer, _errorHandler, _parameterManager, _maintenanceDataManager, MaintenanceManager, _repository, _printManager);
        }

        public IPrimitive CreateCancelOnFillingTimeout(ICancelOnFillingTimeoutConfiguration configuration)
        {
            return new CancelOnFillingTimeout(configuration, _printManager, _errorHandler, _parameterManager);
        }

        public IPrimitive CreateCancelOnThetaStall(ICancelOnThetaStallConfiguration configuration)
        {
            return new CancelOnThetaStall(configuration, _printManager, _errorHandler, _parameterManager);
        }

        public IPrimitive CreateWetWastePump(IWetWastePumpConfiguration configuration)
        {

            if (WetWasteManager == null) throw new InvalidOperationException("WetWasteManager null");

            return new WetWastePump(configuration, _printer, _errorHandler, _parameterManager, WetWasteManager);
        }

        public IPrimitive CreateIgnoreError(IIgnoreErrorConfiguration configuration)
        {

            return new IgnoreError(configuration, _printManager, _errorHandler, _parameterManager, _errorFilter);
        }

        public IPrimitive CreateSaveExpectedMaterial(ISaveExpectedMaterialConfiguration configuration)
        {
            return new SaveExpectedMaterial(configuration, _printManager, _errorHandler, _parameterManager, _materialManager);
        }
        public IPrimitive CreateSetErrorPopupable(ISetErrorPopupableConfiguration configuration)
        {
            return new SetErrorPopupable(configuration, _printer, _errorHandler, _parameterManager, _printManager, AlertManager, _materialManager);
        }

        public IPrimitive CreateCancelOnThetaEncoderError(ICancelOnThetaEncoderErrorConfiguration configuration)
        {
            return new CancelOnThetaEncoderError(configuration, _printManager, _errorHandler, _parameterManager);
        }

        public IPrimitive CreateStartMrwPrint(IStartMrwPrintConfiguration configuration)
        {
            return new StartMrwPrint(configuration, _printer, _errorHandler, _parameterManager, _printManager, _mrwManager);
        }

        public IPrimitive CreateDatabaseMigration(IDatabaseMigrationConfiguration configuration)
        {
            return new DatabaseMigration(configuration, _printManager, _errorHandler, _parameterManager, _sharedOperationData, _dataDirectory);
        }

        public IPrimitive CreateMoveThetaAbs(OperationPrimitive primitive, IMoveThetaAbsConfiguration configuration)
        {
            return new MoveThetaAbs(primitive, configuration, _printer, _errorHandler, _parameterManager);
        }

        public IPrimitive CreateSetIsLastOperation(ISetIsLastOperationConfiguration configuration)
        {
            return new SetIsLastOperation(configuration, _printer, _errorHandler, _parameterManager, _printManager, MaintenanceManager);
        }

        public IPrimitive CreateCancelAllJobs(ICancelAllJobsConfiguration configuration)
        {
            return new CancelAllJobs(configuration, _printer, _errorHandler, _parameterManager, _printManager);
        }

        public IPrimitive CreateResetCounters(IResetCountersConfiguration configuration)
        {
            return new ResetCounters(configuration, _printer, _errorHandler, _parameterManager, _printManager);
        }

        public IPrimitive CreateCacheTableOperation(ICacheTableOperationConfiguration configuration)
        {
            return new CacheTableOperation(configuration, _printer, _errorHandler, _parameterManager, _printManager);
        }

        public IPrimitive CreateWiperCalibration(IWiperCalibrationConfiguration configuration)
        {
            return new WiperCalibration(configuration, _printer, _errorHandler, _parameterManager, _printManager);
        }

        public IPrimitive CreateServiceStationLed(IServiceStationLedConfiguration configuration)
        {
            return new ServiceStationLed(configuration, _printer, _errorHandler, _parameterManager, _printManager);
        }

        public IPrimitive CreateResetMainboard(IResetMainboardConfiguration configuration)
        {
            return new ResetMainboard(configuration, _printer, _errorHandler, _parameterManager, _printManager);
        }

        public IPrimitive CreateLoadCellCalibration(ILoadCellCalibrationConfiguration configuration)
        {
            return new LoadCellCalibration(configuration, _printer, _errorHandler, _parameterManager, _materialManager, WetWasteManager, _machineConfiguration);
        }

        public IPrimitive CreateSelectCartridgesAndWasteContainer(ISelectCartridgesAndWasteContainerConfiguration configuration)
        {
            return new SelectCartridgesAndWasteContainer(configuration, _printer, _errorHandler, _parameterManager, _materialManager, WetWasteManager, _machineConfiguration);
        }

        public IPrimitive CreateEnvironmentSettings(IEnvironmentSettingsConfiguration configuration)
        {
            return new EnvironmentSettings(configuration, _printer, _errorHandler, _parameterManager, _materialsLicenseApi, _machineConfiguration, _passwordManager, _materialManager, _haspDataStorageApi);
        }

        public IPrimitive CreateMoveMaterialPump(IMoveMaterialPumpConfiguration configuration)
        {
            return new MoveMaterialPump(configuration, _printer, _errorHandler, _parameterManager, _materialPumpManager);
        }

        public IPrimitive CreateHaspFile(IHaspFileConfiguration configuration)
        {
            return new HaspFile(configuration, _printer, _errorHandler, _parameterManager, _printManager, _haspDataStorageApi);
        }
        public IPrimitive CreateMaterialManagerHowSuccess(IMaterialManagerHowSuccessConfiguration configuration)
        {
            return new MaterialManagerHowSuccess(configuration, _printer, _errorHandler, _parameterManager, _printManager, _mrwManager);
        }

        public IPrimitive CreateMrwSelectMaterials(IMrwSelectMaterialsConfiguration configuration)
        {
            return new MrwSelectMaterials(configuration, _printer, _errorHandler, _parameterManager, _printManager, _mrwManager, _machineConfiguration, _materialManager);
        }

        public IPrimitive CreateSaveMrwStatusSnapShot(ISaveMrwStatusSnapShotConfiguration configuration)
        {
            return new SaveMrwStatusSnapShot(configuration, _printer, _errorHandler, _parameterManager, _printManager, _mrwManager);
        }

        public IPrimitive CreateInitialPrinterSetup(IInitialPrinterSetupConfiguration configuration)
        {
            return new InitialPrinterSetup(configuration, _printer, _errorHandler, _parameterManager);
        }

        public IPrimitive CreatePostPrintUvScanning(IPostPrintUvScanningConfiguration configuration)
        {
            return new PostPrintUvScanning(configuration, _printer, _errorHandler, _parameterManager, _printManager);
        }

        public IPrimitive CreateWetHOWMain(IWetHOWMainConfiguration configuration)
        {
            return new WetHOWMain(configuration, _printer, _errorHandler, _parameterManager, _printManager, _materialManager, _maintenanceDataManager, MaintenanceManager, _machineConfiguration);
        }

        public IPrimitive CreateTimerOperation(ITimerOperationConfiguration configuration)
        {
            return new TimerOperation(configuration, _printer, _errorHandler, _parameterManager, _printManager);
        }

        public IPrimitive CreateWetHOWSetHeadboardVpp(IWetHOWSetHeadboardVppConfiguration configuration)
        {
            return new WetHOWSetHeadboardVpp(configuration, _printer, _errorHandler, _parameterManager, _printManager, _machineConfiguration);
        }

        public IPrimitive CreateWetHOWFireAll(IWetHOWFireAllConfiguration configuration)
        {
            return new WetHOWFireAll(configuration, _printer, _printManager, _wasteMonitor, _errorHandler, _dataPathWrapper, _parameterManager, _materialManager, _machineConfiguration);
        }

        public IPrimitive CreateCleanGCJobQueue(ICleanGCJobQueueConfiguration configuration)
        {
            return new CleanGCJobQueue(configuration, _printer, _errorHandler, _parameterManager, _jobQueueManager);
        }

        public IPrimitive CreateLaunchInstallerCommand(ILaunchInstallerCommandConfiguration configuration)
        {
            return new LaunchInstallerCommand(configuration, _printer, _errorHandler, _parameterManager, _jobQueueManager);
        }

        public IPrimitive CreateExportC2VFile(IExportC2VFileConfiguration configuration)
        {
            return new ExportC2VFile(configuration, _printer, _errorHandler, _parameterManager, _printManager, _haspDonglePackagerHelper, _peripheralsManager);
        }

        public IPrimitive CreateLoadV2CFile(ILoadV2CFileConfiguration configuration)
        {
            return new LoadV2CFile(configuration, _printer, _errorHandler, _parameterManager, _printManager, _haspDonglePackagerHelper, _peripheralsManager);
        }

        public IPrimitive CreateDisableActiveBay(IDisableActiveBayConfiguration configuration)
        {
            return new DisableActiveBay(configuration, _printer, _errorHandler, _parameterManager, _printManager, _materialManager);
        }

        public IPrimitive CreateCleansersMrwSuccessful(ICleansersMrwSuccessfulConfiguration configuration)
        {
            return new CleansersMrwSuccessful(configuration, _printer, _errorHandler, _parameterManager, _mrwManager);
        }

        public IPrimitive CreateSendMrwMessage(ISendMrwMessageConfiguration configuration)
        {
            return new SendMrwMessage(configuration, _printer, _errorHandler, _parameterManager, _mrwManager);
        }

        public IPrimitive CreateBofaEnable(IBofaEnableConfiguration configuration)
        {
            return new BofaEnable(configuration, _printer, _errorHandler, _parameterManager, _printManager);
        }

        public IPrimitive CreateBlockFloodSensorCalibration(IBlockFloodSensorCalibrationConfiguration configuration)
        {
            return new BlockFloodSensorCalibration(configuration, _printer, _errorHandler, _parameterManager, _printManager);
        }

        public IPrimitive CreateSelectiveSetHeadboardVpp(ISelectiveSetHeadboardVppConfiguration configuration)
        {
            return new SelectiveSetHeadboardVpp(configuration, _printer, _errorHandler, _parameterManager, _printManager, _materialManager, _machineConfiguration);
        }

        public IPrimitive CreateSetActiveCartridge(ISetActiveCartridgeConfiguration configuration)
        {
            return new SetActiveCartridge(configuration, _printer, _errorHandler, _parameterManager, _materialManager);
        }

        public IPrimitive CreateTrayHeightAdjustment(ITrayHeightAdjustmentConfiguration configuration)
        {
            return new TrayHeightAdjustment(configuration, _printer, _errorHandler, _parameterManager, _printManager);
        }

        public IPrimitive CreateMovePlatterAxisInTrayHeightAdjustment(IMovePlatterAxisInTrayHeightAdjustmentConfiguration configuration)
        {
            return new MovePlatterAxisInTrayHeightAdjustment(configuration, _printer, _errorHandler, _parameterManager, _printManager);
        }

        public IPrimitive CreateUpdateFwParametersFromDb(IUpdateFwParametersFromDbConfiguration configuration)
        {
            return new UpdateFwParametersFromDb(configuration, _printer, _errorHandler, _parameterManager, _printManager);
        }

        public IPrimitive CreateBit(IBitConfiguration configuration)
        {
            return new Bit(configuration, _printer, _errorHandler, _parameterManager, _printManager, _materialManager, _materialPumpManager,
                _jobQueueManager, _machineConfiguration, MaintenanceManager, DiagnosticReportManager);
        }

        public IPrimitive CreateSetBitId(ISetBitIdConfiguration configuration)
        {
            return new SetBitId(configuration, _printer, _errorHandler, _parameterManager, DiagnosticReportManager);
        }

        public IPrimitive CreateCaptureCurrentHeaterTemperature(ICaptureCurrentHeaterTemperatureConfiguration configuration)
        {
            return new CaptureCurrentHeaterTemperature(configuration, _printer, _errorHandler, _parameterManager, DiagnosticReportManager);
        }

        public IPrimitive CreateEnableHeater(IEnableHeaterConfiguration configuration)
        {
            return new EnableHeater(configuration, _printer, _errorHandler, _parameterManager, _printManager);
        }

        public IPrimitive CreateSetHeaterState(ISetHeaterStateConfiguration configuration)
        {
            return new SetHeaterState(configuration, _printer, _errorHandler, _parameterManager, _printManager);
        }

        public IPrimitive CreateBitSample(IBitSampleConfiguration configuration)
        {
            return new BitSample(configuration, _printer, _errorHandler, _parameterManager, _printManager, _materialManager,
                _materialPumpManager, _jobQueueManager, _machineConfiguration, MaintenanceManager, DiagnosticReportManager);
        }

        public IPrimitive CreateHeatersOnMaxTemp(IHeatersOnMaxTempConfiguration configuration)
        {
            return new HeatersOnMaxTemp(configuration, _printer, _errorHandler, _parameterManager);
        }

        public IPrimitive CreatePreheaterFlushingOnOff(IPreheaterFlushingOnOffConfiguration configuration)
        {
            return new PreheaterFlushingOnOff(configuration, _printer, _errorHandler, _parameterManager, _printManager);
        }

        public IPrimitive CreateBitCheckHeadboardConnectionToMainboard(IBitCheckHeadboardConnectionToMainboardConfiguration configuration)
        {
            return new BitCheckHeadboardConnectionToMainboard(configuration, _printer, _errorHandler, _parameterManager, _printManager, DiagnosticReportManager);
        }

        public IPrimitive CreateBitCheckFanSpeed(IBitCheckFanSpeedConfiguration configuration)
        {
            return new BitCheckFanSpeed(configuration, _printer, _errorHandler, _parameterManager, DiagnosticReportManager);
        }

        public IPrimitive CreateEnvironmentFansOnOffById(IEnvironmentFansOnOffByIdConfiguration configuration)
        {
            return new EnvironmentFansOnOffById(configuration, _printer, _errorHandler, _parameterManager);
        }
        public IOperation CreateLoopFromList(ILoopFromListConfiguration configuration)
        {
            return new LoopFromList(configuration, _printer, _errorHandler, _parameterManager, _printManager);
        }

        public IPrimitive CreatePreventResume(IPreventResumeConfiguration configuration)
        {
            return new PreventResume(configuration, _printer, _errorHandler, _parameterManager, MaintenanceManager);
        }

        public IPrimitive CreateSaveDataToZipFile(ISaveDataToZipFileConfiguration configuration)
        {
            return new SaveDataToZipFile(configuration, _printer, _errorHandler, _parameterManager, _printManager, _peripheralsManager);
        }

        public IOperation CreateCheckMachineRestrictions(ICheckMachineRestrictionsConfiguration configuration)
        {
            return new CheckMachineRestrictions(configuration, _printer, _errorHandler, _parameterManager);
        }

        public IOperation CreateFileExists(IFileExistsConfiguration configuration)
        {
            return new FileExists(configuration, _printer, _errorHandler, _parameterManager, _peripheralsManager);
        }

        public IOperation CreateUsbDriveAvailable(IUsbDriveAvailableConfiguration configuration)
        {
            return new UsbDriveAvailable(configuration, _printer, _errorHandler, _parameterManager, _peripheralsManager);
        }

        public IOperation CreatePromptToContinue(IPromptToContinueConfiguration configuration)
        {
            return new PromptToContinue(
                OperationPrimitive.PromptToContinue,
                configuration, _errorHandler, _parameterManager, _machineConfiguration);
        }

        public IOperation CreatePromptYesNo(IPromptYesNoConfiguration configuration)
        {
            return new PromptYesNo(
                OperationPrimitive.PromptYesNo,
                configuration, _errorHandler, _parameterManager, _machineConfiguration);
        }

        public IOperation CreateRecoverWizard(IRecoverWizardConfiguration configuration)
        {
            return new RecoverWizard(
                configuration, _errorHandler, _parameterManager, _repository, _machineConfiguration);

        }

        public IOperation CreateRepeat(IRepeatConfiguration configuration)
        {
            return new Repeat(
                configuration, _errorHandler, _parameterManager);
        }

        public IOperation CreateWait(IParameterWaitConfiguration configuration)
        {
            return new Wait(
                OperationPrimitive.Wait,
                configuration, _errorHandler, _parameterManager);
        }

        public IOperation CreateSelection(ISelectionConfiguration configuration)
        {
            return new Selection(configuration, _errorHandler, _parameterManager);
        }

        public IOperation CreateEnterValue(IEnterValueConfiguration configuration)
        {
            return new EnterValue(configuration, _errorHandler, _parameterManager);
        }

        public IOperation CreateEmbeddedSequence(IEmbeddedSequenceConfiguration configuration)
        {
            return new EmbeddedSequence(configuration, _errorHandler, _parameterManager);
        }

        public IOperation CreateEmbeddedSequenceBranch(IEmbeddedSequenceBranchConfiguration configuration)
        {
            return new EmbeddedSequenceBranch(configuration, _errorHandler, _parameterManager, _printManager);
        }

        public IOperation CreateStatusAction(IStatusActionConfiguration configuration)
        {
            if (WasteCuringManager == null) throw new InvalidOperationException("WasteCuringManager null");

            return new StatusAction(configuration, _printer, _errorHandler, _parameterManager, WasteCuringManager, _materialManager, _printManager, _haspDataStorageApi,
                _jobQueueManager, _machineConfiguration, MaintenanceManager, _materialPumpManager, DiagnosticReportManager);
        }

        public IOperation CreateParameterAction(IParameterActionConfiguration configuration)
        {
            return new ParameterAction(configuration, _printer, _errorHandler, _parameterManager);
        }

        public IOperation CreateSetParameter(ISetParameterConfiguration configuration)
        {
            return new SetParameter(configuration, _errorHandler, _parameterManager, _printer);
        }

        public IOperation CreateUpdateFromParameter(IUpdateFromParameterConfiguration configuration)
        {
            return new UpdateFromParameter(configuration, _errorHandler, _parameterManager);
        }

        public IOperation CreateSaveStatusToParameter(ISaveStatusToParameterConfiguration configuration)
        {
            return new SaveStatusToParameter(configuration, _errorHandler, _parameterManager, _printer);
        }

        public IOperation CreateSelectChannels(ISelectChannelsConfiguration configuration)
        {
            return new SelectChannels(configuration, _errorHandler, _parameterManager);
        }

        public IOperation CreateSelectPrintheads(ISelectPrintheadsConfiguration configuration)
        {
            return new SelectPrintheads(configuration, _errorHandler, _parameterManager);
        }

        public IOperation CreateExitLoop(IExitLoopConfiguration configuration)
        {
            return new ExitLoop(configuration, _errorHandler, _parameterManager, _systemDirector);
        }

        public IPrimitive CreateParameterDominationOperation(IParameterDominationOperationConfiguration configuration)
        {
            return new ParameterDominationOperation(configuration, _errorHandler, _parameterManager, _printManager, _materialManager, this, this, _sharedOperationData, _printer, _machineConfiguration);
        }

        public IOperation CreateRecoverPrintJob(IRecoverPrintJobConfiguration configuration)
        {
            return new RecoverPrintJob(configuration, _errorHandler, _parameterManager, _printManager, _machineConfiguration);
        }

        public IOperation CreatePrimitiveDuration(IPrimitiveDurationConfiguration configuration)
        {
            return new PrimitiveDuration(configuration, _errorHandler, _parameterManager);
        }

        public IOperation CreateGenericTrueFalse(IGenericTrueFalseConfiguration configuration)
        {
            return new GenericTrueFalse(configuration, _errorHandler, _parameterManager, _sharedOperationData);
        }

        public IPrimitive CreateHowMain(IHowMainConfiguration configuration)
        {
            return new HowMain(configuration, _printer, _errorHandler, _parameterManager, _maintenanceDataManager, _sharedOperationData, _materialManager, MaintenanceManager, _machineConfiguration);
        }

        public IPrimitive CreateGeoCalibration(IGeoCalibrationConfiguration configuration)
        {
            return new GeoCalibration(configuration, _printer, _errorHandler, _parameterManager, _printManager, _machineConfiguration);
        }

        public IOperation CreateIsWetWasteEnabled(IIsWetWasteEnabledConfiguration configuration)
        {
            if (WetWasteManager == null) throw new InvalidOperationException("WetWasteManager null");

            return new IsWetWasteEnabled(configuration, _errorHandler, _parameterManager, WetWasteManager);
        }

        public IOperation CreateIsLoadCellCalibrationEnabledToContinue(IIsLoadCellCalibrationEnabledToContinueConfiguration configuration)
        {
            return new IsLoadCellCalibrationEnabledToContinue(configuration, _printer, _errorHandler, _parameterManager, _materialManager, WetWasteManager);
        }

        public IOperation CreateIsGeoCalibFileExist(IIsGeoCalibFileExistConfiguration configuration)
        {
            return new IsGeoCalibFileExist(configuration, _printer, _errorHandler, _parameterManager, _printManager, _machineConfiguration);
        }

        public IPrimitive CreateBlockStatus(IBlockStatusConfiguration configuration)
        {
            return new BlockStatus(configuration, _printer, _errorHandler, _parameterManager, _maintenanceDataManager);
        }
        
        public IOperation CreateIsParameterValid(IIsParameterValidConfiguration configuration)
        {
            return new IsParameterValid(configuration, _errorHandler, _parameterManager, _printer);
        }

        #endregion
        #region Public Methods

        public async Task<OperationResult> RunPrimitive(string operationConfigurationJsonString, CancellationToken token)
        {
            if (string.IsNullOrEmpty(operationConfigurationJsonString))
            {
                Logger.Log(LogLevel.Error, $"Received empty Json string for operation configuration");
                return new OperationResult(false, -1);
            }
            try
            {
                var operationConfigurationWrapper = JsonConvert.DeserializeObject<Business.Configuration.Operation.OperationConfigurationWrapper>(operationConfigurationJsonString);
                var operation = ConfigurationToOperation(operationConfigurationWrapper.OperationConfiguration);
                return await operation.Run(token).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, $"Exception thrown deserializing operation configuration Json string");
                Logger.Log(ex);
                return new OperationResult(false, -1);
            }
        }

        #endregion

        #region Event Notifying Methods
        // NOTE: You should use these methods with care as they are intended to be run in the same thread 
        //      as the functions that call them.  This is a workaround to allow for two step operation
        //      (create new config, test, and save when safe) and to prevent having to create a diff oplist.
        private bool NotifyMaintenanceConfigurationChanged()
        {
            var maintSequenceHandler = MaintenanceConfigurationUpdated; //copy ref
            //sanity
            if (maintSequenceHandler is null) return false;
            
            try
            {
                maintSequenceHandler(this, null);
                return true; // worked!
            }
            catch (Exception e)
            {
                Logger.Log(LogLevel.Error, $"Invalid change in maintenence.json - {e.StackTrace}");
                return false;
            }
        }
        #endregion
    }
}
