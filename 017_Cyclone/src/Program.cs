/*
 * Provides the startup and shutdown helpers of the application process, all sharing the static
 * fields below. CanStartInstance enforces one running instance through a machine-wide named mutex.
 * Other helpers deploy and verify the databases, read printhead serial numbers, decide whether a
 * software or firmware upgrade must run or be validated, turn firmware connection masks into alert
 * codes, and start MTConnect. Most helpers read _parameterManager, _machineConfiguration,
 * _systemConfiguration or _errorHandler, so those must be assigned before such a helper runs.
 * Shutdown starts when CheckApplicationStatusTask sees an off status in the registry and calls
 * CloseApplication, which disposes the managers and then sets _terminationEvent.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Common.Business;
using Common.Business.Helpers;
using Common.Business.Interfaces.Configuration;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Helpers;
using Common.Business.Interfaces.Logging;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Models;
using Common.Business.Interfaces.Wrappers;
using Common.Business.Managers;
using Common.CommandServer;
using Common.DataAccess;
using Common.DataAccess.Entities;
using Common.DataAccess.Interfaces;
using Common.Hardware;
using Common.Hardware.Devices;
using Common.Hardware.Interfaces.Devices;
using Common.Hardware.Interfaces.Resources;
using Common.Hardware.Simulation.Interfaces;
using Common.Services;
using Common.Services.Errors;
using Common.Services.Interfaces;
using Common.Services.Interfaces.Errors;
using Common.UniLogger.Logging;
using Cyclone.Business.Configurations.Converters;
using Cyclone.Business.Interfaces.Configurations;
using Cyclone.Business.Interfaces.Models;
using Cyclone.Business.Models;
using MqttClientWrapper;
using Newtonsoft.Json;
using Jaldetia.Common.Utilities;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Devices;
using Jaldetia.Devices.Common;
using Jaldetia.Devices.Common.Interfaces;

namespace Cyclone
{
    /// <summary>
    /// The entry point class of the Cyclone application.
    /// </summary>
    public partial class Program
    {

        #region Fields
        
        /// <summary>
        /// Holds the name of the environment variable, not the log path;
        /// ValidateEnvironmentVariables reads the variable and checks that the file it names
        /// exists.
        /// </summary>
        private const string S2TLoggerPropertyEnvVar = "LOG_FILE_ENV_NAME";
        private const string LoggingVerbosity = "LoggingVerbosity";
        private const string UnifiedLoggingVerbosity  = "UnifiedLoggingVerbosity";
        /// <summary>
        /// AppSettings key read by CanStartInstance; only a value that bool.TryParse accepts as
        /// true (such as "true" or "True") turns off the single-instance check.
        /// </summary>
        private const string AllowMultipleInstances = "AllowMultipleInstances";

        /// <summary>
        /// Bare file name of the command history JSON; GetCommandHistory reads from the full path
        /// in _commandHistoryFilePath.
        /// </summary>
        private const string CommandHistoryFileName = "commandHistory.json";
        private const string VersionsDirectoryName = "Versions";
        private const string WizardsSyncDirectoryName = "WizardsSYNC";

        /// <summary>
        /// Read by GetCommandHistory; while it is null or names no file, File.Exists returns false
        /// and an empty history is used.
        /// </summary>
        private static string _commandHistoryFilePath;

        /// <summary>
        /// Identifier that GetMachineSerialNumberMTConnectFormat builds and MTConnectValidation
        /// passes to the migration and to the adapter; it keeps its previous value if building it
        /// throws, because that catch is empty.
        /// </summary>
        private static string _printerId;

        private const bool _checkFwErrorCodesValidity = false;

        private static ICommandHandler _commandManager;
        private static ISystemConfiguration _systemConfiguration;
        private static IPrimitivesConfiguration _primitivesConfiguration;
        private static IWasteCuringConfiguration _wasteCuringConfiguration;
        private static IMaintenanceSequenceConfiguration _maintenanceSequenceConfiguration;
        private static IMachineConfiguration _machineConfiguration;
        /// <summary>
        /// Disposed and cleared by CloseApplication before the printer is disposed.
        /// </summary>
        private static CycloneGrpcCommicationManager _cycloneGrpcCommicationManager;        
        /// <summary>
        /// The reference is held for the life of the process so that the named mutex handle stays
        /// open; CloseApplication disposes it, after which a new instance can create the mutex once
        /// no other handle remains.
        /// </summary>
        private static Mutex _instanceMutex;
        private static ILogController _logController;
        private static IDataPathWrapper _dataPathWrapper;
        private static IScaleWrapper _scaleWrapper;
        private static IWasteMonitor _wasteMonitor;
        private static IWasteCuringManager _wasteCuringManager;
        private static IWasteCuringLogModel _wasteCuringLogger;
        private static IWetWasteManager _wetWasteManager;
        private static bool _isDifferentMachinesTypeUpgrade = false;
        private static bool _isForceRestartAfterUpgrade = false;
        private static bool _isScratchInstallation = false;
        /// <summary>
        /// When true, UpgradeSoftwareFirmware skips every upgrade check and returns false.
        /// </summary>
        private static bool _loadParameterWindow = false;

        /// <summary>
        /// Same value that GetDeduceMachineTypeWithUnrecognizableFw returns as its final fallback.
        /// </summary>
        private static MachineType _deduceMachineTypeWithUnrecognizableFw = MachineType.Two;
        private static SystemDirector _systemDirector;
        private static UnifiedLogModel _unifiedLogger;
        private static SystemPowerManager _systemPowerManager;
        private static IBomgarApi _bomgarApi;
        private static IMaterialManager _materialManager;
        private static IMaterialsLicenseApiWrapper _materialsLicenseApi;
        private static IMrwManager _mrwManager;
        private static DiagnosticManager _diagnosticManager;
        private static IMaterialPumpManager _materialPumpManager;
        private static IFirmwareUpdateManager _firmwareUpdateManager;
        private static IErrorHandler _errorHandler;
        private static IErrorManager _errorManager;
        private static UpgradeStage versionUpgrade = UpgradeStage.None;
        /// <summary>
        /// Pending upgrade stage; UpgradeSoftwareFirmware treats 2 as a stage to validate and 1 as
        /// a firmware upgrade about to start. UpdateUpgradeStageCodeAndParams sets it to 1.
        /// </summary>
        private static int _upgradePendingStage;
        /// <summary>
        /// Any value above zero makes UpgradeSoftwareFirmware take its pending-upgrade branch, even
        /// when the stage is not 2.
        /// </summary>
        private static int _cycloneUpgradeCode;
        /// <summary>
        /// Together with stage 2, a value above zero selects the firmware validation result in
        /// UpgradeSoftwareFirmware instead of the plain software upgrade result.
        /// </summary>
        private static int _firmwareUpgradeCode;
        private static MachineType _machineTypeUpgrade;
        private static IParameterManager _parameterManager;
        private static IRepositoryFactory _repositoryFactory;
        private static IAlertManager _alertManager;
        private static IPrinterMonitor _printerMonitor;
        private static IJobQueueManager _queueManager;
        private static IMTConnectAdapterManager _mtConnectAdapterManager;
        /// <summary>
        /// Starts true; UpgradeSoftwareFirmware clears it on every path that starts a firmware
        /// upgrade, fails one, or gets a negative upgrade code, and this code never sets it back to
        /// true.
        /// </summary>
        private static bool _isValidToInitHaspDataStorage = true;

        private const int IsHeadsReadyEventTimeout = 300000; ///< 5 min (in milliseconds)
        /// <summary>
        /// 300000 ms, that is 5 minutes; DoPrintheadSerialNumberRead waits this long once for all
        /// heads together, not once per head.
        /// </summary>
        private const int HeadsSerialNumberReadyTimeout = 300000;
        /// <summary>
        /// 120000 ms, that is 2 minutes.
        /// </summary>
        private const int IsVersionArrivedTimeout = 120000;

        /// <summary>
        /// CloseApplication sets this as its very last step, so a thread waiting on it resumes only
        /// after every dispose has run; it must be created before CloseApplication can be called.
        /// </summary>
        private static AutoResetEvent _terminationEvent;

        /// <summary>
        /// Filled by UpdateReceivedConnectionMasksStatus with one alert code per mismatched mask
        /// bit that has a code; entries are only ever added, so running that method twice adds the
        /// same codes twice.
        /// </summary>
        private static List<uint> _lstErrorsToRaise = new List<uint>();
        private static IQuavaVioWrapper _quavaVioService;
        private static IHaspDataStorageHelper _haspDataStorageApi;
        private static Stopwatch _stopwatch;

        #endregion
        #region Properties
        
        /// <summary>
        /// Gets or sets a value indicating whether the backend is simulated.
        /// </summary>
        private static bool IsSimulated { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the db was verified.
        /// </summary>
        private static bool DbVerified { get; set; }
           
        #endregion

        #region Methods
        #region Private methods
        /// <summary>
        /// Quit from a multiple instance of cyclone, only leave one execution.
        /// </summary>
        /// <returns>A value indicating whether the program can be started.</returns>
        private static bool CanStartInstance()
        {
            // A missing or unparsable setting leaves allowMultipleInstances false, so
            // single-instance mode is the default.
            bool.TryParse(ConfigurationManager.AppSettings[AllowMultipleInstances], out bool allowMultipleInstances);

            if (allowMultipleInstances)
            {
                // No mutex is created on this path, so CloseApplication finds _instanceMutex null
                // and skips it.
                return true;
            }

            bool createdNew;
            // The mutex name comes from the assembly name; for an assembly named Cyclone it
            // becomes "Global\Cyclone", and the Global prefix puts it in the namespace shared by
            // all sessions on the machine.
            var assemblyName = Assembly.GetExecutingAssembly().GetName().Name;

            // Asks for initial ownership; createdNew is false when another process already created
            // a mutex with this name, and then false is returned so the caller does not start.
            _instanceMutex = new Mutex(true, "Global\\" + assemblyName, out createdNew);

            return createdNew;
        }

        /// <summary>
        /// Creates the repository first, then points the AppDomain "DataDirectory" value at the
        /// platform data folder, deploys the database file, and only then initializes the
        /// repository. ADO.NET substitutes that value for |DataDirectory| in connection strings.
        /// </summary>
        private static ICycloneRepository InitializeCycloneDatabase(IRepositoryFactory repositoryFactory, IErrorHandler errorHandler)
        {
            var cycloneRepository = repositoryFactory.CreateCycloneRepository(errorHandler);

            var dataFolderPath = PlatformSettings.DataFolderPath;
            AppDomain.CurrentDomain.SetData("DataDirectory", dataFolderPath);

            // A failed deployment throws here, so Initialize never runs against a database file
            // that was not deployed.
            if (!DatabaseUtiilities.DeployCycloneDB())
            {
                throw new Exception("Unable to deploy cyclone.sqlite to destination folder");
            }

            cycloneRepository.Initialize();

            return cycloneRepository;
        }

        /// <summary>
        /// Unlike InitializeCycloneDatabase, this method never throws on a failed check. It
        /// verifies or migrates parameter.sqlite through DatabaseUtiilities, records the result in
        /// DbVerified, and always returns a new parameter repository, even when verification
        /// failed.
        /// </summary>
        private static IParameterRepository InitializeParameterDatabase(
            bool cycloneUpgrade,
            UpgradeStage versionUpgrade,
            MachineType machineTypeUpgrade,
            bool isScratchInstallation,
            bool isDifferentMachinesTypeUpgrade,
            IRepositoryFactory repositoryFactory,
            IErrorHandler errorHandler)
        {
            var dataFolderPath = PlatformSettings.DataFolderPath;
            AppDomain.CurrentDomain.SetData("DataDirectory", dataFolderPath);

            // Only a Cyclone upgrade in the ConversionUpgrade stage checks for the file. If
            // parameter.sqlite is missing, the registry is marked for a scratch-installation
            // upgrade with value 1 before verification runs.
            if (cycloneUpgrade && versionUpgrade == UpgradeStage.ConversionUpgrade)
            {
                Logger.Log(LogLevel.Debug, "Check is scratch installation.");
                var paramDbPath = Path.Combine(dataFolderPath, "parameter.sqlite");
                if (!File.Exists(paramDbPath))
                {
                    Logger.Log(LogLevel.Debug, "No found parameter.sqlite . SetScratchInstallationUpgrade regestry keys.");
                    UpgradeRegistryHelper.SetScratchInstallationUpgrade(1);
                }
            }

            // The same data folder is passed as both folder arguments; the outcome is stored in
            // DbVerified so code outside this method can read it.
            DbVerified = DatabaseUtiilities.VerifyParameterDatabase(
                cycloneUpgrade,
                dataFolderPath,
                dataFolderPath,
                versionUpgrade,
                machineTypeUpgrade,
                isScratchInstallation ,
                isDifferentMachinesTypeUpgrade,
                errorHandler);
            
            // On failure the DbMigrationFailed code is reported through the error handler with a
            // null sender and startup continues, so callers must check DbVerified themselves.
            if (DbVerified == false)
            {
                Logger.Log(LogLevel.Error, "Unable to verify Parameter database");
                errorHandler.OnError(null, new Common.Services.ErrorEventArgs(CycloneErrorsAlerts.DbMigrationFailed.Code));
            }
            
            return repositoryFactory.CreateParameterRepository(errorHandler);
        }

        private static void ValidateEnvironmentVariables()
        {
            var logFileName = Environment.GetEnvironmentVariable(S2TLoggerPropertyEnvVar);
            // Problems are only logged at Fatal level and startup goes on; when the variable is
            // unset, logFileName is null, File.Exists(null) returns false, and both Fatal lines
            // are written.
            if (string.IsNullOrEmpty(logFileName))
            {
                Logger.Log(LogLevel.Fatal, "EnvironmentVariable `LOG_FILE_ENV_NAME` does not exist!");
            }

            if (!File.Exists(logFileName))
            {
                Logger.Log(LogLevel.Fatal, $"{S2TLoggerPropertyEnvVar}:{logFileName} does not exist!");
            }
        }



        /// <summary>
        /// Only the device monitor is used: in simulation, a SimulatedDeviceMonitor fires its
        /// device-connected event. The as-cast returns null for any other monitor type, and the ?.
        /// operator then skips the call.
        /// </summary>
        private static void InitializeSimulation(IPrintManager printManager, IDeviceMonitor deviceMonitor, IMachineConfiguration machineConfiguration)
        {

            if (IsSimulated)
            {
                var sim = deviceMonitor as SimulatedDeviceMonitor;
                sim?.FireDeviceConnectedEvent();
            }

        }

        private static ICommandHistory GetCommandHistory()
        {
            // The result is never null: a missing file, JSON that deserializes to null (such as
            // the text "null"), or a read or parse exception, which is logged, all fall through to
            // a new empty CommandHistory.
            if (File.Exists(_commandHistoryFilePath))
            {
                try
                {
                    CommandHistory commands = JsonConvert.DeserializeObject<CommandHistory>(File.ReadAllText(_commandHistoryFilePath));
                    if (commands != null) { return commands; }
                }
                catch (Exception e)
                {
                    Logger.Log(e);
                }
            }

            return new CommandHistory();
        }

        private static void DoPrintheadSerialNumberRead()
        {
            // Heads are addressed by index 0 to Count-1; for example, 4 printheads send reads for
            // indexes 0, 1, 2 and 3.
            int headsCount = _parameterManager.Printer.Printheads.Count();
            for (int headIndex = 0; headIndex < headsCount; headIndex++)
            {
                Logger.Log(LogLevel.Debug, $"reading EEPROM for head {headIndex}");
                // Both branches send the same read request, so simulation only changes the log
                // line; the check is done again for each head.
                var isSimulation = _parameterManager.Printer.MainBoard.MainBoardDevice is ISimulatedMainBoardDevice;
                if (!isSimulation)
                {
                    _parameterManager.Printer.PrintheadSerialNumberRead(headIndex);  // read action
                }
                else
                {
                    Logger.Log(LogLevel.Debug, $"Simulator - reading simulated PH serial number for head {headIndex}");
                    _parameterManager.Printer.PrintheadSerialNumberRead(headIndex); // read action
                }
            }

            Logger.Log(LogLevel.Debug, "Waiting for Print Heads serial numbers");
            // Blocks the caller for up to 5 minutes. A timeout is only logged and the method
            // returns normally, so callers cannot tell a timeout from success; with zero heads no
            // reads are sent, but the wait still happens.
            if (!_parameterManager.Printer.IsHeadsSerialNumberReadyEvent().WaitOne(HeadsSerialNumberReadyTimeout))
            {
                Logger.Log(LogLevel.Error, "Print Heads serial numbers are not ready");
                return;
            }

            Logger.Log(LogLevel.Debug, "Print Heads serial numbers are ready");
        }

        private static void CloseCycloneUI()
        {
            // Only the first process with this name is closed. CloseMainWindow returns false when
            // the process has no main window or the window is disabled, and then the process is
            // killed. A true result only means the close message was sent, not that the process
            // has exited.
            var userInterfaceProcess = Process.GetProcessesByName("Cyclone.UserInterface");
            if (userInterfaceProcess.Length > 0)
            {
                var p = userInterfaceProcess[0];

                Logger.Log(LogLevel.Debug, "Sending Cyclone.UserInterface process close command");
                var success = p.CloseMainWindow();
                if (!success)
                {
                    p.Kill();
                }

                Logger.Log(LogLevel.Debug, $"success = {success}");
            }
        }

        /// <summary>
        /// Configure Monitors Actuators By MachineType.
        /// </summary>
        /// <param name="monitorsActuatorsDefinitions"> Monitors Actuators Definitions. </param>
        /// <returns> Configure Monitors Actuators By MachineType. </returns>
        private static List<IMonitorActuatorDefinition> ConfigureMonitorsActuatorsByMachineType(List<IMonitorActuatorDefinition> monitorsActuatorsDefinitions)
        {
            // The list passed in is changed in place and the same instance is returned.
            // Definitions whose MachineTypes do not contain the configured machine type are
            // removed first, so sizes are only set on definitions that remain.
            monitorsActuatorsDefinitions.RemoveAll(def => !def.MachineTypes.Contains(_machineConfiguration.MachineType));
            foreach (var monitorActuatorDefinition in monitorsActuatorsDefinitions)
            {
                if (monitorActuatorDefinition.ArraySizeType != MonitorActuatorArraySizeType.NoRelative)
                {
                    // For example, a Printer definition on a machine configured with 8 channels
                    // gets ArraySize 8, and a MaterialPumpBoard definition with 3 material pumps
                    // gets ArraySize 3.
                    switch (monitorActuatorDefinition.ArraySizeType)
                    {
                        case MonitorActuatorArraySizeType.Printer: // NumOfMonitor Actuator Definitions = NumHeads
                            monitorActuatorDefinition.ArraySize = _machineConfiguration.NumberOfChannels;
                            break;
                        case MonitorActuatorArraySizeType.MaterialPumpBoard: // NumOfMonitor Actuator Definitions = NumOfMaterialPumps
                            monitorActuatorDefinition.ArraySize = _machineConfiguration.NumOfMaterialPumps;
                            // Element names are replaced only when the configuration has at least
                            // one pump name; otherwise the names from the definition are kept.
                            if (_machineConfiguration.MaterialPumpNames.Any()) monitorActuatorDefinition.ElementsNames = _machineConfiguration.MaterialPumpNames.ToArray();
                            break;
                        case MonitorActuatorArraySizeType.WasteWeight: // NumOfMonitor Actuator Definitions = NumOfWastePumps
                            monitorActuatorDefinition.ArraySize = _machineConfiguration.NumOfWastePumps;
                            break;
                        default:
                            // Any array size type not handled above throws, which stops the whole
                            // configuration step rather than skipping one definition.
                            throw new InvalidOperationException($"Problem with dynamic array size, please check the monitors and actuators json file: {monitorActuatorDefinition.ArraySizeType}");
                    }
                }
            }
            return monitorsActuatorsDefinitions;
        }

        private static void DeleteShutdownStatus()
        {
            Logger.Log(LogLevel.Debug, "Trying to delete shutdown status from Registry");
            UpgradeRegistryHelper.DeleteShutdownStatus();
        }

        private static void WriteApplicationOnStatus()
        {
            Logger.Log(LogLevel.Debug, "Set application is ON status in Registry");
            // CheckApplicationStatusTask keeps polling until this value is replaced by one of the
            // off codes, and CloseApplication deletes the value again.
            UpgradeRegistryHelper.SetApplicationStatus((uint)ApplicationStatusCode.ApplicationOnCode);
        }

        private static void CheckApplicationStatusTask()
        {
            Logger.Log(LogLevel.Debug, "Starting task of application status");
            // This loop polls the registry application status every 1.2 s. Status 2 or 0 ends the
            // loop, and only 0 also closes the Solvato UI. Either way the loop ends with
            // CloseApplication, which releases the termination event. Any other value keeps the
            // loop polling indefinitely.
            Task.Run(() =>
            {
                bool isRun = true;
                bool restartUi = false;
                while (isRun)
                {
                    // The status is read again on every pass, so any process that writes the
                    // registry value can end the loop.
                    var status = UpgradeRegistryHelper.GetApplicationStatus();
                    if (status == (int)ApplicationStatusCode.ApplicationOffCodeWithQt || status == (int)ApplicationStatusCode.ApplicationOffCode)
                    {
                        isRun = false;
                        restartUi = status == (int)ApplicationStatusCode.ApplicationOffCode;
                    }
                    // The sleep also runs on the pass that sees an off code, so shutdown starts
                    // about 1.2 s after that value is read.
                    Thread.Sleep(1200);
                }
                if (restartUi)
                {
                    Logger.Log(LogLevel.Debug, "Sending Solvato process Close command");
                    var userInterfaceProcess = Process.GetProcessesByName("Solvato");
                    // Only the first Solvato process is closed; if CloseMainWindow reports
                    // failure, it is killed.
                    if (userInterfaceProcess != null && userInterfaceProcess.Count() > 0)
                    {
                        var uiProcess = userInterfaceProcess[0];
                        if (uiProcess != null)
                        {
                            var success = uiProcess.CloseMainWindow();
                            if (!success)
                            {
                                uiProcess.Kill();
                            }

                            Logger.Log(LogLevel.Debug, $"success = {success}");
                        }
                    }
                }

                Logger.Log(LogLevel.Debug, "Sending Cyclone process Close command");
                // CloseApplication runs on this thread-pool thread, not on the thread that started
                // the task.
                CloseApplication();
            });
        }

        /// <summary>
        /// Only logs; an exception object that is not a System.Exception is ignored, and this
        /// handler does not stop the runtime from ending the process.
        /// </summary>
        private static void CurrentDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            if (!(e.ExceptionObject is Exception exception))
                return;

            Logger.Log(exception);
        }

        private static void TaskSchedulerOnUnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e)
        {
            // Marking the exception as observed keeps the runtime from escalating it; only the
            // InnerException is logged, which for an AggregateException is its first inner
            // exception.
            e.SetObserved();
            Logger.Log(e.Exception.InnerException);
        }

        /// <summary>
        /// Closes the application. Disposes all objects.
        /// </summary>
        private static void CloseApplication()
        {
            Logger.Log(LogLevel.Debug, "Disposing objects");
            // The registry status is removed before anything is disposed.
            UpgradeRegistryHelper.DeleteApplicationStatus();
            
            // Each field follows the same pattern: dispose if present, then set to null, so a
            // second call skips it.
            if (_bomgarApi != null)
            {
                _bomgarApi.Dispose();
                _bomgarApi = null;
            }

            if (_cycloneGrpcCommicationManager != null)
            {
                _cycloneGrpcCommicationManager.Dispose();
                _cycloneGrpcCommicationManager = null;
            }

            // Dispose of printer only when the instance has been created previously
            if (_parameterManager?.Printer != null)
            {
                _parameterManager?.Printer.Dispose();
            }

            if (_dataPathWrapper != null)
            {
                _dataPathWrapper.Dispose();
                _dataPathWrapper = null;
            }

            if (_scaleWrapper != null)
            {
                _scaleWrapper.Dispose();
                _scaleWrapper = null;
            }

            if (_errorManager != null)
            {
                _errorManager.Dispose();
                _errorManager = null;
            }

            if (_commandManager != null)
            {
                _commandManager.Dispose();
                _commandManager = null;
            }

            if (_materialManager != null)
            {
                _materialManager.Dispose();
                _materialManager = null;
            }

            if (_wasteCuringManager != null)
            {
                _wasteCuringManager.Dispose();
                _wasteCuringManager = null;
            }

            if (_wetWasteManager != null)
            {
                _wetWasteManager.Dispose();
                _wetWasteManager = null;
            }

            if (_wasteCuringLogger != null)
            {
                _wasteCuringLogger.Dispose();
                _wasteCuringLogger = null;
            }
            
            // The licence wrapper is shut down with DeInit rather than Dispose.
            if (_materialsLicenseApi != null)
            {
                _materialsLicenseApi.DeInit();
                _materialsLicenseApi = null;
            }
            
            // Closing the mutex handle lets a later instance create the named mutex once no other
            // handle is open.
            if (_instanceMutex != null)
            {
                _instanceMutex.Dispose();
                _instanceMutex = null;
            }

            // Set last so that code waiting on the event runs only after all the disposals above
            // have finished.
            _terminationEvent.Set();

        }
        
        /// <summary>
        /// A Generic machine always counts as installed. On other machine types, the board is
        /// installed unless its type converts to 15; for example, "3" gives true and "15" gives
        /// false. Convert.ToInt32 throws on a value that is not numeric.
        /// </summary>
        private static bool IsDaughterBoardInstalled(IVersionResource version)
        {
            bool isDaughterBoardInstalled = false;

            if (_machineConfiguration.MachineType == MachineType.Generic)
                isDaughterBoardInstalled = true;
            else
            {
                // daughter board type = 15
                if (!(Convert.ToInt32(version.DaughterBoardType) == 15))
                    isDaughterBoardInstalled = true;
            }

            return isDaughterBoardInstalled;
        }

        private static bool UpgradeSoftwareFirmware()
        {
            // Decides whether startup may go on with the current software and firmware. It returns
            // true only when a pending upgrade validated, a Cyclone-only upgrade reached stage 2,
            // the machine is simulated with nothing pending, IsGoldenOrOld returns 0, or full
            // installation is off. With _cycloneUpgradeCode 1 and stage 1, as set by
            // UpdateUpgradeStageCodeAndParams, the method logs, checks firmware options, matches
            // no result branch, and returns false.
            Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Debug, "Check possible HW/SW upgrade. " +
                $"_cycloneUpgradeCode = {_cycloneUpgradeCode}," +
                $"_upgradePendingStage = {_upgradePendingStage}");

            var isValidSwFwHWVersion = false;
            // When the parameter window is being loaded, all checks are skipped and false is
            // returned.
            if (!_loadParameterWindow)
            {
                // Either a Cyclone upgrade code above zero or stage 2 alone is enough to enter the
                // pending-upgrade branch.
                if (_cycloneUpgradeCode > 0 ||
                    _upgradePendingStage == 2)
                {
                    // Stage 1 only prints a notice and blocks HASP data storage initialization;
                    // the firmware result is still computed below.
                    if (_upgradePendingStage == 1)
                    {
                        var message = $"Cyclone will now upgrade the printer firmware";
                        _isValidToInitHaspDataStorage = false;
                        Console.WriteLine(message);
                        Logger.Log(LogLevel.Debug, message);
                    }

                    // Item1 is the validation result and Item2 an error code; the check runs on
                    // every pending path, including stage 1, where its result is not used.
                    var fwResult = FirmwareUpdateLoader.CheckFirmwareUpgradeOptions(_firmwareUpdateManager, _errorHandler, _machineConfiguration);
                    // Stage 2 with a firmware code and a passing check is the only firmware path
                    // that returns true.
                    if (_firmwareUpgradeCode > 0 && _upgradePendingStage == 2 && fwResult.Item1)
                    {
                        var message = $"Printer firmware upgrade validated!";
                        Console.WriteLine(message);
                        Logger.Log(LogLevel.Debug, message);
                        isValidSwFwHWVersion = true;
                    }
                    else if (_firmwareUpgradeCode > 0 && _upgradePendingStage == 2 && !fwResult.Item1)
                    {
                        var sb = new StringBuilder();
                        sb.AppendLine("Printer firmware upgrade failed!");
                        sb.AppendLine("Please reinstall Cyclone or try to install the failed package manually.");
                        // In simulation a failed firmware validation is only printed, and the
                        // method returns false.
                        if (IsSimulated) Console.WriteLine(sb.ToString());
                        else
                        {
                            // On real hardware without full installation, the method disposes
                            // everything and ends the process with the current
                            // Environment.ExitCode. Because Environment.Exit does not return, the
                            // flag set just before it has no later reader in this run.
                            if (!_systemConfiguration.FullHwInstallationIfGoldenOrOld)
                            {
                                Logger.Log(LogLevel.Debug, sb.ToString());
                                Logger.Log(LogLevel.Debug, "Sending Cyclone process Close command");
                                CloseApplication();
                                Logger.Log(LogLevel.Debug, $"Sending Environment exit with Exit code {Environment.ExitCode}");
                                Logger.Log(LogLevel.Debug, "Application Exited.");
                                _isValidToInitHaspDataStorage = false;
                                Environment.Exit(Environment.ExitCode);
                            }
                            else
                            {
                                // With full installation enabled the process keeps running; the
                                // failure is raised through the error handler only when Item2 is
                                // not the None code.
                                _isValidToInitHaspDataStorage = false;

                                if (fwResult.Item2 != CycloneErrorsAlerts.None.Code)
                                {
                                    Logger.Log(LogLevel.Error, "Fw upgrade failed in validation process.");

                                    _errorHandler.OnError(null, new Common.Services.ErrorEventArgs(fwResult.Item2));
                                }
                            }
                        }
                    }
                    else if (_cycloneUpgradeCode > 0 && _upgradePendingStage == 2)
                    {
                        // A Cyclone-only upgrade at stage 2, with no firmware code, counts as
                        // validated without using fwResult.
                        isValidSwFwHWVersion = true;
                    }
                }
                else
                {
                    // When nothing is pending, simulation always passes.
                    if (IsSimulated)
                    {
                        return true;
                    }

                    Logger.Log(LogLevel.Debug, $"FullHwInstallationIfGoldenOrOld = {_systemConfiguration.FullHwInstallationIfGoldenOrOld}");

                    if (_systemConfiguration.FullHwInstallationIfGoldenOrOld)
                    {
                        // The four version strings are read from the parameter manager and passed
                        // to IsGoldenOrOld, whose code chooses the result: above zero starts an
                        // update, zero passes, and a negative value fails.
                        var firmwareUpgradeCode = FirmwareUpdateLoader.IsGoldenOrOld(_firmwareUpdateManager,
                            _parameterManager.GetStringValue(ParameterIDs.MCBversion),
                            _parameterManager.GetStringValue(ParameterIDs.PIBversion),
                            _parameterManager.GetStringValue(ParameterIDs.MCBStateVersion),
                            _parameterManager.GetStringValue(ParameterIDs.SWPNversion));
                        if (firmwareUpgradeCode > 0)
                        {
                            Logger.Log(LogLevel.Debug, $"IsGoldenOrOld return firmwareUpgradeCode = {firmwareUpgradeCode}");
                            // The command server is asked to close before the firmware update
                            // starts; the method then returns false, so startup does not treat the
                            // versions as valid.
                            _systemDirector.EnqueueTrigger(TelnedexSolvatoTriggerId.CloseCommServer);

                            FirmwareUpdateLoader.StartFirmwareUpdate(_firmwareUpdateManager, firmwareUpgradeCode, _machineConfiguration);
                            _isValidToInitHaspDataStorage = false;
                        }
                        else if (firmwareUpgradeCode == 0)
                        {
                            isValidSwFwHWVersion = true;
                        }
                        else
                        {
                            // A negative code is logged, HASP data storage initialization is
                            // blocked, and false is returned.
                            Logger.Log(LogLevel.Debug, $"Problem case firmwareUpgradeCode = {firmwareUpgradeCode}");
                            _isValidToInitHaspDataStorage = false;
                        }
                    }
                    else
                    {
                        isValidSwFwHWVersion = true;
                    }
                }
            }

            // A pending stage 1 and any unmatched combination end here with the initial false.
            return isValidSwFwHWVersion;
        }

        private static void UpdateReceivedConnectionMasksStatus(IVersionResource version)
        {
            try
            {
                // Masks are compared only when the firmware machine type and all three masks are
                // non-empty strings; all four conversions run before any code is added, so a value
                // that is not numeric throws into the catch and leaves _lstErrorsToRaise
                // unchanged.
                if ((version.MachineTypeFw != string.Empty) && 
                    (version.PhConnectionMask != string.Empty) && 
                    version.DtbConnectionMask != string.Empty && 
                    version.TmbConnectionMask != string.Empty)
                {
                    var phConnectionMask = Convert.ToInt32(version.PhConnectionMask);
                    var dtbConnectionMask = Convert.ToInt32(version.DtbConnectionMask);
                    var tmbConnectionMask = Convert.ToInt32(version.TmbConnectionMask);
                    // The {0:X} format prints hexadecimal without padding, so a mask of 11 is
                    // logged as 0xB.
                    Logger.Log(LogLevel.Debug, $@"Connection masks recognized : PhConnectionMask = {(String.Format("0x{0:X}", phConnectionMask))}, DtbConnectionMask = {(String.Format("0x{0:X}", dtbConnectionMask))}, TmbConnectionMask = {(String.Format("0x{0:X}", tmbConnectionMask))}");
                    Logger.Log(LogLevel.Debug, $@"Connection masks expected   : PhConnectionMask = {(String.Format("0x{0:X}", _machineConfiguration.PhExpectedConnectionMask))}, DtbConnectionMask = {(String.Format("0x{0:X}", _machineConfiguration.DtbExpectedConnectionMask))}, TmbConnectionMask = {(String.Format("0x{0:X}", _machineConfiguration.TmbExpectedConnectionMask))}");

                    // Only firmware that reports the Generic machine type has its masks checked
                    // against the expected masks.
                    if (Convert.ToInt32(version.MachineTypeFw) == (int) MachineType.Generic)
                    {
                        if (phConnectionMask != _machineConfiguration.PhExpectedConnectionMask)
                        {
                            // Each index from FindDifferentBits is used as a position in the alert
                            // code array; for example, index 2 adds
                            // PhConnectionMaskAlertsCodes[2], and index 9 is dropped when the
                            // array holds 8 codes.
                            var differentIndexes = ErrorEvaluator.FindDifferentBits(phConnectionMask, _machineConfiguration.PhExpectedConnectionMask);
                            Logger.Log(LogLevel.Debug, $"Print head unrecognized. Different indexes(bits) are : " + string.Join(",", differentIndexes));

                            foreach (var index in differentIndexes)
                            {
                                if (index < _machineConfiguration.PhConnectionMaskAlertsCodes.Length)
                                {
                                    Logger.Log(LogLevel.Debug, $"Added error code {_machineConfiguration.PhConnectionMaskAlertsCodes[index]}");
                                    _lstErrorsToRaise.Add(_machineConfiguration.PhConnectionMaskAlertsCodes[index]);
                                }
                            }
                        }

                        // The daughter board mask follows the same rule with its own expected mask
                        // and code array.
                        if (dtbConnectionMask != _machineConfiguration.DtbExpectedConnectionMask)
                        {
                            var differentIndexes = ErrorEvaluator.FindDifferentBits(dtbConnectionMask, _machineConfiguration.DtbExpectedConnectionMask);
                            Logger.Log(LogLevel.Debug, $"Daughter board load cell unrecognized. Different indexes(bits) are : " + string.Join(",", differentIndexes));

                            foreach (var index in differentIndexes)
                            {
                                if (index < _machineConfiguration.DtbConnectionMaskAlertsCodes.Length)
                                {
                                    Logger.Log(LogLevel.Debug, $"Added error code {_machineConfiguration.DtbConnectionMaskAlertsCodes[index]}");
                                    _lstErrorsToRaise.Add(_machineConfiguration.DtbConnectionMaskAlertsCodes[index]);
                                }
                            }
                        }

                        // The material board mask follows the same rule with its own expected mask
                        // and code array.
                        if (tmbConnectionMask != _machineConfiguration.TmbExpectedConnectionMask)
                        {
                            var differentIndexes = ErrorEvaluator.FindDifferentBits(tmbConnectionMask, _machineConfiguration.TmbExpectedConnectionMask);
                            Logger.Log(LogLevel.Debug, $"Material board load cell unrecognized. Different indexes(bits) are : " + string.Join(",", differentIndexes));

                            foreach (var index in differentIndexes)
                            {
                                if (index < _machineConfiguration.TmbConnectionMaskAlertsCodes.Length)
                                {
                                    Logger.Log(LogLevel.Debug, $"Added error code {_machineConfiguration.TmbConnectionMaskAlertsCodes[index]}");
                                    _lstErrorsToRaise.Add(_machineConfiguration.TmbConnectionMaskAlertsCodes[index]);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs the inner exception when there is one, otherwise the exception itself; the
                // error is not passed on.
                Logger.Log(LogLevel.Error, (ex.InnerException ?? ex).ToString());
            }
        }

        /// <summary>
        /// Writes the registry values for a pending firmware upgrade: stage 1, upgrade code 49, and
        /// the different-machine-type flag 1. It also sets HaspFirstInitAfterInstallation. The same
        /// stage and Cyclone code are copied into the fields, so a later UpgradeSoftwareFirmware in
        /// this run sees stage 1 as pending.
        /// </summary>
        private static void UpdateUpgradeStageCodeAndParams()
        {
            Logger.Log(LogLevel.Debug, "UpgradeRegistryHelper.SetFirmwareUpgradeStage(1) , SetFirmwareUpgradeCode(49), SetCycloneUpgradeOptions(1), SetDifferentMachinesTypeUpgrade(1)");
            UpgradeRegistryHelper.SetFirmwareUpgradeStage(1);
            UpgradeRegistryHelper.SetFirmwareUpgradeCode(49);
            UpgradeRegistryHelper.SetDifferentMachinesTypeUpgrade(1);
            Logger.Log(LogLevel.Debug, "HaspFirstInitAfterInstallation - true;");
            _parameterManager.SetValue(ParameterIDs.HaspFirstInitAfterInstallation, true, true, false);
            _upgradePendingStage = 1;
            _cycloneUpgradeCode = 1;
        }

        /// <summary>
        /// Only writes a log line; no dialog is shown.
        /// </summary>
        private static void TryShowCycloneMigrationDialog()
        {
            Logger.Log(LogLevel.Debug, "Cyclone will now migrate the parameter database");
        }

        private static void SetLogFileName()
        {
            // Reads PrinterSerialNumber and MachineModel straight from parameter.sqlite without
            // going through the parameter manager, so it can run before that manager exists.
            var dbPath = Path.Combine(PlatformSettings.DataFolderPath, "parameter.sqlite");
            var querySN_DeviceId = new DbQueryInfo(dbPath, "Parameters", "Name", "Value", "PrinterSerialNumber", true);
            var serialNumber = ParameterReadHelper.ReadParameterValueFromDb(querySN_DeviceId, _errorHandler);

            var queryMachineModel = new DbQueryInfo(dbPath, "Parameters", "Name", "Value", "MachineModel", true);
            var machineModel = ParameterReadHelper.ReadParameterValueFromDb(queryMachineModel, _errorHandler);
            // The serial number is zero-padded to four digits; for example, model "M" with serial
            // "7" gives "M0007". A serial that is not numeric throws here, and this method does
            // not catch it.
            var machineID = $"{machineModel}{Convert.ToInt32(serialNumber):D4}";

            // Sets the NLog configuration variable machineID, which layouts can reference as
            // ${var:machineID}.
            NLog.LogManager.Configuration.Variables["machineID"] = machineID;

            UnifiedLogger.Log("Printer SN:\t" + machineID);
        }

        /// <summary>
        /// Deduces the machine type from the InstalledMachineType value stored in parameter.sqlite.
        /// The checks run in order: empty or Error gives Error, then Three, then Generic, and
        /// anything else gives Two; for example, "Three" gives Three and "Foo" gives Two. Any
        /// exception, including a failed read, gives Error.
        /// </summary>
        private static MachineType GetDeduceMachineTypeWithUnrecognizableFw()
        {
            try
            {
                var dbPath = Path.Combine(PlatformSettings.DataFolderPath, "parameter.sqlite");
                var queryInstalledMachineType = new DbQueryInfo(dbPath, "Parameters", "Name", "Value", "InstalledMachineType", true);
                var valueInstalledMachineType = ParameterReadHelper.ReadParameterValueFromDb(queryInstalledMachineType, _errorHandler);

                var queryNumHeads = new DbQueryInfo(dbPath, "Parameters", "Name", "Value", "NumHeads", true);
                var valueNumHeads = ParameterReadHelper.ReadParameterValueFromDb(queryNumHeads, _errorHandler);

                Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Debug, "InstalledMachineType from DB = " + valueInstalledMachineType);

                // An empty value is handled before parsing, so it gives Error rather than the Two
                // fallback.
                if (string.Compare(valueInstalledMachineType, string.Empty) == 0 ||
                    IsInstalledMachineType(valueInstalledMachineType, MachineType.Error))
                {
                    return MachineType.Error;
                }

                if (IsInstalledMachineType(valueInstalledMachineType, MachineType.Three))
                {
                    return MachineType.Three;
                }

                if (IsInstalledMachineType(valueInstalledMachineType, MachineType.Generic))
                {
                    return MachineType.Generic;
                }

                return MachineType.Two;
            }
            catch (Exception )
            {
                return MachineType.Error;
            }
        }

        /// <summary>
        /// The stored name is compared by value, since an aliased machine type may print under
        /// another of its names.
        /// </summary>
        private static bool IsInstalledMachineType(string value, MachineType machineType)
        {
            // Enum.TryParse is case-sensitive here and also accepts numeric strings, so a number
            // whose value equals the member compares equal to it.
            return Enum.TryParse(value, out MachineType installedMachineType) && installedMachineType == machineType;
        }

        private static void CloseMTConnectAgent()
        {
            // Matches any running process named agent; only the first match is closed, and it is
            // killed if CloseMainWindow fails.
            var mtconnectProcess = Process.GetProcessesByName("agent");
            if (mtconnectProcess.Length > 0)
            {
                var p = mtconnectProcess[0];

                Logger.Log(LogLevel.Debug, "Sending agent process close command");
                var success = p.CloseMainWindow();
                if (!success)
                {
                    p.Kill();
                }

                Logger.Log(LogLevel.Debug, $"success = {success}");
            }
        }

        private static void StartMtConnectAgent(string mTConnectAgentPath)
        {
            try
            {
                Process MTAgentProcess = new Process();
                MTAgentProcess.StartInfo.FileName = mTConnectAgentPath;
                // The agent starts through the shell in a normal visible window; any start failure
                // is only logged at Debug level, so the caller goes on and starts the adapter.
                MTAgentProcess.StartInfo.UseShellExecute = true;
                MTAgentProcess.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
                MTAgentProcess.StartInfo.CreateNoWindow = false;
                MTAgentProcess.Start();
            }
            catch (Exception e)
            {
                Logger.Log(LogLevel.Debug, e.ToString());
            }
        }

        private static void MTConnectValidation(UpgradeStage versionUpgrade)
        {
            // _printerId must be built first, because the migration and the adapter below both use
            // it.
            GetMachineSerialNumberMTConnectFormat();
            CertificateConfigurationHelper.VerifyAgentAndDeviceConfigurations();

            // During an Upgrade stage, MTConnect counts as enabled when the authorization status
            // is 1 or 3, and the previous serial ID is passed to the migration.
            if (versionUpgrade == UpgradeStage.Upgrade)
            {
                var isMTConnectEnabled = _parameterManager.MTConnectAuthorizationStatus == 1 || _parameterManager.MTConnectAuthorizationStatus == 3;
                CertificateConfigurationHelper.MtConnectMigration(_printerId, isMTConnectEnabled, _parameterManager.GetStringValue(ParameterIDs.PreviousSerialID));
            }

            // Status 4 decommissions from the gateway; only a master-serial machine then has its
            // status reset to 0, which is stored.
            if (_parameterManager.MTConnectAuthorizationStatus == 4)
            {
                Logger.Log(LogLevel.Debug, $"MT CONNECT: Start DecommissionFromGW");
                CertificateConfigurationHelper.DecommissionFromGW();
                var isMasterSerialFlag = _parameterManager.GetBooleanValue(ParameterIDs.IsMasterSerial);
                if(isMasterSerialFlag)
                {
                    Logger.Log(LogLevel.Debug, $"MT CONNECT: IsMasterSerial = {isMasterSerialFlag}. Set to MTConnectAuthorizationStatus = 0 (None)");
                    _parameterManager.SetValue(ParameterIDs.MTConnectAuthorizationStatus, 0, true, false);
                }
            }
            else if (_parameterManager.MTConnectAuthorizationStatus == 1 && CertificateConfigurationHelper.CertificationsExists())
            {
                // With status 1 and certificates present, the agent starts only if its executable
                // exists, but the adapter starts either way; any other status starts nothing.
                if (File.Exists(MTConnectCycloneAdapter.MTConnectCommon.MTConnectAgentPath))
                {
                    Logger.Log(LogLevel.Debug, $"MT CONNECT: Start Agent process");
                    StartMtConnectAgent(MTConnectCycloneAdapter.MTConnectCommon.MTConnectAgentPath);
                }
                MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.StartAdapter(_printerId);
            }
        }

        private static void GetMachineSerialNumberMTConnectFormat()
        {
            try
            {
                // A master-serial machine uses NextSerialNumber as is; other machines use the
                // model plus the serial padded to four digits, for example "M" and 12 give
                // "M0012".
                var isMasterSerialFlag = _parameterManager.GetBooleanValue(ParameterIDs.IsMasterSerial);
                Logger.Log(LogLevel.Debug, $"MT CONNECT: IsMasterSerial = {isMasterSerialFlag}");

                if (isMasterSerialFlag)
                {
                    _printerId = _parameterManager.GetStringValue(ParameterIDs.NextSerialNumber);
                }
                else
                {
                    var serialNumber = _parameterManager.GetIntegerValue(ParameterIDs.PrinterSerialNumber);
                    var machineModel = _parameterManager.GetStringValue(ParameterIDs.MachineModel);
                    _printerId = $"{machineModel}{Convert.ToInt32(serialNumber):D4}";
                }
                Logger.Log(LogLevel.Debug, $"MT CONNECT: Client ID {_printerId}");
            }
            catch { }
        }

        /// <summary>
        /// Returns the system temporary folder from Path.GetTempPath, which ends with a directory
        /// separator.
        /// </summary>
        public static string GetTempFolderPath()
        {
            return System.IO.Path.GetTempPath();
        }

        /// <summary>
        /// Checks the error table against the error-recovery records from the parameter database
        /// and only writes log entries. Plain firmware errors must be in the database by code.
        /// Firmware warnings, fatals and notes must not be there by code. Plain errors found by
        /// code that have a valid error ID are listed at the end.
        /// </summary>
        private static void CheckFwErrorCodesValidity(IDictionary<uint, Common.Services.Errors.Error> errorTable)
        {
            ErrorInStateRecovery[] dbRecords = _parameterManager.GetTheErrorRecoveries();
            List<(Common.Services.Errors.Error error, int index)> fwErrorsWithIndices = new List<(Common.Services.Errors.Error error, int index)>();

            foreach (var error in errorTable)
            {
                // Code 0 entries are skipped, and so are codes that are not firmware errors,
                // because no branch below matches them.
                if (error.Value.Code == 0)
                {
                    // undefined errors
                }
                else if (ErrorEvaluator.IsFirmwareError(error.Value.Code) && 
                         !ErrorEvaluator.IsWarning(error.Value.Code) && 
                         !ErrorEvaluator.IsFatal(error.Value.Code) && 
                         !ErrorEvaluator.IsNote(error.Value.Code))
                {
                    //in FW IsWarning = false, IsFatal = false, IsNote = false
                    var dbRecordByCode = dbRecords.FirstOrDefault(dbRecord => dbRecord.Code == error.Value.Code);
                    // When the code is not found, the description is searched so that the log can
                    // tell a missing error from one stored under a different code.
                    if (dbRecordByCode == null)
                    {
                        var dbRecordByDescription = dbRecords.FirstOrDefault(dbRecord => dbRecord.Description == error.Value.Description);
                        if (dbRecordByDescription == null)
                        {
                            Logger.Log(LogLevel.Error, $"ERROR VALIDATION: No FW error {error.Value.Code} \"{error.Value.Description}\" found in DB");
                        }
                        else
                        {
                            Logger.Log(LogLevel.Error, $"ERROR VALIDATION: FW error {error.Value.Code} \"{error.Value.Description}\" was found in DB with different Code = {dbRecordByDescription.Error}");
                        }
                    }
                    else
                    {
                        // An error ID of -1 keeps the error out of the final list.
                        var index = ErrorEvaluator.ErrorId(error.Value.Code);
                        if (index != -1)
                        {
                            fwErrorsWithIndices.Add((error.Value, index));
                        }
                    }
                }
                else if (ErrorEvaluator.IsFirmwareError(error.Value.Code) && 
                         (ErrorEvaluator.IsWarning(error.Value.Code) || 
                          ErrorEvaluator.IsFatal(error.Value.Code) || 
                          ErrorEvaluator.IsNote(error.Value.Code)))
                {
                    //in FW IsWarning = true OR IsFatal = true OR IsNote = true

                    var dbRecordByCode = dbRecords.FirstOrDefault(dbRecord => dbRecord.Code == error.Value.Code);
                    // A warning, fatal or note found in the database by its code is reported with
                    // its three flags.
                    if (dbRecordByCode != null)
                    {
                        Logger.Log(LogLevel.Error, $"ERROR VALIDATION: Found in DB FW error {error.Value.Code} \"{error.Value.Description}\" which should not be in DB since it is one of the following: " +
                            $"IsWarning = {ErrorEvaluator.IsWarning(error.Value.Code)}, " +
                            $"IsFatal = {ErrorEvaluator.IsFatal(error.Value.Code)}, " +
                            $"IsNote = {ErrorEvaluator.IsNote(error.Value.Code)}");
                    }
                    else
                    {
                        var dbRecordSameDescription = dbRecords.Where(dbRecord => dbRecord.Description == error.Value.Description);
                        // Where never returns null, so this block always runs; with no records
                        // that share the description, nothing is logged.
                        if (dbRecordSameDescription != null)
                        {
                            Common.DataAccess.Entities.ErrorInStateRecovery[] arr = dbRecordSameDescription.ToArray();
                            // A single record with the same description is logged with the flags
                            // of both codes, so the two classifications can be compared.
                            if (arr.Length == 1)
                            {
                                Logger.Log(LogLevel.Error, $"ERROR VALIDATION: Found in DB FW error {error.Value.Code} \"{error.Value.Description}\" with different SINGLE Code in DB = {arr[0].Code}. ---- " +
                                    $"In FW this is IsWarning = {ErrorEvaluator.IsWarning(error.Value.Code)}, IsFatal = {ErrorEvaluator.IsFatal(error.Value.Code)}, IsNote = {ErrorEvaluator.IsNote(error.Value.Code)}. ---- " +
                                    $"In DB this is IsWarning = {ErrorEvaluator.IsWarning((uint)arr[0].Code)}, IsFatal = {ErrorEvaluator.IsFatal((uint)arr[0].Code)}, IsNote = {ErrorEvaluator.IsNote((uint)arr[0].Code)}, " +
                                    $"IsFirmwareError = {ErrorEvaluator.IsFirmwareError((uint)arr[0].Code)}, IsCycloneError = {ErrorEvaluator.IsCycloneError((uint)arr[0].Code)}, " +
                                    $"IsRestartableError = {ErrorEvaluator.IsRestartable((uint)arr[0].Code)}, " +
                                    $"IsNotRestartableError = {ErrorEvaluator.IsNotRestartable((uint)arr[0].Code)}");
                            }
                            else if (arr.Length > 1)
                            {
                                //check all arr are not in errorTable!
                                List<ErrorInStateRecovery> dbCodesNotFW = new List<ErrorInStateRecovery>();
                                // With several records sharing the description, only those whose
                                // code is not in the error table at all are reported.
                                foreach (ErrorInStateRecovery dbRecord in arr)
                                {
                                    Common.Services.Errors.Error foundErrorFW = errorTable.Values.FirstOrDefault(err => dbRecord.Code == err.Code);
                                    if (foundErrorFW == null) dbCodesNotFW.Add(dbRecord);
                                }

                                // The records are joined by their ToString text.
                                if (dbCodesNotFW.Count > 0) Logger.Log(LogLevel.Error, $"ERROR VALIDATION: Found in DB FW error {error.Value.Code} \"{error.Value.Description}\" with different Code(s) in DB = {String.Join(", ", dbCodesNotFW)}");
                            }
                        }
                    }
                }
            }

            // The heading is written only when at least one error is listed; entries are numbered
            // from 1, for example "  1. <code> (errorId = 5) \"<description>\"".
            if (fwErrorsWithIndices.Count > 0) Logger.Log(LogLevel.Error, $"==== FW ERRORS WITH INDICES: ==== ");

            int i = 0;
            foreach (var foundError in fwErrorsWithIndices)
            {
                Logger.Log(LogLevel.Error, $"  {++i}. {foundError.error.Code} (errorId = {foundError.index}) \"{foundError.error.Description}\"");
            }
        }

        #endregion
        #endregion
    }
}
