/*
 * Accepts commands and queries from a printer user interface, checks each command against the
 * current application state, and forwards it to the application, print, material, diagnostic and
 * other managers passed to the constructor. The gated command methods take _lock, ask CanExecute,
 * validate their input, and then schedule the real work on a background Task, so they return
 * Success once the work is scheduled and any failure is only logged by LogException. Poll builds a
 * state snapshot, with translation-mode values overriding some fields, and GetServiceControlData
 * gathers hardware readings for service screens. ErrorShutdown registers this object as a printer
 * client so that clear-errors completions, queued through _managerExecuter, can signal _clearDone.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.ServiceModel;
using Common.Business.Helpers;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Models;
using Common.Business.Interfaces.Operations;
using Common.Business.Interfaces.Wrappers;
using Common.Business.ManagersArgs;
using Common.DataAccess;
using Common.Hardware;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using static Common.Services.Errors.Alert;
using Common.Services.Interfaces;
using Common.Services.Interfaces.Configurations;
using Common.Services.Interfaces.Errors;
using Common.Services.Tracing.Contracts;
using Common.UniLogger.Logging;
using Common.Utilities;
using Jaldetia.Common.Utilities.Events;
using Newtonsoft.Json.Linq;
using Jaldetia.Common.Utilities.IO;
using Jaldetia.Common.Utilities.Logging;
using Common.Hardware.Devices.Materials.Dongle.Constants;


namespace Common.Business.Managers
{
    public partial class CommandManager : PrinterClientBase, ICommandHandler, IPrinterClient
    {
        /// <summary>
        /// Queue indices for _managerExecuter. NumOfQueues is the count passed to its constructor,
        /// so with one real entry the executer gets a single queue at index 0, and
        /// UpdateAsyncMessageComplete puts completion messages on it.
        /// </summary>
        private enum ManagerQueues
        {
            GeneralMessageQueue,
            NumOfQueues
        }
        /// <summary>
        /// Head and channel counts, copied once from the machine configuration in the constructor.
        /// ValidateInput checks selection array lengths and single-index ranges against them, so a
        /// configuration change is not seen until a new instance is built.
        /// </summary>
        private readonly int _headCount;
        private readonly int _numChannels;
        /// <summary>
        /// Not readonly because Dispose disposes the application manager and then sets this field
        /// to null; nearly every command, query and the Poll snapshot go through it.
        /// </summary>
        private IApplicationManager _applicationManager;
        private readonly IPrintManager _printManager;
        private readonly IAlertManager _alertManager;
        /// <summary>
        /// Not readonly for the same reason as _applicationManager: Dispose disposes it and clears
        /// the field. GetMaintenanceHistory reads its current maintenance info.
        /// </summary>
        private IPrinterMonitor _printerMonitor;

        private readonly IParameterManager _parameterManager;
        private readonly IPrinterConfigurationManager _printerConfigurationManager;
        private readonly IMaterialManager _materialManager;
        private readonly IWetWasteManager _wetWasteManager;
        private readonly IMaintenanceDataManager _maintenanceDataManager;
        private readonly IErrorHandler _errorHandler;
        private readonly IMachineConfiguration _machineConfiguration;
        private readonly IPeripheralsManager _peripheralsManager;
        private readonly IMrwManager _mrwManager;
        private readonly ISystemPowerManager _systemPowerManager;
        private readonly IDiagnosticManager _diagnosticManager;
        /// <summary>
        /// Remote-session interface. It is only used by the asynchronous representative and
        /// remote-session methods near the end of the class, which await its calls and return their
        /// results unchanged.
        /// </summary>
        private readonly IBomgarApi _bomgarApi;
        /// <summary>
        /// Data directory, required to be non-empty by the constructor. MigrateParameters combines
        /// it with the parameter database file name to locate the source database for migration.
        /// </summary>
        private readonly string _dataDirectory;
        /// <summary>
        /// Serializes the gated command methods with CanExecute. A command method takes this lock
        /// and then calls CanExecute, which takes it again; C# locks are reentrant on the same
        /// thread, so the nested acquire does not deadlock.
        /// </summary>
        private readonly object _lock;
        /// <summary>
        /// Sentinel maintenance-operation string. ValidateInput rejects it for
        /// PrepareForMaintenance in the same way as null, empty or whitespace-only input.
        /// </summary>
        private const string None = "None";
        /// <summary>
        /// Signalled by OnUpdateAsyncMessageComplete when the completion for
        /// _clearActiveErrorAsyncId arrives, and waited on by TryClearActiveErrors. Being
        /// auto-reset, each Set releases a single wait and then returns to the unsignalled state.
        /// </summary>
        private AutoResetEvent _clearDone;
        /// <summary>
        /// Carries completion messages from UpdateAsyncMessageComplete to
        /// OnUpdateAsyncMessageComplete through its general queue, so they are handled by the
        /// executer rather than directly inside the override that receives them.
        /// </summary>
        private readonly ManagerExecuter _managerExecuter;
        /// <summary>
        /// Full name of the type that declares the constructor, read by reflection. It names this
        /// instance both to the executer and, through PrinterClientName, to the printer client
        /// list.
        /// </summary>
        private readonly string _registeredClassName;

        /// <summary>
        /// Temperatures in millidegrees Celsius, read from the parameter manager once in the
        /// constructor. EnableDisableThermistorControlLoop sends the print-block and preheater
        /// values as setpoints, and GetPrintBlockData reports the level-sense minimum in degrees.
        /// </summary>
        private readonly int _levelSenseMinBlockTempMillidegreesC;
        private readonly int _printBlockMillidegC;
        private readonly int _preheaterPrintSetpointMillidegC;

        /// <summary>
        /// Translation-mode tuple of (active flag, wizard or sequence name, screen alias). While
        /// the flag is true, Poll reports the second item as WizardName and MaintenanceSequence,
        /// the third as CurrentOperationAlias, and StopWizard.None.
        /// </summary>
        private (bool, string, string) _translationModeData;
        
        public (bool, string, string) TranslationModeData
        {
            get => _translationModeData;
            private set
            {
                // Stores the value whenever any of the three items differs but raises the change
                // event only when the flag changes. For example, going from (true, "A", "S1") to
                // (true, "A", "S2") updates the screen silently, while going to (false, "", "")
                // raises IsTranslationMode with false.
                if (_translationModeData.Item1 != value.Item1 || _translationModeData.Item2 != value.Item2 || _translationModeData.Item3 != value.Item3)
                {
                    var raiseEvent = false;
                    if (_translationModeData.Item1 != value.Item1)
                        raiseEvent = true;
                    // The new tuple is stored before the event is raised, so a handler that reads
                    // TranslationModeData during the event sees the new value rather than the old
                    // one.
                    _translationModeData = value;
                    if (raiseEvent)
                    {
                        WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs("IsTranslationMode", value.Item1));
                    }
                }
            }
        }

        /// <summary>
        /// Async id of the pending clear-errors request. TryClearActiveErrors resets it to -99
        /// before each request and then stores the id returned by ClearActiveErrors;
        /// OnUpdateAsyncMessageComplete signals _clearDone only for a completion whose id equals
        /// this field.
        /// </summary>
        private int _clearActiveErrorAsyncId = -99;

        /// <summary>
        /// Checks the required dependencies one at a time, so the ArgumentNullException names the
        /// first missing one. dataDirectory is also rejected when empty. After the fields are set
        /// it reads three temperature parameters and two machine counts, creates the executer, and
        /// registers the instance.
        /// </summary>
        public CommandManager(IApplicationManager applicationManager, IPrintManager printManager, IAlertManager alertManager, IParameterManager parameterManager,
            IPrinterConfigurationManager printerConfigurationManager, IMaterialManager materialManager, IErrorHandler errorHandler, IMaintenanceDataManager maintenanceDataManager,
            string dataDirectory, IWetWasteManager wetWasteManager, IPrinterMonitor printerMonitor, IPeripheralsManager peripheralsManager,
            IMrwManager mrwManager, IMachineConfiguration machineConfiguration, ISystemPowerManager systemPowerManager, IDiagnosticManager diagnosticManager,
            IBomgarApi bomgarApi)
        {
            if (applicationManager == null)
                throw new ArgumentNullException("applicationManager");

            if (printManager == null)
                throw new ArgumentNullException("printManager");

            if (alertManager == null)
                throw new ArgumentNullException("alertManager");

            if (parameterManager == null)
                throw new ArgumentNullException("parameterManager");

            if (printerConfigurationManager == null)
                throw new ArgumentNullException("printerConfigurationManager");

            if (materialManager == null)
                throw new ArgumentNullException("materialManager");

            if (errorHandler == null)
                throw new ArgumentNullException("errorHandler");

            if (maintenanceDataManager == null)
                throw new ArgumentNullException("maintenanceDataManager");

            if (wetWasteManager == null)
                throw new ArgumentNullException("wetWasteManager");

            if (string.IsNullOrEmpty(dataDirectory))
                throw new ArgumentNullException("dataDirectory");

            if (printerMonitor == null)
                throw new ArgumentNullException("printerMonitor");
            
            if (mrwManager == null)
                throw new ArgumentNullException("mrwManager");

            if (machineConfiguration == null)
                throw new ArgumentNullException("machineConfiguration");

            if (systemPowerManager == null)
                throw new ArgumentNullException("systemPowerManager");

            if (diagnosticManager == null)
                throw new ArgumentNullException("diagnosticManager");
            
            // create a wait handle
            _clearDone = new AutoResetEvent(false);


            _applicationManager = applicationManager;
            _printManager = printManager;
            _alertManager = alertManager;
            _diagnosticManager = diagnosticManager;
            // The throw expression makes the remote-session dependency required in the same way as
            // the explicit checks above, but it runs only at this point, after the wait handle has
            // been created.
            _bomgarApi = bomgarApi ?? throw new ArgumentNullException(nameof(bomgarApi));
            _parameterManager = parameterManager;
            _printerConfigurationManager = printerConfigurationManager;
            _materialManager = materialManager;
            _errorHandler = errorHandler;
            _maintenanceDataManager = maintenanceDataManager;
            _wetWasteManager = wetWasteManager;
            _dataDirectory = dataDirectory;
            _lock = new object();
            _printerMonitor = printerMonitor;
            _mrwManager = mrwManager;
            _machineConfiguration = machineConfiguration;
            _systemPowerManager = systemPowerManager;
            // The backing field starts as (false, null, null), so this assignment differs in the
            // second and third items and is stored, while the flag is unchanged and no event is
            // raised. Poll therefore reads empty strings, not nulls, before translation mode is
            // ever entered.
            TranslationModeData = (false, string.Empty, string.Empty);
            // Gives the fully qualified name of the type declaring this constructor. The same
            // string becomes the executer's name and the value of PrinterClientName.
            _registeredClassName = MethodBase.GetCurrentMethod().DeclaringType.FullName;
            // Passing NumOfQueues as an int creates exactly as many queues as there are real
            // entries in ManagerQueues, which is currently one.
            _managerExecuter = new ManagerExecuter((int)ManagerQueues.NumOfQueues, _registeredClassName);
            // The temperature parameters are read once here and kept. Changing them through
            // UpdateParameters later does not affect the cached values used by the thermistor
            // control loop and the print-block service data.
            _levelSenseMinBlockTempMillidegreesC = _parameterManager.GetIntegerValue(ParameterIDs.LEVEL_SENSE_MIN_BLOCK_TEMP_MILLIDEGCELSIUS); 
            _printBlockMillidegC = parameterManager.GetIntegerValue(ParameterIDs.PRINT_BLOCK_MILLIDEGC);
            _preheaterPrintSetpointMillidegC = parameterManager.GetIntegerValue(ParameterIDs.PREHEATER_PRINT_SETPOINT_MILLIDEGC);
            _headCount = _machineConfiguration.NumberOfHeads;
            _numChannels = _machineConfiguration.NumberOfChannels;
            _peripheralsManager = peripheralsManager;


            // Registration comes last, so the instance is added to InterfaceRepository under
            // ICommandHandler only after every field has been assigned.
            InterfaceRepository.Add(typeof(ICommandHandler), this);
        }

        /// <summary>
        /// Raised only by the TranslationModeData setter, with the property name
        /// "IsTranslationMode" and the new flag as the value.
        /// </summary>
        public event EventHandler<PropertyChangedWithValueEventArgs> WithValuePropertyChanged;

        /// <summary>
        /// Returns the same type name that was given to the executer, identifying this object when
        /// ErrorShutdown registers it with the printer's client list.
        /// </summary>
        public string PrinterClientName
        {
            get { return _registeredClassName; }
        }

        /// <summary>
        /// Maps each command type to the application states, and for some commands the pending user
        /// action, licensing or offline flag, in which it is accepted. State is read several times
        /// under _lock, but the lock only excludes other callers of this class and does not stop
        /// the application manager from changing state. An unlisted CommandType throws instead of
        /// returning false, so every new command type needs a case.
        /// </summary>
        public bool CanExecute(CommandType commandType)
        {
            lock (_lock)
            {
                bool canExecute;
                switch (commandType)
                {
                    // Commands that change the state from HotStandby state state
                    // -----------------------------------------------------------
                    case CommandType.PrepareForMaintenance:
                        {
                            // Entering a maintenance operation is allowed only from HotStandby,
                            // which is also the only state accepted for Play, BeginService and
                            // ExportData.
                            canExecute = (_applicationManager.State == ApplicationState.HotStandby);
                            break;
                        }

                    // Commands that can get executed only if user initiates with a button press
                    // ------------------------------------------------------------
                    case CommandType.GlobalButtonEvent:
                        {
                            // Button events are accepted in the seven listed idle, wizard, error
                            // and service states, and are rejected while printing or warming up.
                            canExecute = (_applicationManager.State == ApplicationState.HotStandby
                                          || _applicationManager.State == ApplicationState.SourceMatchDisplayScreens
                                          || _applicationManager.State == ApplicationState.ServiceIdle
                                          || _applicationManager.State == ApplicationState.ErrorScreen
                                          || _applicationManager.State == ApplicationState.MaintenanceWizard
                                          || _applicationManager.State == ApplicationState.JobWizard
                                          || _applicationManager.State == ApplicationState.ServiceBusy);
                            break;
                        }
                    case CommandType.Pause:
                        {
                            // Pause needs the printer to be online and the application to be in
                            // ContactUVCuring or PrintProcess. An offline printer blocks it even
                            // in those states.
                            canExecute = (!_printManager.PrinterOffline
                                          && (_applicationManager.State == ApplicationState.ContactUVCuring
                                          || _applicationManager.State == ApplicationState.PrintProcess));
                            break;
                        }
                    case CommandType.EmergencyStop:
                        {
                            // Emergency stop requires the research package licence as well as one
                            // of the active states. Poll reports the same licence flag as
                            // IsEmergencyStopAvailable, so the interface offer and this gate
                            // match.
                            canExecute = (_printManager.IsResearchPackageLicensed
                                            && (_applicationManager.State == ApplicationState.ContactUVCuring
                                                || _applicationManager.State == ApplicationState.PrintProcess
                                                || _applicationManager.State == ApplicationState.JobWizard
                                                || _applicationManager.State == ApplicationState.Padding
                                                || _applicationManager.State == ApplicationState.Printing
                                                || _applicationManager.State == ApplicationState.MaintenanceWizard
                                                || _applicationManager.State == ApplicationState.WCAWarmup));
                            
                            break;
                        }
                    case CommandType.Cancel:
                        {
                            // Cancel is refused whenever the printer is offline. Otherwise it is
                            // accepted in the listed states or in any state covered by
                            // CanAcceptMaintenenaceCommands. Cancel(true) skips this check
                            // entirely.
                            canExecute = (!_printManager.PrinterOffline
                                            && (_applicationManager.State == ApplicationState.PostPrintWizard
                                                || _applicationManager.State == ApplicationState.SourceMatchDisplayScreens
                                                || _applicationManager.State == ApplicationState.PrintProcess
                                                || _applicationManager.State == ApplicationState.ContactUVCuring
                                                || _applicationManager.State == ApplicationState.JobWizard
                                                || _applicationManager.State == ApplicationState.WarmingUp
                                                || _applicationManager.State == ApplicationState.Printing
                                                || _applicationManager.State == ApplicationState.WCAWarmup
                                                || _applicationManager.State == ApplicationState.ErrorsOnClear
                                                || _applicationManager.State == ApplicationState.UserDialog
                                                || CanAcceptMaintenenaceCommands()));

                            break;
                        }
                    case CommandType.Continue:
                        {
                            // The last clause sits outside every state condition, so a pending
                            // Continue user action allows the command in any state. For example,
                            // HotStandby with CurrentUserAction Continue returns true. The
                            // Acknowledge, ContinueOrCancel and ContinueOrSkip actions count only
                            // in maintenance-capable states.
                            canExecute = (_applicationManager.State == ApplicationState.WarmingUp
                                || _applicationManager.State == ApplicationState.PostPrintWizard
                                || _applicationManager.State == ApplicationState.SourceMatchDisplayScreens
                                || _applicationManager.State == ApplicationState.UserDialog
                                || _applicationManager.State == ApplicationState.ServiceIdle
                                || _applicationManager.State == ApplicationState.CooldownScreen
                                || (CanAcceptMaintenenaceCommands()
                                    && (_applicationManager.CurrentUserAction == UserAction.Acknowledge
                                        || _applicationManager.CurrentUserAction == UserAction.ContinueOrCancel
                                        || _applicationManager.CurrentUserAction == UserAction.ContinueOrSkip))
                                || _applicationManager.CurrentUserAction == UserAction.Continue);
                            break;
                        }
                    case CommandType.Yes:
                    case CommandType.No:
                        {
                            // Yes and No share one rule. UserDialog alone is enough; otherwise a
                            // Prompt user action is required in PostPrintWizard or a
                            // maintenance-capable state.
                            canExecute = (_applicationManager.State == ApplicationState.UserDialog
                                || ((_applicationManager.State == ApplicationState.PostPrintWizard || CanAcceptMaintenenaceCommands())
                                    && _applicationManager.CurrentUserAction == UserAction.Prompt));
                            break;
                        }
                    case CommandType.UserSelection:
                        {
                            // A list selection needs a List user action in PostPrintWizard or a
                            // maintenance-capable state, so SelectFromList is refused while no
                            // list is on screen.
                            canExecute = ((_applicationManager.State == ApplicationState.PostPrintWizard || CanAcceptMaintenenaceCommands())
                                && _applicationManager.CurrentUserAction == UserAction.List);
                            break;
                        }
                    case CommandType.UpdateParameters:
                        {
                            // Parameters can be updated freely in HotStandby and ServiceIdle, but
                            // during maintenance only when the pending user action is
                            // UpdatedParameters.
                            canExecute = (_applicationManager.State == ApplicationState.HotStandby
                                || _applicationManager.State == ApplicationState.ServiceIdle
                                || (CanAcceptMaintenenaceCommands()
                                    && _applicationManager.CurrentUserAction == UserAction.UpdatedParameters));
                            break;
                        }
                    case CommandType.SelectChannels:
                        {
                            // The four selection commands below share one pattern: a
                            // maintenance-capable state plus a user action of the same name. The
                            // input they carry is validated afterwards by ValidateInput.
                            canExecute = (CanAcceptMaintenenaceCommands()
                                && _applicationManager.CurrentUserAction == UserAction.SelectChannels);
                            break;
                        }
                    case CommandType.SelectHeads:
                        {
                            canExecute = (CanAcceptMaintenenaceCommands()
                                && _applicationManager.CurrentUserAction == UserAction.SelectHeads);
                            break;
                        }
                    case CommandType.SelectSingleChannel:
                        {
                            canExecute = (CanAcceptMaintenenaceCommands()
                                && _applicationManager.CurrentUserAction == UserAction.SelectSingleChannel);
                            break;
                        }
                    case CommandType.SelectSingleHead:
                        {
                            canExecute = (CanAcceptMaintenenaceCommands()
                                && _applicationManager.CurrentUserAction == UserAction.SelectSingleHead);
                            break;
                        }
                    case CommandType.LoopFromList:
                        {
                            canExecute = ((_applicationManager.State == ApplicationState.PostPrintWizard || CanAcceptMaintenenaceCommands())
                                && _applicationManager.CurrentUserAction == UserAction.LoopFromList);
                            break;
                        }
                    case CommandType.UpdateProperties:
                        {
                            canExecute = (CanAcceptMaintenenaceCommands() 
                                                        && _applicationManager.CurrentUserAction == UserAction.UpdateProperties);
                            break;
                        }
                    case CommandType.Play:
                    {
                        canExecute = (_applicationManager.State == ApplicationState.HotStandby);
                        break;
                    }
                    // Maintenance state commands Ignore
                    // -----------------------------------------------------------
                    case CommandType.BeginService:
                        {
                            canExecute = (_applicationManager.State == ApplicationState.HotStandby);
                            break;
                        }
                    // Commands available during service mode
                    case CommandType.EndService:
                    case CommandType.EnableFan:
                    case CommandType.MoveAxis:
                    case CommandType.HomeAxis:
                    case CommandType.DisableAxis:
                    case CommandType.EnableUv:
                    case CommandType.EnableWasteCure:
                    case CommandType.SetSSLedOn:
                    case CommandType.MoveWastePump:
                    case CommandType.PressvacPumpSpin:
                    case CommandType.SetPressvacValve:
                    case CommandType.EnablePressVac:
                    case CommandType.EnableInterlock:
                    case CommandType.SetHeaterSetpoints:
                    case CommandType.MoveMaterialPump:
                    case CommandType.SetRgbLed:
                    case CommandType.SpinAxis:
                    case CommandType.StopSpinAxis:
                    case CommandType.AbortSpinAxis:
                    case CommandType.WaitAxis:
                    case CommandType.EnableDisableThermistorControlLoop:
                    case CommandType.SetBlockAutofill:
                    case CommandType.SetFanSpeed:
                        {
                            // Direct hardware commands are accepted only in the ServiceIdle or
                            // ServiceBusy states; EndService shares this rule.
                            canExecute = CanAcceptServiceCommands();
                            break;
                        }
                    case CommandType.ValidatePassword:
                    {
                        // Password validation is gated to HotStandby and ServiceIdle, while
                        // ValidateSuperUserPassword below is always allowed.
                        canExecute = (_applicationManager.State == ApplicationState.HotStandby ||
                                      _applicationManager.State == ApplicationState.ServiceIdle);
                        break;
                    }
                    // Commands that can get executed anytime
                    case CommandType.ResumeJob:
                    case CommandType.ValidateSuperUserPassword:
                    case CommandType.ClearAlert:
                    case CommandType.ClearAllAlerts:
                    {
                        // These command types are accepted in every state.
                        canExecute = true;
                        break;
                    }
                    case CommandType.ExportData:
                    {
                        canExecute = (_applicationManager.State == ApplicationState.HotStandby);
                        break;
                    }
                    case CommandType.ErrorShutdown:
                    {
                        // ErrorShutdown repeats this same three-state list inline instead of
                        // calling CanExecute, so any change here needs to be mirrored there.
                        canExecute = (_applicationManager.State == ApplicationState.ErrorScreen ||
                                        _applicationManager.State == ApplicationState.HotStandby ||
                                        _applicationManager.State == ApplicationState.ServiceIdle);
                        break;
                    }

                    case CommandType.ErrorPowerDown:
                    {
                        // Power-down through this path is allowed only from the error screen,
                        // unlike ErrorShutdown, which also accepts HotStandby and ServiceIdle.
                        canExecute = (_applicationManager.State == ApplicationState.ErrorScreen);
                        break;
                    }
                    case CommandType.StartBitRound:
                    {
                        canExecute = (_applicationManager.State == ApplicationState.HotStandby ||
                                        _applicationManager.State == ApplicationState.ServiceIdle);
                        break;
                    }
                    default:
                        {
                            // Unknown command types are treated as a programming error and throw,
                            // not as a command that cannot execute.
                            throw new InvalidOperationException("Unexpected CommandType: " + commandType);
                        }
                }
                return canExecute;
            }
        }

        /// <summary>
        /// Checks the state first and the input second, so a bad state reports CommandCannotExecute
        /// even when the input is also invalid. The lock covers only the checks and the scheduling;
        /// the application manager's PrepareForMaintenance runs later on a pool thread, with -99 as
        /// its second argument.
        /// </summary>
        public ResponseCode PrepareForMaintenance(string maintenanceOperation)
        {
            lock (_lock)
            {
                if (!CanExecute(CommandType.PrepareForMaintenance))
                {
                    Logger.Log(LogLevel.Debug, "Cannot execute PrepareForMaintenance");
                    return ResponseCode.CommandCannotExecute;
                }

                if (!ValidateInput(maintenanceOperation, CommandType.PrepareForMaintenance))
                {
                    Logger.Log(LogLevel.Error, "Invalid input for PrepareForMaintenance : " + maintenanceOperation);
                    return ResponseCode.InvalidInput;
                }

                Logger.Log(LogLevel.Trace, "PrepareForMaintenance " + maintenanceOperation);

                // The continuation runs only when the task faults, logging the AggregateException
                // under the given caller name. The caller has already received Success by then and
                // is never told about the failure.
                Task.Run(() =>
                           {
                               _applicationManager.PrepareForMaintenance(maintenanceOperation, -99);
                           }).ContinueWith((t) => LogException(t.Exception, "PrepareForMaintenance"), TaskContinuationOptions.OnlyOnFaulted);


                return ResponseCode.Success;
            }
        }

        // Events get queued so here we are not raising events.
        public ResponseCode GlobalButtonEvent(ButtonAction action, string commandArgument = "")
        {
            lock (_lock)
            {
                if (!CanExecute(CommandType.GlobalButtonEvent))
                {
                    Logger.Log(LogLevel.Debug, "Cannot execute GlobalButtonEvent");
                    return ResponseCode.CommandCannotExecute;
                }

                Logger.Log(LogLevel.Trace, $"GlobalButtonEvent - {action}. Command argument - {commandArgument}");

                // commandArgument defaults to an empty string and is forwarded unchanged. The
                // trace log records both the action and the argument before the work is scheduled.
                Task.Run(() =>
                         {
                             _applicationManager.GlobalButtonEvent(action, commandArgument);
                         }).ContinueWith((t) => LogException(t.Exception, "GlobalButtonEvent"), TaskContinuationOptions.OnlyOnFaulted);


                return ResponseCode.Success;
            }
        }

		// Events get queued so here we are not raising events.
        public ResponseCode Pause()
        {
	        const string responseString = nameof(Pause);
			lock (_lock)
            
            {
                if (!CanExecute(CommandType.Pause))
                {
                    Logger.Log(LogLevel.Debug, $"Cannot execute {responseString}");
                    return ResponseCode.CommandCannotExecute;
                }

                // The press goes to both the local and the unified log before the work is
                // scheduled, so it is recorded even when the background Pause call later faults.
                Logger.Log(LogLevel.Trace, responseString);
                UnifiedLogger.Log(LogLevel.Trace, $"{responseString} pressed");
                Task.Run(() =>
                         {
							 _applicationManager.Pause();
                         }).ContinueWith((t) => LogException(t.Exception, responseString), TaskContinuationOptions.OnlyOnFaulted);


                return ResponseCode.Success;
            }
        }

        /// <summary>
        /// When stopJobFromStudio is true the CanExecute check is skipped, so the cancel is
        /// accepted in any application state and even while the printer is offline.
        /// </summary>
        public ResponseCode Cancel(bool stopJobFromStudio = false)
        {
	        const string responseString = nameof(Cancel);
			lock (_lock)
            {
                if (!stopJobFromStudio && !CanExecute(CommandType.Cancel))
                {
                    Logger.Log(LogLevel.Debug, $"Cannot execute {responseString}");
                    return ResponseCode.CommandCannotExecute;
                }

                Logger.Log(LogLevel.Trace, responseString);
                UnifiedLogger.Log(LogLevel.Trace, $"{responseString} pressed");
                // Both flags are set synchronously under the lock, before the background Cancel is
                // scheduled, so they are in place when it runs. A plain cancel stores false in
                // IsStopFromStudio, replacing any earlier true. GetWizardName also reads
                // CancelledByUser to decide whether to clear the wizard name.
                _applicationManager.CancelledByUser = true;
                Logger.Log(LogLevel.Trace, $"stopJobFromStudio = {stopJobFromStudio}");
                _printManager.IsStopFromStudio = stopJobFromStudio;
                Task.Run(() =>
                         {
							 _applicationManager.Cancel();
                         }).ContinueWith((t) => LogException(t.Exception, responseString), TaskContinuationOptions.OnlyOnFaulted);

                return ResponseCode.Success;
            }
        }

        public ResponseCode EmergencyStop()
        {
            const string responseString = nameof(EmergencyStop);
            lock (_lock)
            {
                if (!CanExecute(CommandType.EmergencyStop))
                {
                    Logger.Log(LogLevel.Debug, $"Cannot execute {responseString}");
                    return ResponseCode.CommandCannotExecute;
                }

                Logger.Log(LogLevel.Trace, responseString);
                UnifiedLogger.Log(LogLevel.Trace, $"{responseString} pressed");
                // Emergency stop uses its own application manager call rather than a user
                // response. As with the other commands, Success only means the call was scheduled.
                Task.Run(() =>
                         {
                             _applicationManager.EmergencyStop();
                         }).ContinueWith((t) => LogException(t.Exception, responseString), TaskContinuationOptions.OnlyOnFaulted);


                return ResponseCode.Success;
            }
        }

        public ResponseCode Continue()
        {
			const string responseString = nameof(Continue);
			lock (_lock)
            {
                if (!CanExecute(CommandType.Continue))
                {
                    Logger.Log(LogLevel.Debug, $"Cannot execute {responseString}");
                    return ResponseCode.CommandCannotExecute;
                }

                Logger.Log(LogLevel.Trace, responseString);
                UnifiedLogger.Log(LogLevel.Trace, $"{responseString} pressed");
                // Continue, Yes, No and Play all reach the application manager through
                // HandleUserResponse with a null payload, differing only in the UserResponse
                // value. The fault log names the response so failures can be told apart.
                Task.Run(() =>
                            {
                                _applicationManager.HandleUserResponse(UserResponse.Continue, null);
                            }).ContinueWith((t) => LogException(t.Exception, $"HandleUserResponse({responseString})"), TaskContinuationOptions.OnlyOnFaulted);

                return ResponseCode.Success;
            }
        }

        public ResponseCode Yes()
        {
	        const string responseString = nameof(Yes);
            lock (_lock)
            {
                if (!CanExecute(CommandType.Yes))
                {
                    Logger.Log(LogLevel.Debug, $"Cannot execute '{responseString}'");
                    return ResponseCode.CommandCannotExecute;
                }

                Logger.Log(LogLevel.Trace, responseString);
                UnifiedLogger.Log(LogLevel.Trace, $"User response {responseString}");
                Task.Run(() =>
                            {
                                _applicationManager.HandleUserResponse(UserResponse.Yes, null);
                            }).ContinueWith((t) => LogException(t.Exception, $"HandleUserResponse({responseString})"), TaskContinuationOptions.OnlyOnFaulted);

                return ResponseCode.Success;
            }
        }

        public ResponseCode Play()
        {
            const string responseString = nameof(Play);
            lock (_lock)
            {
                // Play has its own CommandType gate, which accepts only HotStandby, but is
                // delivered as the UserResponse.Play value, not as a separate manager call.
                if (!CanExecute(CommandType.Play))
                {
                    Logger.Log(LogLevel.Debug, $"Cannot execute '{responseString}'");
                    return ResponseCode.CommandCannotExecute;
                }

                Logger.Log(LogLevel.Trace, responseString + " button pressed");
                UnifiedLogger.Log(LogLevel.Trace, responseString + " button pressed");
                Task.Run(() =>
                            {
                                _applicationManager.HandleUserResponse(UserResponse.Play, null);
                            }).ContinueWith((t) => LogException(t.Exception, $"HandleUserResponse({responseString})"), TaskContinuationOptions.OnlyOnFaulted);

                return ResponseCode.Success;
            }
        }

        public ResponseCode No()
        {
			const string responseString = nameof(No);
			lock (_lock)
            {
                if (!CanExecute(CommandType.No))
                {
                    Logger.Log(LogLevel.Debug, $"Cannot execute '{responseString}'");
                    return ResponseCode.CommandCannotExecute;
                }
                
                Logger.Log(LogLevel.Trace, responseString);
                UnifiedLogger.Log(LogLevel.Trace, $"User response {responseString}");
                Task.Run(() =>
                            {
                                _applicationManager.HandleUserResponse(UserResponse.No, null);
                            }).ContinueWith((t) => LogException(t.Exception, $"HandleUserResponse({responseString})"), TaskContinuationOptions.OnlyOnFaulted);

                return ResponseCode.Success;
            }
        }

        public ResponseCode SelectFromList(string selection)
        {
			const string methodName = nameof(SelectFromList);
            lock (_lock)
            {
                if (!CanExecute(CommandType.UserSelection))
                {
                    Logger.Log(LogLevel.Debug, "Cannot execute " + methodName);
                    return ResponseCode.CommandCannotExecute;
                }

                
                // Null or empty selections are rejected only after the state gate, so in a wrong
                // state the caller gets CommandCannotExecute rather than InvalidInput.
                if (string.IsNullOrEmpty(selection))
                {
                    Logger.Log(LogLevel.Debug, "Cannot execute UserSelection");
                    return ResponseCode.InvalidInput;
                }

                Logger.Log(LogLevel.Trace, "UserSelection");
                UnifiedLogger.Log(LogLevel.Trace, $"UserSelection {selection}");
                // The wizard selection event is raised synchronously under the lock, before the
                // background HandleUserResponse, so listeners see it even when the scheduled call
                // later faults.
                _maintenanceDataManager.RaiseWizardUserSelection(selection);
                Task.Run(() =>
                         {
                             _applicationManager.HandleUserResponse(UserResponse.SelectFromList, selection);
                         }).ContinueWith((t) => LogException(t.Exception, $"SelectFromList({selection})"), TaskContinuationOptions.OnlyOnFaulted);

                return ResponseCode.Success;
            }
        }

        public ResponseCode LoopFromList(string[] selections)
        {
             const string methodName = nameof(LoopFromList);
            lock (_lock)
            {
                if (!CanExecute(CommandType.LoopFromList))
                {
                    Logger.Log(LogLevel.Debug, $"Cannot execute {methodName}");
                    return ResponseCode.CommandCannotExecute;
                }

                // One null or empty entry rejects the whole batch. An empty array passes, because
                // Any finds no match, and is forwarded as it is.
                if (selections.Any(string.IsNullOrEmpty))
                {
                    Logger.Log(LogLevel.Debug, $"Cannot execute {methodName}: one or more selections are empty or null.");
                    return ResponseCode.InvalidInput;
                }

                Logger.Log(LogLevel.Trace, $"LoopFromList selections");
                // Joined once and reused by both the unified log and the fault message; for
                // example {"A", "B"} becomes "A, B".
                var allSelections = string.Join(", ", selections);
                UnifiedLogger.Log(LogLevel.Trace, $"LoopFromList selections: {allSelections}");
                Task.Run(() =>
                {
                    _applicationManager.HandleUserResponse(UserResponse.LoopFromList, selections);
                }).ContinueWith((t) => LogException(t.Exception, $"LoopFromList({allSelections})"), TaskContinuationOptions.OnlyOnFaulted);

                return ResponseCode.Success;
            }
        }
        
        public ResponseCode UpdateParameters(IParameterValue[] parameterValues)
        {
            const string responseString = nameof(UpdateParameters);
            lock (_lock)
            {
                if (!CanExecute(CommandType.UpdateParameters))
                {
                    Logger.Log(LogLevel.Debug, $"Cannot execute {responseString}");
                    return ResponseCode.CommandCannotExecute;
                }

                Logger.Log(LogLevel.Trace, responseString);
                // The parameter array is forwarded to HandleUserResponse without any checks here;
                // only the state gate applies.
                Task.Run(() =>
                         {
                             _applicationManager.HandleUserResponse(UserResponse.UpdateParameters, parameterValues);
                         }).ContinueWith((t) => LogException(t.Exception, responseString), TaskContinuationOptions.OnlyOnFaulted);

                return ResponseCode.Success;
            }
        }

        public ResponseCode UpdateProperties(IPropertyValue[] propertyValues)
        {
	        const string responseString = nameof(UpdateParameters);
			lock (_lock)
            {
                if (!CanExecute(CommandType.UpdateProperties))
                {
                    Logger.Log(LogLevel.Debug, $"Cannot execute {responseString}");
                    return ResponseCode.CommandCannotExecute;
                }

                Logger.Log(LogLevel.Trace, $"UpdateProperties ");
                // Gated on the UpdateProperties command type. The property values are forwarded to
                // the application manager without being examined here.
                Task.Run(() =>
                         {
							_applicationManager.HandleUserResponse(UserResponse.UpdateProperties, propertyValues);
                         }).ContinueWith((t) => LogException(t.Exception, "UpdateProperties"), TaskContinuationOptions.OnlyOnFaulted);

                return ResponseCode.Success;
            }
        }

        public ResponseCode SelectChannels(bool[] selectedChannels)
        {
			const string responseString = nameof(SelectChannels);
			lock (_lock)
            {
                if (!CanExecute(CommandType.SelectChannels))
                {
                    Logger.Log(LogLevel.Debug, $"Cannot execute {responseString}");
                    return ResponseCode.CommandCannotExecute;
                }

                // The array must have exactly one flag per machine channel; a null array or a
                // wrong length returns InvalidInput before anything is logged or scheduled.
                if (!ValidateInput(selectedChannels, CommandType.SelectChannels))
                {
                    Logger.Log(LogLevel.Error, $"Invalid input for {responseString}");
                    return ResponseCode.InvalidInput;
                }

                Logger.Log(LogLevel.Trace, responseString);
                // Starting from a null seed, each flag adds " 1" or " 0", so {true, false, true}
                // becomes " 1 0 1" with a leading space. The string is only used for the unified
                // log.
                var allSelections = selectedChannels.Aggregate<bool, string>(null, (current, channel) => current + (channel ? " 1" : " 0"));
                UnifiedLogger.Log(LogLevel.Trace, $"User {responseString} {allSelections}");
                Task.Run(() =>
                         {
							 _applicationManager.HandleUserResponse(UserResponse.SelectChannels, selectedChannels);
                         }).ContinueWith((t) => LogException(t.Exception, responseString), TaskContinuationOptions.OnlyOnFaulted);


                return ResponseCode.Success;
            }
        }

        public ResponseCode SelectHeads(bool[] selectedHeads)
        {
			const string responseString = nameof(SelectHeads);
			lock (_lock)
            {
                if (!CanExecute(CommandType.SelectHeads))
                {
                    Logger.Log(LogLevel.Debug, $"Cannot execute {responseString}");
                    return ResponseCode.CommandCannotExecute;
                }

                // Same check as SelectChannels but against the head count: the array length must
                // equal _headCount.
                if (!ValidateInput(selectedHeads, CommandType.SelectHeads))
                {
                    Logger.Log(LogLevel.Error, $"Invalid input for {responseString}");
                    return ResponseCode.InvalidInput;
                }

                Logger.Log(LogLevel.Trace, responseString);
                string allSelections = selectedHeads.Aggregate<bool, string>(null, (current, channel) => current + (channel ? " 1" : " 0"));
                UnifiedLogger.Log(LogLevel.Trace, $"User {responseString} {allSelections}");
                Task.Run(() =>
                         {
							 _applicationManager.HandleUserResponse(UserResponse.SelectHeads, selectedHeads);
                         }).ContinueWith((t) => LogException(t.Exception, "SelectHeads"), TaskContinuationOptions.OnlyOnFaulted);


                return ResponseCode.Success;
            }
        }

        public ResponseCode SelectSingleChannel(int selectedChannelIndex)
        {
			const string responseString = nameof(SelectSingleChannel);
			lock (_lock)
            {
                if (!CanExecute(CommandType.SelectSingleChannel))
                {
                    Logger.Log(LogLevel.Debug, $"Cannot execute {responseString}");
                    return ResponseCode.CommandCannotExecute;
                }

                // The index must fall in 0 to channel count minus 1; with four channels, 3 is
                // accepted and 4 or -1 return InvalidInput.
                if (!ValidateInput(selectedChannelIndex, CommandType.SelectSingleChannel))
                {
                    Logger.Log(LogLevel.Error, "Invalid input for SelectSingleChannel");
                    return ResponseCode.InvalidInput;
                }

                Logger.Log(LogLevel.Trace, "SelectSingleChannel");
                UnifiedLogger.Log(LogLevel.Trace, $"User {responseString} {selectedChannelIndex}");
                Task.Run(() =>
                         {
							 _applicationManager.HandleUserResponse(UserResponse.SelectSingleChannel, selectedChannelIndex);
                         }).ContinueWith((t) => LogException(t.Exception, responseString), TaskContinuationOptions.OnlyOnFaulted);


                return ResponseCode.Success;
            }
        }

        public ResponseCode SelectSingleHead(int selectedHeadIndex)
        {
			const string responseString = nameof(SelectSingleHead);
			lock (_lock)
            {
                if (!CanExecute(CommandType.SelectSingleHead))
                {
                    Logger.Log(LogLevel.Debug, "Cannot execute SelectSingleHead");
                    return ResponseCode.CommandCannotExecute;
                }

                // The index must fall in 0 to head count minus 1. The check uses the head count
                // cached at construction.
                if (!ValidateInput(selectedHeadIndex, CommandType.SelectSingleHead))
                {
                    Logger.Log(LogLevel.Error, "Invalid input for SelectSingleHead");
                    return ResponseCode.InvalidInput;
                }

                Logger.Log(LogLevel.Trace, responseString);
                UnifiedLogger.Log(LogLevel.Trace, $"SelectSingleHead {selectedHeadIndex}");
                Task.Run(() =>
                         {
							 _applicationManager.HandleUserResponse(UserResponse.SelectSingleHead, selectedHeadIndex);
                         }).ContinueWith((t) => LogException(t.Exception, responseString), TaskContinuationOptions.OnlyOnFaulted);


                return ResponseCode.Success;
            }
        }

        /// <summary>
        /// Passes a snapshot factory to the application manager's CallPrinterStatePoll, which
        /// decides when it runs. Building a snapshot has side effects: GetWizardName can clear the
        /// stored wizard name. The snapshot also calls several query helpers, so a poll touches
        /// printer, print, material and alert managers.
        /// </summary>
        public IPrinterState Poll()
        {
			return _applicationManager.CallPrinterStatePoll((() =>
            {
                // Computed before the snapshot object is built, so any clearing of the stored
                // wizard name happens before the fields below are read.
                var wizardName = GetWizardName();
                string operationAliasName = GetCurrentOperationAlias();
                // The tuple is copied once, so every translation override in one snapshot comes
                // from the same value, even if translation mode is toggled during the poll.
                var translationModeData = TranslationModeData;
                //NOTE: when adding/removing anything from the poll structure, remember to update the equals operator for SharedPrinterState
                var state = _applicationManager != null
                    && _materialManager != null
                    ? new PrinterState
                    {
                        UserPrompt = _applicationManager.UserPrompt,
                        ApplicationState = _applicationManager.State,
                        SystemState = _applicationManager.SystemState,
                        AcknowledgementRequired = _applicationManager.CurrentUserAction,
                        SelectFromList = _applicationManager?.SelectFromList,
                        LoopFromList = _applicationManager?.LoopFromList,
                        UpdateParameters = _applicationManager?.UpdateParameters,
                        UpdateProperties = _applicationManager?.UpdateProperties,
                        MaintenanceOperationData = _applicationManager?.UpdateMaintenanceOperationData,
                        MaintenanceSequence = translationModeData.Item1 ? translationModeData.Item2 : _applicationManager?.CurrentMaintenanceSequenceForUI,
                        CurrentOperation = _applicationManager.CurrentOperation?.Primitive.ToString(),
                        CurrentOperationAlias = translationModeData.Item1 ? translationModeData.Item3 : operationAliasName,
                        Alerts = _alertManager.CurrentAlerts,
                        CurrentPrintJob = _printManager.PrintJob,
                        ResumeStudioJob = _printManager.ResumeStudioJob,
                        StopWizard = translationModeData.Item1 ? StopWizard.None : _applicationManager.StopWizard,
                        IsLastOperation = _applicationManager.IsLastOperation,
                        WizardName = translationModeData.Item1 ? translationModeData.Item2 : wizardName,
                        PrintHeadsSetTemperature = GetPrintHeadsSetTemperature(),
                        PrintHeadsAverageTemperature = GetPrintHeadsAverageTemperature(),
                        IsInstallerReady = _applicationManager.IsInstallerReady,
                        IsUsbInstallerReady = _applicationManager.IsUsbInstallerReady,
                        ShowLowerPlatterPositionWarning = _printManager.IsOriginalPreprintPlatterPositionChanged,
                        IsTrayHeightAdjustmentWizardEnable = _printManager.IsResearchPackageLicensed || _printManager.IsOriginalPreprintPlatterPositionChanged,
                        IsEmergencyStopAvailable = _printManager.IsResearchPackageLicensed,
                        FirmwareUpdateProgressIndex = _applicationManager.FirmwareUpdateProgressIndex,
                        PrintingPreconditionsMask = _printManager.PrintingPreconditionsMask,
                        PrintingPreconditionsNeededMaterial = _materialManager.NeededAmountForWizard / 1000, // converted to milliliter
                        CancelDisabled = _applicationManager.CancelDisabled,
                        UserPromptArgs = _applicationManager.UserPromptArgs,
                        IsCycloneInitialized = _applicationManager.IsCycloneInitialized,
                        CurrentWorkingMode = (int)_materialManager.UserWorkingMode,
                        VirtualChannelAssociations = _materialManager.GetVirtualChannelAssociations(),
						ServicePasswordToken = _applicationManager.GetSuperUserPasswordToken(),
                        GenericPercentComplete = _applicationManager.GenericPercentComplete,
                        GenericSecondsLeft = _applicationManager.GenericEta < DateTime.Now ? -1 : (int)Math.Ceiling((_applicationManager.GenericEta - DateTime.Now).TotalSeconds),
                        GenericEstimatedEndTime = _applicationManager.GenericEta < DateTime.Now ? string.Empty : _applicationManager.GenericEta.ToString("o"),
                        IsTranslationMode = translationModeData.Item1,
                        IsBitRunning = _applicationManager.IsBitRunning,
                    }
                    : new PrinterState();
                
                // In the snapshot, GenericSecondsLeft is -1 and GenericEstimatedEndTime is empty
                // once the ETA is in the past. Otherwise the seconds are rounded up, so an ETA 2.3
                // s ahead reports 3, and the end time uses the round-trip "o" format.
                return state;
            }));
        }
        
        /// <summary>
        /// workingMode and preset are cast straight to their enum types, so an out-of-range integer
        /// becomes an undefined enum value and is not rejected here. The material manager's
        /// currently supported modes are added to the caller's arguments.
        /// </summary>
        public IMrwSelectionEvaluation EvaluateMrwSelection(int workingMode, int[] materials,
            int preset, bool mrwWithoutFlush, string currentUserLevel, bool partialMrw)
        {
            return _mrwManager
                .EvaluateMrwConfiguration((WorkingMode)workingMode, materials,
                (IntendedMrwPreset)preset, _materialManager.CurrentSupportedModes, mrwWithoutFlush, currentUserLevel, partialMrw);
        }

        public IMrwPresetsConfiguration GetPresetsConfiguration()
        {
            return _mrwManager.GetMrwPresetsConfiguration();
        }

        public IInstallerVersionInfo[] GetInstallerVersionsInfo()
        {
            return _applicationManager.GetInstallerVersionsInfo();
        }
        public IInstallerVersionInfo[] GetUsbInstallerVersionsInfo()
        {
            return _applicationManager.GetUsbInstallerVersionsInfo();
        }
        
        /// <summary>
        /// While the print manager is ready for the next job, that status name stands in as the
        /// alias. Otherwise the current operation's alias is used, or null when there is no current
        /// operation.
        /// </summary>
        private string GetCurrentOperationAlias()
        {
            return _printManager.Status == PrintManagerStatus.READY_FOR_NEXT_JOB
                ? PrintManagerStatus.READY_FOR_NEXT_JOB.ToString()
                : _applicationManager.CurrentOperation?.Alias;
        }

        /// <summary>
        /// Returns null when the printer, its block-heater list or the list's entries are missing.
        /// Otherwise only the first block heater's set temperature is reported, converted to an
        /// integer.
        /// </summary>
        private int? GetPrintHeadsSetTemperature()
        {
            if (_printManager.Printer?.BlockHeaters == null ||
                _printManager.Printer?.BlockHeaters.Count == 0)
                return null;
           
            return Convert.ToInt32(_printManager.Printer.BlockHeaters[0].SetTemperature);
        }

        /// <summary>
        /// Averages the current heater temperature over all printheads; for example, 60, 61 and 62
        /// give 61. Returns null when there is no printer, no printhead list, or the list is empty.
        /// </summary>
        private int? GetPrintHeadsAverageTemperature()
        {
            if (_printManager.Printer?.Printheads == null ||
                _printManager.Printer?.Printheads.Count == 0)
                return null;

            // Locks the printheads collection itself, so the average is not taken while other code
            // that locks the same list is using it.
            lock (_printManager.Printer.Printheads)
            {
                var temp = _printManager.Printer.Printheads.Average(
                    printhead => printhead.Heater.CurrentTemperature);
                return Convert.ToInt32(temp);
            }
        }

        /// <summary>
        /// Returns the wizard name only while a wizard is mid-flow, meaning the operation is not
        /// the last one and the state is not ErrorScreen, HotStandby, MaintenanceWizard or
        /// ErrorsOnClear. At the end screen, or when the operation is last, cancelled by the user,
        /// or in MaintenanceWizard or ErrorScreen, the stored name is also cleared. HotStandby or
        /// ErrorsOnClear without those flags return empty but keep the stored name.
        /// </summary>
        private string GetWizardName()
        {
            var wizardName = string.Empty;
            if (_applicationManager?.WizardName != null)
            {
                if (!_applicationManager.IsLastOperation
                    && _applicationManager.State != ApplicationState.ErrorScreen
                    && _applicationManager.State != ApplicationState.HotStandby
                    && _applicationManager.State != ApplicationState.MaintenanceWizard
                    && _applicationManager.State != ApplicationState.ErrorsOnClear)
                {
                    // Reaching the "WizardEndScreen" prompt clears the stored name as well as the
                    // returned one, so later polls keep reporting empty until a new name is set.
                    if ((_applicationManager.UserPrompt != null)
                        && (_applicationManager.UserPrompt == "WizardEndScreen"))
                        _applicationManager.WizardName = wizardName = string.Empty;
                    else
                        wizardName = _applicationManager?.WizardName;
                }
                else if (_applicationManager.IsLastOperation
                          || _applicationManager.CancelledByUser
                          || _applicationManager.State == ApplicationState.MaintenanceWizard
                          || _applicationManager.State == ApplicationState.ErrorScreen)
                    _applicationManager.WizardName = wizardName = string.Empty;
            }

            return wizardName;
        }

        public IConfiguration GetConfiguration()
        {
            return _printerConfigurationManager.GetConfiguration();
        }

        public IPrinterSystemData GetPrinterIp()
        {
            return _printerConfigurationManager.GetPrinterIpData();
        }

        public ICartridgesInfo GetCartridgeInfo()
        {
            return _materialManager.GetCartridgeInfoForQt();
        }

        public IChannelsForQt GetChannelsInfo()
        {
            return _materialManager.GetChannelsInfoForQt();
        }
        
        public IWetWasteInfo GetWetWasteInfo()
        {
            return _wetWasteManager.GetWetWasteInfo();
        }

        /// <summary>
        /// This function is called by the Qt GUI to update its maintenance history.
        /// </summary>
        public IMaintenanceInfo[] GetMaintenanceHistory()
        {
            return _printerMonitor.CurrentMaintenanceInfo;
        }
        
        /// <summary>
        /// If any reading throws, the exception is logged and the default ServiceControlData
        /// created above is returned. Because the initializer assigns the variable only after every
        /// getter has finished, a partly filled object is never returned.
        /// </summary>
        public IServiceControlData GetServiceControlData()
        {
            var serviceControlData = new ServiceControlData();
            
            try
            {
                // The getters run in the order written. The linear axes report limits and range,
                // while the rotational axes, theta and roller, report only motion and speed.
                serviceControlData = new ServiceControlData
                {
                    RAxis = GetLinearAxisData(Axis.HEAD_R),
                    ZAxis = GetZAxisData(),
                    UvAxis = GetLinearAxisData(Axis.UV_R),
                    ServiceStationAxis = GetLinearAxisData(Axis.SERVICE_STATION),
                    ThetaAxis = GetRotationalAxisData(Axis.THETA),
                    RollerAxis = GetRotationalAxisData(Axis.ROLLER),
                    MainUv = GetMainUvLampData(),
                    SsLed = GetSsLedData(),
                    Doors = GetDoorData(),
                    WasteCuring = GetWasteCuringData(),
                    Environment = GetEnvironmentData(),
                    PressVac = GetPressVacData(),
                    PrintBlock = GetPrintBlockData(),
                    Fans = GetFanData(),
                    RgbLedStrips = GetRgbLedStripData(),
                    WetWastePumps = GetWetWastePumpsData(),
                    MaterialsPumpsStatuses = GetMaterialsPumpsStatuses(),
                    CabinetFloodOk = GetCabinetFloodData(),
                    PurgeUnitInPlace = GetPurgeUnitData()
                };
            }
            catch (Exception e)
            {
                Logger.Log(LogLevel.Error, "Exception thrown inside GetServiceControlData");
                Logger.Log(e);
            }
            
            return serviceControlData;
        }

        /// <summary>
        /// Maps the application manager's boolean result to Success or Failure. CanExecute lists
        /// this command as always allowed, and this method applies no state gate at all.
        /// </summary>
        public ResponseCode ValidateSuperUserPassword(string signedPassword)
        {
            var response = _applicationManager.ValidateSuperUserPassword(signedPassword)
                ? ResponseCode.Success
                : ResponseCode.Failure;
            return response;
        }

		/// <summary>
		/// The same token is also placed in every Poll snapshot as ServicePasswordToken.
		/// </summary>
		public string GetSuperUserPasswordToken()
		{
			return _applicationManager.GetSuperUserPasswordToken();
		}

		public IParameter GetParameter(ParameterIDs parameterType)
        {
            return _applicationManager.GetParameter(parameterType);
        }

        public IParameterValue GetParameterValue(ParameterIDs parameterType)
        {
		    return _applicationManager.GetParameterValue(parameterType);
        }

        public IParameter[] GetParameters()
        {
            return _applicationManager.GetParameters();
        }

        public ICounter[] GetCounters()
        {
            return _applicationManager.GetCounters();
        }

        /// <summary>
        /// The name must match a CounterIDs member exactly; Enum.Parse is case-sensitive here and
        /// throws ArgumentException for an unknown name. A parsed id with no counter returns
        /// Failure, and otherwise the counter is reset as a one-element array.
        /// </summary>
        public ResponseCode ResetCounter(string counterName)
        {
            var counter = _parameterManager.GetCounter((CounterIDs) Enum.Parse(typeof (CounterIDs), counterName));
            if (counter == null)
                return ResponseCode.Failure;
            return _applicationManager.ResetCounters(new[] {counter});
        }

        public ICalibrationData[] GetCalibrationValues()
        {
            return _applicationManager.GetCalibrationValues();
        }

        /// <summary>
        /// Unlike the other parameter calls, which go through the application manager, this one
        /// goes straight to the parameter manager and returns its response code.
        /// </summary>
        public ResponseCode UpdatePrintHeadVppValues(string name, float[] printHeadVppArr)
        {
            return _parameterManager.UpdatePrintHeadVppValues(name, printHeadVppArr);
        }
        public IParameterValue[] GetParameterValues()
        {
            return _applicationManager.GetParameterValues();
        }

        public IParameter[] GetParametersByCategory(Category category)
        {
            return _applicationManager.GetParameters(category);
        }

        public IParameter[] GetParametersBySubcategory(Category category, SubCategory subCategory)
        {
            return _applicationManager.GetParameters(category, subCategory);
        }

        public IParameterValue[] GetParameterValuesByCategory(Category category)
        {
            return _applicationManager.GetParameterValues(category);
        }

        public IParameterValue[] GetParameterValuesBySubcategory(Category category, SubCategory subCategory)
        {
            return _applicationManager.GetParameterValues(category, subCategory);
        }

        public string GetUsbDrive()
        {
            return _peripheralsManager.UsbDrive;
        }

        /// <summary>
        /// Runs synchronously in three steps: it sets the maintenance-service flag, puts the print
        /// manager into service, and then moves the application into maintenance state. The result
        /// reflects only the last step, so the earlier changes stay in place when it returns
        /// Failure.
        /// </summary>
        public ResponseCode BeginService()
        {
            Logger.Log(LogLevel.Trace, "Received BeginService command");
            _printManager.MaintenanceManager.IsRunningMaintenanceService = true;
            _printManager.EnterService();
            return _applicationManager.EnterMaintenanceState() ? ResponseCode.Success : ResponseCode.Failure;
        }

        public ResponseCode EndService()
        {
            // Leaves service on the print manager before leaving the application's maintenance
            // state; the result reflects only the second call.
            _printManager.LeaveService();
            return _applicationManager.LeaveMaintenanceState() ? ResponseCode.Success : ResponseCode.Failure;
        }

        /// <summary>
        /// Non-linear axes return InvalidInput before the switch. MoveAxisAsync's return value
        /// counts as Success only when positive. The final throw is reached only if IsLinearAxis
        /// and this switch list come to disagree.
        /// </summary>
        public ResponseCode MoveAxis(Axis axis, float location, int speed)
        {
            if (!IsLinearAxis(axis))
                return ResponseCode.InvalidInput;

            switch (axis)
            {
                case Axis.PLATTER_Z:
                case Axis.HEAD_R:
                case Axis.UV_R:
                case Axis.SERVICE_STATION:
                    return _printManager.Printer.MoveAxisAsync(axis, location, speed) > 0 ? ResponseCode.Success : ResponseCode.Failure;
            }
            throw new InvalidOperationException("Cannot move axis " + axis);
        }

        public ResponseCode SpinAxis(Axis axis, float rps)
        {
            // Rejects any speed whose magnitude is under 0.0001 revolutions per second, so zero
            // and values such as 0.00005 are refused. Negative speeds such as -1.5 pass.
            if (!IsRotationalAxis(axis) || Math.Abs(rps) < 0.0001)
                return ResponseCode.InvalidInput;

            switch (axis)
            {
                case Axis.ROLLER:
                case Axis.THETA:
                    return _printManager.Printer.SpinAxisAsync(axis, rps) > 0 ? ResponseCode.Success : ResponseCode.Failure;
            }
            throw new InvalidOperationException("Cannot spin axis " + axis);
        }

        public ResponseCode StopSpinAxis(Axis axis)
        {
            // StopSpinAxis, AbortSpinAxis and WaitAxis share SpinAxis's pattern: rotational axes
            // only, with Success when the printer call returns a positive value.
            if (!IsRotationalAxis(axis))
                return ResponseCode.InvalidInput;

            switch (axis)
            {
                case Axis.ROLLER:
                case Axis.THETA:
                    return _printManager.Printer.StopSpinAxisAsync(axis) > 0 ? ResponseCode.Success : ResponseCode.Failure;
            }
            throw new InvalidOperationException("Cannot stop spinning axis " + axis);
        }

        public ResponseCode AbortSpinAxis(Axis axis)
        {
            if (!IsRotationalAxis(axis))
                return ResponseCode.InvalidInput;

            switch (axis)
            {
                case Axis.ROLLER:
                case Axis.THETA:
                    return _printManager.Printer.AbortSpinAxisAsync(axis) > 0 ? ResponseCode.Success : ResponseCode.Failure;
            }
            throw new InvalidOperationException("Cannot abort spinning axis " + axis);
        }

        public ResponseCode WaitAxis(Axis axis)
        {
            if (!IsRotationalAxis(axis))
                return ResponseCode.InvalidInput;

            switch (axis)
            {
                case Axis.ROLLER:
                case Axis.THETA:
                    return _printManager.Printer.WaitAxisAsync(axis) > 0 ? ResponseCode.Success : ResponseCode.Failure;
            }
            throw new InvalidOperationException("Cannot wait spinning axis " + axis);
        }

        /// <summary>
        /// Homing accepts all six axes with no pre-check, so an unsupported axis throws
        /// InvalidOperationException rather than returning InvalidInput.
        /// </summary>
        public ResponseCode HomeAxis(Axis axis)
        {
            switch (axis)
            {
                case Axis.PLATTER_Z:
                case Axis.HEAD_R:
                case Axis.UV_R:
                case Axis.ROLLER:
                case Axis.THETA:
                case Axis.SERVICE_STATION:
                    return _printManager.Printer.InitAxisAsync(axis) > 0 ? ResponseCode.Success : ResponseCode.Failure;
            }
            throw new InvalidOperationException("Cannot home axis " + axis);
        }

        public ResponseCode DisableAxis(Axis axis)
        {
            // DisableAxis and the simple hardware setters below forward their arguments unchanged
            // and report Success unconditionally; no range checking is done in this class.
            _printManager.Printer.DisableAxis(axis);
            return ResponseCode.Success;
        }

        public ResponseCode EnableUv(int intensity)
        {
            _printManager.Printer.SetMainUvIntensity(intensity);
            return ResponseCode.Success;
        }

        public ResponseCode SetSSLedOn(bool on)
        {
            _printManager.Printer.ServiceStationLed(on);
            return ResponseCode.Success;
        }

        public ResponseCode EnableWasteCure(int sideDuty, int topDuty)
        {
            _printManager.Printer.SetWasteCuringDuty(sideDuty, topDuty);
            return ResponseCode.Success;
        }

        public ResponseCode MoveWastePump(int pumpId, int speed)
        {
            // The caller's pump id is turned into the printer's waste-pump index; -1 means the id
            // is not a defined WastePumpIds value, and the pump is not moved.
            var fwPumpId = WastePumpId2FwWastePumpId(pumpId);
            if (fwPumpId == -1)
            {
                Logger.Log(LogLevel.Error, $"Error in MoveWastePump: passed wrong waste pump id {pumpId}. Ignore...");
                return ResponseCode.Failure;
            }

            _printManager.Printer.MovePump(fwPumpId, speed);
            return ResponseCode.Success;
        }

        private int WastePumpId2FwWastePumpId(int pumpId)
        {
            var fwPumpId = -1;
            // The Enum.IsDefined guard means the switch below only sees defined values. An id that
            // passes the guard but has no case would still return -1.
            if (!Enum.IsDefined(typeof(WastePumpIds), pumpId))
            {
                Logger.Log(LogLevel.Error, $"Error: passed wrong waste pump id {pumpId}. It should be in range [0-3].");
                return fwPumpId;
            }

            switch ((WastePumpIds)pumpId)
            {
                case WastePumpIds.RollerInner:
                    fwPumpId = (int)_printManager.Printer.GetWastePumpIndexFromPumpId(WetWasteAndMaterialPumpId.RollerInnerPump);
                    break;
                case WastePumpIds.RollerMiddle:
                    fwPumpId = (int)_printManager.Printer.GetWastePumpIndexFromPumpId(WetWasteAndMaterialPumpId.RollerMiddlePump);
                    break;
                case WastePumpIds.RollerOuter:
                    fwPumpId = (int)_printManager.Printer.GetWastePumpIndexFromPumpId(WetWasteAndMaterialPumpId.RollerOuterPump);
                    break;
                case WastePumpIds.ServiceStation:
                    fwPumpId = (int)_printManager.Printer.GetWastePumpIndexFromPumpId(WetWasteAndMaterialPumpId.ServiceStationPump);
                    break;
            }
            return fwPumpId;
        }

        public List<int> GetValidPumpIds()
        {
            var pumpIds = new List<int>();
            // Probes pump ids upward from 0 and stops at the first one that does not exist, so a
            // gap ends the list. If pumps 0, 1 and 3 exist but 2 does not, the result is {0, 1}.
            for (var pumpId = 0; _printManager.Printer.MaterialPumpExists(pumpId); pumpId++)
            {
                pumpIds.Add(pumpId);
            }
            return pumpIds;
        }

        public ResponseCode MoveMaterialPump(int pumpId, int speed)
        {
            // Material pump ids are passed to MovePump directly as printer indices, without the
            // mapping that MoveWastePump applies.
            if (!_printManager.Printer.MaterialPumpExists(pumpId))
            {
                Logger.Log(LogLevel.Error, $"Error: passed wrong waste pump id {pumpId}.");
                return ResponseCode.Failure;
            }

            _printManager.Printer.MovePump(pumpId, speed);
            return ResponseCode.Success;
        }

        public ResponseCode PressvacPumpSpin(float rps)
        {
            _printManager.Printer.PressvacPumpSpin(rps);
            return ResponseCode.Success;
        }

        public ResponseCode SetPressvacValve(int valveIndex, bool on)
        {
            _printManager.Printer.PressvacSetValve(valveIndex, on);
            return ResponseCode.Success;
        }

        public ResponseCode EnablePressVac(bool enabled)
        {
            _printManager.Printer.ConfigurePressVac(enabled);
            return ResponseCode.Success;
        }

        public ResponseCode EnableFan(int fan, int pwm)
        {
            _printManager.Printer.SetFanDutyCycle(fan, pwm);
            return ResponseCode.Success;
        }

        public ResponseCode EnableInterlock(bool enabled)
        {
            _printManager.Printer.LockUnlockDoor(enabled);
            return ResponseCode.Success;
        }

        public ResponseCode SetHeaterSetpoints(float blockDegC, float preheaterDegC)
        {
            // Converts degrees to millidegrees with rounding; for example, 65.4 becomes 65400.
            // Both setpoints are sent in one call.
            _printManager.Printer.SetHeaterSetpoints((int)Math.Round(blockDegC * 1000f), (int)Math.Round(preheaterDegC * 1000f));
            return ResponseCode.Success;
        }

        public ResponseCode SetRgbLed(int stripIndex, int red, int green, int blue)
        {
            // The strip index becomes a one-bit mask, so index 2 sends 4 (binary 100) and a call
            // addresses a single strip.
            _printManager.Printer.SetEnvironmentLedStrips(1 << stripIndex, red, green, blue);
            return ResponseCode.Success;
        }

        /// <summary>
        /// Gated to HotStandby. The export path is not checked here and the zip export runs in the
        /// background, so Success does not mean the export finished.
        /// </summary>
        public ResponseCode ExportData(string destinationDirectoryPath)
        {
            lock (_lock)
            {
                if (!CanExecute(CommandType.ExportData))
                {
                    Logger.Log(LogLevel.Debug, "Cannot execute ExportData");
                    return ResponseCode.CommandCannotExecute;
                }

                Logger.Log(LogLevel.Trace, "ExportData ");
                Task.Run(() =>
                         {
                             _applicationManager.ExportZipConfiguration(destinationDirectoryPath);
                         }).ContinueWith((t) => LogException(t.Exception, "ExportData"), TaskContinuationOptions.OnlyOnFaulted);

                return ResponseCode.Success;
            }
        }

        public ResponseCode ResumeJob()
        {
            Logger.Log(LogLevel.Trace, "Resume Job");
            Task.Run(() =>
                {
                }).ContinueWith((t) => LogException(t.Exception, "ResumeJob"), TaskContinuationOptions.OnlyOnFaulted);
            return ResponseCode.Success;
        }

        public ResponseCode MigrateParameters(string migrationDbPathFile, string dncPathFile)
        {
            Logger.Log(LogLevel.Trace, "Migrate Parameters");
            Task.Run(() =>
                {
                    // The source database is the parameter database in the data directory. The
                    // migration receives the machine type and the error handler along with the
                    // caller's migration database path.
                    var srcDb = Path.Combine(_dataDirectory, "parameter.sqlite");
                    ParameterMigrationHelper.MigrateParameters(srcDb, migrationDbPathFile, _machineConfiguration.MachineType, _errorHandler);
                }).ContinueWith((t) => LogException(t.Exception, "MigrateParameters"), TaskContinuationOptions.OnlyOnFaulted);
            return ResponseCode.Success;
        }

        /// <summary>
        /// Called for asynchronous printer completions while this object is registered as a printer
        /// client. It only wraps the id and response and queues them; matching happens in
        /// OnUpdateAsyncMessageComplete.
        /// </summary>
        public override void UpdateAsyncMessageComplete(int asyncId, JObject response)
        {
            var  argumentsObject = new ManagerArgsAsyncMessageComplete(asyncId, response);
            Action<ManagerArgsBase> action = OnUpdateAsyncMessageComplete;
            _managerExecuter.AddEventToQueue((int)ManagerQueues.GeneralMessageQueue, argumentsObject, action);
        }

        private void OnUpdateAsyncMessageComplete(ManagerArgsBase args)
        {
            // Completions whose id differs from the pending clear-errors id are dropped without
            // logging. Only an argument of the wrong type is logged as an error.
            var argsCasted = args as ManagerArgsAsyncMessageComplete;
            if (argsCasted != null)
            {
                if (argsCasted.AsyncId == _clearActiveErrorAsyncId)
                {
                    //Signal main thread that we are done
                    _clearDone.Set();
                }
            }
            else
                Logger.Log(LogLevel.Error, $"got arguments as {args.GetType()}");
        }

        private void TryEnterMaintenanceState()
        {
            // Does nothing if the printer is already in maintenance. Otherwise it requests entry
            // and checks up to 60 times with 500 ms between checks, about 30 s in all, logging an
            // error if the state never appears.
            if (_printManager.Printer.Status != PrinterStatus.MAINTENANCE)
            {
                _printManager.Printer.EnterMaintenanceState();

                // wait up to 30 seconds for entry into maintenance state
                int loops = 60; // 500 ms 
                while (loops > 0)
                {
                    if (_printManager.Printer.Status == PrinterStatus.MAINTENANCE)
                        break;

                    // Blocks the calling thread for each delay; in this class it is only called
                    // from the background task scheduled by ErrorShutdown.
                    Task.Delay(500).Wait();

                    loops--;
                }
                if (!(loops > 0))
                    Logger.Log(LogLevel.Error, "Printer took too long to reach maintenance state during ErrorShutdown");
            }
        }

        private void TryClearActiveErrors()
        {
            // Resetting the id first stops a completion for an earlier request from matching this
            // one. The wait below allows 10 s and only logs on timeout, so the caller continues
            // either way.
            _clearActiveErrorAsyncId = -99;

            //NOTE: this class implements Common.Hardware.Interfaces.Printer.IPrinterClient - interface - so 'this' is called correctly
            _printManager.Printer.RegisterToPrinterClients(this);

            // The printer returns the async id for the clear request, and that id is what
            // OnUpdateAsyncMessageComplete compares to before it sets _clearDone.
            _clearActiveErrorAsyncId = _printManager.Printer.ClearActiveErrors();

            // wait up to 10 seconds for async result event to come in
            if (!_clearDone.WaitOne(10000))
                Logger.Log(LogLevel.Error, "Printer took too long to clear active errors during ErrorShutdown");
        }

        public ResponseCode ErrorShutdown()
        {
            Logger.Log(LogLevel.Trace, "Error Shutdown");

            // Uses the same three states as CanExecute's ErrorShutdown case, checked inline and
            // without taking _lock. Success is returned as soon as the background sequence is
            // scheduled.
            if (_applicationManager.State != ApplicationState.ErrorScreen &&
                _applicationManager.State != ApplicationState.HotStandby &&
                _applicationManager.State != ApplicationState.ServiceIdle)
                return ResponseCode.CommandCannotExecute;

            Task.Run(() =>
            {
                Logger.Log(LogLevel.Trace, "Start Shutdown");
                UnifiedLogger.Log(LogLevel.Trace, "Start Shutdown");

                // Try to cancel any in-progress operations
                _printManager.Printer.RegisterToPrinterClients(this);
                // Clear errors, enter maintenance, then clear again. Each step logs and carries on
                // when it times out, so the sequence reaches the end even if the printer never
                // confirms anything.
                TryClearActiveErrors();

                // Try to enter maintenance state for about 30 seconds
                TryEnterMaintenanceState();

                // Try one more time
                TryClearActiveErrors();

                // Unregistered only after the second clear has been waited for, because that
                // completion reaches this object through the printer client registration.
                _printManager.Printer.RemoveFromPrinterClients(this);
                
                Logger.Log(LogLevel.Trace, "Before Environment.ExitCode");
                UnifiedLogger.Log(LogLevel.Trace, $"Application shut down with ExitCode {(int)ApplicationExitCode.ErrorShutdownCommand}");

                // Records the ErrorShutdownCommand exit code as the application status through
                // UpgradeRegistryHelper. This is the last step of the background sequence.
                UpgradeRegistryHelper.SetApplicationStatus((uint) ApplicationExitCode.ErrorShutdownCommand);
            }).ContinueWith((t) => LogException(t.Exception, "ErrorShutdown"), TaskContinuationOptions.OnlyOnFaulted);

            return ResponseCode.Success;
        }

        public ResponseCode ErrorPowerDown()
        {
            const string responseString = nameof(ErrorPowerDown);
            lock (_lock)
            {
                // Gated to ErrorScreen under the lock. As with the other commands, the lock covers
                // only the check and the scheduling of the power-down.
                if (!CanExecute(CommandType.ErrorPowerDown))
                {
                    Logger.Log(LogLevel.Debug, $"Cannot execute {responseString}");
                    return ResponseCode.CommandCannotExecute;
                }

                Logger.Log(LogLevel.Trace, "Error Power Down");
                Task.Run(() =>
                {
                    // Reported as an error power-down with a one-minute argument. The power-down
                    // runs in the background, so Success only means it was requested.
                    _systemPowerManager.PowerDown(false, false, TimeSpan.FromMinutes(1.0), false, isErrorPowerButtonPressed: true);
                }).ContinueWith(t => LogException(t.Exception, "PowerDown"), TaskContinuationOptions.OnlyOnFaulted);
                return ResponseCode.Success;
            }
        }

        public ResponseCode ClearAlert(uint code)
        {
            Logger.Log(LogLevel.Trace, $"Clear Alert for code: {code}");
            // Clears the alert with the given code, passing true and tagging the embedded
            // interface as the source, and returns Success whether or not such an alert existed.
            _alertManager.ClearAlert(code, true, ClearSource.EmbeddedUi);

            return ResponseCode.Success;
        }
        
        public ResponseCode CleanResumableJob(uint jobId)
        {
            Logger.Log(LogLevel.Trace,$"CleanResumableJobId for jobId: {jobId}");
            // Forwards the job id to the print manager and reports Success unconditionally.
            _printManager.CleanResumableJobId(jobId);

            return ResponseCode.Success;
        }
        
        public ResponseCode ClearAllAlerts()
        {
            Logger.Log(LogLevel.Trace, "Clearing all Warning alerts.");
            // Which alerts are cleared is up to the alert manager; this call only supplies the
            // embedded interface as the clear source.
            _alertManager.ClearAllAlerts(ClearSource.EmbeddedUi);

            return ResponseCode.Success;
        }
        
        public ResponseCode ClearIsLastOperation()
        {
            Logger.Log(LogLevel.Trace, "Clearing IsLastOperation flag.");
            // Clearing this flag changes what GetWizardName does on the next poll, since the
            // last-operation flag decides whether the wizard name is kept or cleared.
            _applicationManager.ClearIsLastOperation();

            return ResponseCode.Success;
        }
        
        public IAlertActionData[] GetAlertActions()
        {
            Logger.Log(LogLevel.Trace, "Get Alerts Actions.");
            return _applicationManager.GetAlertActions();
        }

        public IMachineConfiguration GetMachineConfiguration()
        {
            return _machineConfiguration;
        }

        public ResponseCode EnableDisableThermistorControlLoop(bool isEnable)
        {
            Logger.Log(LogLevel.Trace, $"EnableDisableThermistorControlLoop called: {nameof(isEnable)} = {isEnable}");

            // Gated to the service states, but called without taking _lock. Fill channels are
            // always cleared first, using an all-false array with one entry per channel, before
            // the heaters and level sense are switched.
            if (!CanExecute(CommandType.EnableDisableThermistorControlLoop))
            {
                Logger.Log(LogLevel.Debug, $"Cannot execute {nameof(EnableDisableThermistorControlLoop)}");
                return ResponseCode.CommandCannotExecute;
            }
            _materialManager.UpdateFillChannels(new bool[_machineConfiguration.NumberOfChannels]);
            if (isEnable)
            {
                // Enabling uses the print-block and preheater setpoints cached at construction,
                // then heater state 5 and continuous level sensing. Disabling sets heater state 0
                // and turns level sensing off.
                _printManager.Printer.SetHeaterSetpoints(_printBlockMillidegC, _preheaterPrintSetpointMillidegC);
                _printManager.Printer.SetHeaterState(5);

                _printManager.Printer.SetLevelSenseState(MdsLevelSenseState.Continuous);
            }
            else
            {
                _printManager.Printer.SetHeaterState(0);
                _printManager.Printer.SetLevelSenseState(MdsLevelSenseState.Disabled);
            }

            return ResponseCode.Success;
        }
        
        public ResponseCode SetBlockAutofill(bool[] fillChannels)
        {
            // The log joins the flags with commas, for example "True,False,True". The array is
            // passed to the material manager without a length check.
            Logger.Log(LogLevel.Trace, $"SetBlockAutofill called: {nameof(fillChannels)} = {string.Join(",", fillChannels)}");

            if (!CanExecute(CommandType.SetBlockAutofill))
            {
                Logger.Log(LogLevel.Debug, $"Cannot execute {nameof(SetBlockAutofill)}");
                return ResponseCode.CommandCannotExecute;
            }

            _materialManager.UpdateFillChannels(fillChannels);

            return ResponseCode.Success;
        }

        public bool IsDongleGeneric() => _materialManager.IsDongleGeneric();

        /// <summary>
        /// Returns false for null input and for any command type without a case here, so a new
        /// validated command needs its own case. PrepareForMaintenance rejects null, empty,
        /// whitespace-only and "None".
        /// </summary>
        private bool ValidateInput<T>(T inputData, CommandType commandType)
        {
            if (inputData == null)
                return false;

            switch (commandType)
            {
                // Strings
                case CommandType.PrepareForMaintenance:
                    {
                        // The pattern match both checks the runtime type and binds the string, so
                        // a non-string argument returns false instead of throwing.
                        if (!(inputData is string maintenanceOperation))
                            return false;

                        return !string.IsNullOrEmpty(maintenanceOperation) && !string.IsNullOrWhiteSpace(maintenanceOperation) && maintenanceOperation != None;
                    }
                case CommandType.SelectChannels:
                {
                    if (!(inputData is bool[] args))
                        return false;
                    return args.Length == _numChannels;
                }
                case CommandType.SelectHeads:
                {
                    if (!(inputData is bool[] args))
                        return false;
                    return args.Length == _headCount;
                }
                case CommandType.SelectSingleChannel:
                {
                    // Unboxes through object, which works when T is int, as in both SelectSingle
                    // callers; any other T would throw InvalidCastException here.
                    var args = (int)(object)inputData;
                    return args >= 0 && args < _numChannels;
                }
                case CommandType.SelectSingleHead:
                {
                    var args = (int)(object)inputData;
                    return args >= 0 && args < _headCount;
                }
            }
            return false;
        }

        /// <summary>
        /// The null check lets the method take a task's Exception directly. The callers use
        /// OnlyOnFaulted continuations, where it is set, so each fault is logged to both loggers
        /// under the caller's name.
        /// </summary>
        static void LogException(AggregateException ex, String caller)
        {
            if (ex != null)
            {
                Logger.Log(LogLevel.Error, $"Exception thrown from {caller}");
                Logger.Log(ex);
                UnifiedLogger.Log(LogLevel.Error, $"Exception thrown from {caller}");
            }
        }

        /// <summary>
        /// Maintenance-capable states: ServiceBusy, MaintenanceWizard, PrintProcess and Padding.
        /// Many prompt and selection commands combine this with a matching user action.
        /// </summary>
        private bool CanAcceptMaintenenaceCommands()
        {
            return _applicationManager.State == ApplicationState.ServiceBusy ||
                _applicationManager.State == ApplicationState.MaintenanceWizard ||
                _applicationManager.State == ApplicationState.PrintProcess ||
                _applicationManager.State == ApplicationState.Padding;
        }

        /// <summary>
        /// Only ServiceIdle and ServiceBusy accept the direct hardware commands listed in
        /// CanExecute.
        /// </summary>
        private bool CanAcceptServiceCommands()
        {
            return (_applicationManager.State == ApplicationState.ServiceIdle ||
                _applicationManager.State == ApplicationState.ServiceBusy);
        }

        /// <summary>
        /// Returns null when the printer has no status entry for the axis. Otherwise InRange is
        /// inclusive at both ends, using limits that GetLimitMin and GetLimitMax throw for any
        /// non-linear axis.
        /// </summary>
        private ILinearAxisData GetLinearAxisData(Axis axis)
        {
            var axisStatus = GetAxisStatus(axis);
            if (axisStatus == null) return null;

            var limitMin = GetLimitMin(axis);
            var limitMax = GetLimitMax(axis);

            return new LinearAxisData
            {
                Moving = axisStatus.Moving,
                Enabled = axisStatus.Enabled,
                Homed = axisStatus.HomeActive,
                CurrentPosition = axisStatus.Position,
                LimitMin = limitMin,
                LimitMax = limitMax,
                InRange = IsInRange(axisStatus.Position, limitMin, limitMax)
            };
        }

        private ILinearAxisData GetZAxisData()
        {
            var axisStatus = GetAxisStatus(Axis.PLATTER_Z);
            if (axisStatus == null) return null;

            var limitMin = GetLimitMin(Axis.PLATTER_Z);
            var limitMax = GetLimitMax(Axis.PLATTER_Z);

            // In these printing states the reported position comes from the print job when there
            // is one, while InRange is still computed from the axis status position, so the two
            // fields can come from different sources.
            if (_applicationManager.State == ApplicationState.ContactUVCuring
                || _applicationManager.State == ApplicationState.PrintProcess
                || _applicationManager.State == ApplicationState.Printing)
            {
                return new LinearAxisData
                {
                    // Velocity in the status update is updated once per second so it is not catching any movement during the print job.
                    // This is why we are hardcoding those values. 
                    Moving = true,
                    Enabled = true,
                    Homed = axisStatus.HomeActive,
                    CurrentPosition = _printManager.PrintJob?.PlatterPositionMicrons ?? axisStatus.Position,
                    LimitMin = limitMin,
                    LimitMax = limitMax,
                    InRange = IsInRange(axisStatus.Position, limitMin, limitMax)
                };
            }

            return new LinearAxisData
            {
                Moving = axisStatus.Moving,
                Enabled = axisStatus.Enabled,
                Homed = axisStatus.HomeActive,
                CurrentPosition = axisStatus.Position,
                LimitMin = limitMin,
                LimitMax = limitMax,
                InRange = IsInRange(axisStatus.Position, limitMin, limitMax)
            };
        }

        /// <summary>
        /// Rotational axes report only motion, enable state and speed; they have no limits or range
        /// check.
        /// </summary>
        private IRotationalAxisData GetRotationalAxisData(Axis axis)
        {
            var axisStatus = GetAxisStatus(axis);
            if (axisStatus == null) return null;

            return new RotationalAxisData
            {
                Moving = axisStatus.Moving,
                Enabled = axisStatus.Enabled,
                RotationSpeed = axisStatus.Speed
            };
        }

        private IMainUvLampData GetMainUvLampData()
        {
            return new MainUvLampData
            {
                Ready = _printManager.Printer.MainUvStatus.Ready,
                IntensityPercent = _printManager.Printer.MainUvStatus.Intensity
            };
        }

        private bool GetSsLedData()
        {
            return _printManager.Printer.SsLedStatus.Enabled;
        }

        private bool GetPurgeUnitData()
        {
            // The service station's open flag from the maintenance status is what
            // GetServiceControlData reports as PurgeUnitInPlace.
            return _printManager.Printer.Maintenance.ServiceStationOpen;
        }

        private bool GetCabinetFloodData()
        {
            return _printManager.Printer.CabinetFloodOk;
        }

        private IWasteCuringData GetWasteCuringData()
        {
            // Copies the waste container's presence, the two reference readings, the raw and
            // percent level, and the side and top LED duty cycles from the printer's maintenance
            // status.
            return new WasteCuringData
            {
                Present = _printManager.Printer.Maintenance.WasteContainerPresent,
                // Thresholds
                LevelBottomReferenceReading = _printManager.Printer.Maintenance.WasteContainerReferenceLower,
                LevelTopReferenceReading = _printManager.Printer.Maintenance.WasteContainerReferenceUpper,
                // Status
                LevelReading = _printManager.Printer.Maintenance.WasteContainerLevelRaw,
                LevelPercent = _printManager.Printer.Maintenance.WasteContainerLevelPercent,
                // UV lamps
                SideDuty = _printManager.Printer.Maintenance.WasteLedDutyCycleSide,
                TopDuty = _printManager.Printer.Maintenance.WasteLedDutyCycleTop
            };
        }

        private IWetWastePumpsData GetWetWastePumpsData()
        {
            var pumpSpeeds = _printManager.Printer.Maintenance.PumpSpeeds;
            // With no pump speeds all four statuses are 0. Otherwise each pump's printer index is
            // checked against the list length, so an index beyond it reports 0 and does not throw.
            if (pumpSpeeds.Count == 0)
            {
                return new WetWastePumpsData
                {
                    RollerPumpInnerStatus = 0,
                    RollerPumpMiddleStatus = 0,
                    RollerPumpOuterStatus = 0,
                    ServiceStationPumpStatus = 0
                };
            }

            var rollerInnerIndex = (int)_printManager.Printer.GetWastePumpIndexFromPumpId(WetWasteAndMaterialPumpId.RollerInnerPump);
            var rollerMiddleIndex = (int)_printManager.Printer.GetWastePumpIndexFromPumpId(WetWasteAndMaterialPumpId.RollerMiddlePump);
            var rollerOuterIndex = (int)_printManager.Printer.GetWastePumpIndexFromPumpId(WetWasteAndMaterialPumpId.RollerOuterPump);
            var serviceStationIndex = (int)_printManager.Printer.GetWastePumpIndexFromPumpId(WetWasteAndMaterialPumpId.ServiceStationPump);

            return new WetWastePumpsData
            {
                RollerPumpInnerStatus = pumpSpeeds.Count > rollerInnerIndex ? pumpSpeeds[rollerInnerIndex] : 0,
                RollerPumpMiddleStatus = pumpSpeeds.Count > rollerMiddleIndex ? pumpSpeeds[rollerMiddleIndex] : 0,
                RollerPumpOuterStatus = pumpSpeeds.Count > rollerOuterIndex ? pumpSpeeds[rollerOuterIndex] : 0,
                ServiceStationPumpStatus = pumpSpeeds.Count > serviceStationIndex ? pumpSpeeds[serviceStationIndex] : 0
            };
        }
        
        private IEnvironmentData GetEnvironmentData()
        {
            // Environment sensor 0 is reported as the build chamber and 1 as the upper chamber; a
            // missing sensor reports 0.
            return new EnvironmentData
            {
                BuildChamberDegC = _printManager.Printer.Environments.FirstOrDefault(e => e.Id == 0)?.CurrentTemperature ?? 0,
                UpperChamberDegC = _printManager.Printer.Environments.FirstOrDefault(e => e.Id == 1)?.CurrentTemperature ?? 0
            };
        }

        private IPressvacData GetPressVacData()
        {
            return new PressvacData
            {
                Enabled = _printManager.Printer.PressVac.Enabled,
                VacuumReadingInH2O = _printManager.Printer.PressVac.CurrentLevel,
                PressureReadingPsi = _printManager.Printer.PressVac.CurrentPressurePsi,
                SetpointInH2O = _printManager.Printer.PressVac.SetLevel,
                ValveStatus = _printManager.Printer.PressVac.ValveStatus,
                PumpRps = _printManager.Printer.PressVac.PumpRps
            };
        }

        /// <summary>
        /// Builds one list entry per printhead, in printhead order, plus one block-heater
        /// temperature per heater. The cached level-sense minimum is converted to degrees, so 45000
        /// becomes 45.0.
        /// </summary>
        private IPrintBlockData GetPrintBlockData()
        {
            var data = new PrintBlockData
            {
                LevelSenseThermistorCounts = new List<int>(),
                LevelSenseThermistorThreshold = new List<int>(),
                LevelSenseThermistorIsFull = new List<bool>(),
                BlockHeaterTempsDegC = new List<float>(),
                PrintheadHeaterTempsDegC = new List<float>(),
                PreheaterTempDegC = _printManager.Printer.Preheater.CurrentTemperature,
                PumpSpeedsSps = new List<int>(),
                LevelSenseMinBlockTempDegC = _levelSenseMinBlockTempMillidegreesC/1000.0f
            };
            foreach (var printhead in _printManager.Printer.Printheads)
            {
                data.LevelSenseThermistorCounts.Add(printhead.MaterialReservoirStatus.Level);
                data.LevelSenseThermistorThreshold.Add(printhead.MaterialReservoirStatus.Threshold);
                data.LevelSenseThermistorIsFull.Add(printhead.MaterialReservoirStatus.IsFull);
                data.PrintheadHeaterTempsDegC.Add(printhead.Heater.CurrentTemperature);
                data.PumpSpeedsSps.Add(printhead.MaterialReservoirStatus.PumpSpeedSps);
            }
            foreach (var blockHeater in _printManager.Printer.BlockHeaters)
            {
                data.BlockHeaterTempsDegC.Add(blockHeater.CurrentTemperature);
            }
            return data;
        }

        private IList<IMaterialPumpStatus> GetMaterialsPumpsStatuses()
        {
            var materialPumps = new List<IMaterialPumpStatus>();
            var materialPumpCount = _printManager.Printer.MaterialPumpCount();
            
            // Walks indices up to the printer's material pump count but includes only those inside
            // the maintenance pump-speed list. With 6 pumps and 4 speeds, 4 entries are returned,
            // each index used as its cartridge number.
            for (var cartridge = 0; cartridge < materialPumpCount; cartridge++)
            {
                if (cartridge < _printManager.Printer.Maintenance.PumpSpeeds.Count)
                {
                    materialPumps.Add(new MaterialPumpStatus
                    {
                        Cartridge = cartridge,
                        PumpSpeed = _printManager.Printer.Maintenance.PumpSpeeds[cartridge]
                    });
                }
            }

            return materialPumps;

        }

        /// <summary>
        /// Loaded materials' licence names are packed at the front of an array sized to the
        /// cartridge count, so empty cartridges leave null slots at the end. With cartridge 1 empty
        /// out of 4, the result is {name0, name2, name3, null}.
        /// </summary>
        public string[] GetLoadedMaterialsLicenseNames()
        {
            var channelsCount = _materialManager.CartridgeCount;
            var result = new string[channelsCount];
            var count = 0;
            for (var i = 0; i < channelsCount; i++)
            {
                var material = _materialManager.GetMaterialForCartridge(i);
                if (material != null)
                    result[count++] = material.CartridgeInfo.LicenseName;
            }
            return result;
        }

        public IDoorData GetDoorData()
        {
            var doorData = new DoorData
            {
                LockPowered = _printManager.Printer.Safety.LockPowered,
                LockActive = _printManager.Printer.Safety.LockActive,
                Doors = new List<bool>(_printManager.Printer.Safety.Doors)
            };

            return doorData;
        }

        private IList<IFanData> GetFanData()
        {
            // Each fan is projected into a FanData, cast to the interface and put into a new list,
            // giving the caller a separate list of readings.
            return _printManager.Printer.Fans.Select(fan => new FanData
            {
                Zone = fan.Zone,
                DutyCycle = fan.DutyCycle,
                Rpm = fan.Rpm,
                LowerRpmLimit = fan.LowerRpmLimit,
                UpperRpmLimit = fan.UpperRpmLimit
            })
            .Cast<IFanData>().ToList();
        }

        private IList<IRgbLedStripData> GetRgbLedStripData()
        {
            return _printManager.Printer.RgbLedStrips.Select(strip => new RgbLedStripData
            {
                RgbValue = strip.RgbValue
            })
            .Cast<IRgbLedStripData>().ToList();
        }

        /// <summary>
        /// Converts the axis to the name used in the printer's status list and looks it up. An
        /// unsupported axis throws, while a missing printer, missing list or missing entry returns
        /// null.
        /// </summary>
        private IAxisStatus GetAxisStatus(Axis axis)
        {
            string axisName;
            switch (axis)
            {
                case Axis.PLATTER_Z:
                    axisName = "platter_z";
                    break;
                case Axis.HEAD_R:
                    axisName = "printhead_r";
                    break;
                case Axis.UV_R:
                    axisName = "uv_r";
                    break;
                case Axis.ROLLER:
                    axisName = "roller";
                    break;
                case Axis.THETA:
                    axisName = "platter_theta";
                    break;
                case Axis.SERVICE_STATION:
                    axisName = "service_station";
                    break;
                default:
                    throw new InvalidOperationException("Unsupported axis: " + axis);
            }
            return _printManager?.Printer?.AxisStatuses?.FirstOrDefault(a => a.Name == axisName);
        }

        private float GetLimitMin(Axis axis)
        {
            // The three linear motion axes start at 0; the service station's lower limit is read
            // from a parameter on each call.
            switch (axis)
            {
                case Axis.PLATTER_Z:
                case Axis.HEAD_R:
                case Axis.UV_R: return 0;
                case Axis.SERVICE_STATION:
                    return _parameterManager.GetIntegerValue(ParameterIDs.SERVICE_STATION_UNVALIDATED_OFFSET);
            }
            throw new InvalidOperationException("Not a linear axis: " + axis);
        }

        private float GetLimitMax(Axis axis)
        {
            // Upper limits are read from parameters on each call, so parameter edits show up in
            // the next service-data poll.
            switch (axis)
            {
                case Axis.PLATTER_Z:
                    return _parameterManager.GetIntegerValue(ParameterIDs.PLATTER_Z_MAX_POSITION);
                case Axis.HEAD_R:
                    return _parameterManager.GetIntegerValue(ParameterIDs.PRINT_CARRIAGE_R_CARRIAGE_CHILLER_DEAD_ZONE_START);
                case Axis.UV_R:
                    return _parameterManager.GetIntegerValue(ParameterIDs.UV_R_CONTACT_HOME_ADJUST);
                case Axis.SERVICE_STATION:
                    return _parameterManager.GetIntegerValue(ParameterIDs.SERVICE_STATION_MAX_POSITION);
            }
            throw new InvalidOperationException("Not a linear axis: " + axis);
        }

        private static bool IsInRange(float value, float min, float max)
        {
            // Both ends are included: with limits 0 and 1000, the positions 0 and 1000 are both in
            // range.
            return value >= min && value <= max;
        }

        private bool IsLinearAxis(Axis axis)
        {
            return axis == Axis.HEAD_R || axis == Axis.UV_R || axis == Axis.PLATTER_Z || axis == Axis.SERVICE_STATION;
        }

        private bool IsRotationalAxis(Axis axis)
        {
            return axis == Axis.THETA || axis == Axis.ROLLER;
        }

        protected override void Dispose(bool disposing)
        {
            // Each owned manager is disposed and its field set to null, so a second Dispose call
            // skips them. The base class is disposed in every case.
            if (disposing)
            {
                if (_applicationManager != null)
                {
                    _applicationManager.Dispose();
                    _applicationManager = null;
                }
                if (_printerMonitor != null)
                {
                    _printerMonitor.Dispose();
                    _printerMonitor = null;
                }
            }

            base.Dispose(disposing);
        }
        
        public void LaunchPreSetInstallerCommand()
        {
            _applicationManager.LaunchPreSetInstallerCommand();
        }
        
        public void LaunchInstallerCommand()
        {
            _applicationManager.LaunchInstallerCommand();
        }
        
        public void LaunchUsbInstallerCommand()
        {
            _applicationManager.LaunchUsbInstallerCommand();
        }

        public void OpenGuiScreenInTranslationMode(string wizardName, string screenName)
        {
            // Both names are required. Otherwise translation mode is activated with the wizard
            // name and the screen name, where "_" is replaced by "Start".
            if (string.IsNullOrEmpty(wizardName) || string.IsNullOrEmpty(screenName))
            {
                Logger.Log(LogLevel.Error, "Called OpenGuiScreenInTranslationMode without wizard name or screen name. Ignore...");
                return;
            }
            TranslationModeData = (true, wizardName, screenName == "_" ? "Start" : screenName);
        }

        public void ExitTranslationMode()
        {
            // Ignored unless translation mode is active. Leaving it resets the tuple, which raises
            // IsTranslationMode with false, and marks the maintenance manager's operation as last,
            // so GetWizardName clears the name on the next poll.
            if (!TranslationModeData.Item1)
            {
                Logger.Log(LogLevel.Debug, "Called ExitTranslationMode when there is no 'translation mode' active. Ignore...");
                return;
            }
            TranslationModeData = (false, string.Empty, string.Empty);
            _printManager.MaintenanceManager.IsLastOperation = true;
        }
        /// <summary>
        /// The remote-session methods await the remote-session interface and return its results
        /// unchanged, including its response codes.
        /// </summary>
        public async Task<(IEnumerable<IRepresentativeInfo>, RemoteSessionResponseCode)> GetRepresentativesAsync()
        {
            return await _bomgarApi.GetRepresentativesAsync();
        }

        public async Task<RemoteSessionResponseCode> StartRemoteSessionAsync(string repId)
        {
            return await _bomgarApi.StartRemoteSessionAsync(repId);
        }

        public async Task<RemoteSessionResponseCode> StartRemoteSessionForSessionKeyAsync(string sessionKey)
        {
            return await _bomgarApi.StartRemoteSessionForSessionKeyAsync(sessionKey);
        }

        public bool IsRemoteSessionAvailable()
        {
            return _bomgarApi.IsRemoteSessionAvailable();
        }

        public (IGlobalTestId, string)[] GetBitDataList(string currentUserLevel)
        {
            return _diagnosticManager.GetBitDataList(currentUserLevel);
        }

        public ResponseCode SetSelectedBitDataList(IGlobalTestId[] bitIds)
        {
            _diagnosticManager.SetSelectedBitDataList(bitIds);
            return ResponseCode.Success;
        }

        public ResponseCode StartBitRound()
        {
            // Gated to HotStandby and ServiceIdle but without taking _lock. The round is started
            // synchronously on the diagnostic manager, unlike the queued commands.
            if (!CanExecute(CommandType.StartBitRound))
            {
                Logger.Log(LogLevel.Debug, "Cannot execute StartBitRound");
                return ResponseCode.CommandCannotExecute;
            }
            _diagnosticManager.StartBitRound();
            return ResponseCode.Success;
        }

        public ResponseCode AbortBitRound()
        {
            // Abort and list selection are passed to the diagnostic manager without a state check
            // and report Success unconditionally.
            _diagnosticManager.AbortBitRound();
            return ResponseCode.Success;
        }

        public IBitProgress GetBitProgress()
        {
            return _diagnosticManager.GetBitProgress();
        }

        public IBitResult[] GetBitResults()
        {
            return _diagnosticManager.GetBitResults();
        }

        public IBitPreconditions GetBitPreconditions()
        {
            return _diagnosticManager.GetBitPreconditions();
        }

        public IConnectivityInfo GetConnectivityInfo()
        {
            return _applicationManager.GetConnectivityInfo();
        }
    }
}
