/*
 * Bridges the printer application's managers to the MTConnect adapter singleton: it subscribes to
 * events from the print, parameter, material, maintenance, power, error and state-machine managers
 * and to hardware property changes, and turns each one into UpdateDataItem or UpdateCondition
 * calls. Five timers run at 30 seconds, 10 minutes (two of them), one hour and one day, and push
 * periodic snapshots such as counters, cartridges, versions, hasp backups and gateway status.
 * Several fields carry values between calls. Firmware versions and license data are stored when
 * their callbacks arrive and are only published by the 10-minute timer. Gateway connectivity state
 * is cached for GetConnectivityInfo. Dispose removes the state-machine, printer, print-job, power,
 * agent and hasp subscriptions, disposes the timers, and also disposes the printer and print
 * manager it was given.
 */
using Common.Business.Factories;
using Common.Business.Helpers;
using Common.Business.Interfaces.Configuration;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Helpers;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.StateMachines;
using Common.Business.Interfaces.Wrappers;
using Common.Business.Managers;
using Common.Business.ManagersArgs;
using Common.Business.Models;
using Common.DataAccess;
using Common.Domain;
using Common.Domain.Helpers;
using Common.Hardware;
using Common.Hardware.Interfaces.Printer;
using Common.JobManagerClient.Interfaces;
using Common.Services;
using Common.Services.Errors;
using Common.Services.Interfaces;
using Common.Services.Interfaces.Errors;
using Common.Utilities;
using MqttClientWrapper;
using MTConnectCycloneAdapter;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Jaldetia.Common.Utilities.Logging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Threading;
using static Common.Business.Interfaces.Managers.IMTConnectAdapterManager;
using static MTConnectCycloneAdapter.MTConnectCommon;
using ApplicationState = Common.Services.ApplicationState;
using ValueType = Common.Services.ValueType;

namespace Common.Business.Managers
{
    /// <summary>
    /// Acts as an alert subscriber through UpdateAlerts. RegisterToPrinter registers it with the
    /// printer as both a printer client and a printer status client, and both registrations report
    /// the same name: the class's full type name.
    /// </summary>
    public class MTConnectAdapterManager : ManagerBase, IMTConnectAdapterManager, IAlertSubscriber, IPrinterStatusClient, IPrinterClient
    {
        /// <summary>
        /// Set from the sequence name on every wizard Begin and not cleared on Complete or Abort,
        /// so it keeps its value until the next Begin. OnPowerStateChanged reads it to report the
        /// shutdown wizard as complete when the power state changes.
        /// </summary>
        private bool _isShutDownWizardRunning = false;
        /// <summary>
        /// True from the first PATH_EXECUTION_DATA event until the next PROGRAM_STATE event of any
        /// status. UpdateJobDataValues returns at once while it is false, so the 10-minute timer
        /// reports job estimates only while a path job is marked running.
        /// </summary>
        private bool _isGcpJobRunning = false;
        /// <summary>
        /// These board fields start empty and only OnUpdateGotVersion fills them.
        /// UpdateInstalledVersions sends whatever they hold, so until the firmware version callback
        /// has run, the 10-minute timer publishes empty strings for them.
        /// </summary>
        private string _headBoardVersion = string.Empty;
        private string _headBoardRevision = string.Empty;
        private string _mainBoardVersion = string.Empty;
        private string _mainBoardRevision = string.Empty;
        private string _secondaryBoardRevision = string.Empty;
        private string _expansionBoardVersion = string.Empty;
        /// <summary>
        /// Read once in the constructor by GetCurrentHostName and resent as COMPUTER_NAME on each
        /// 10-minute tick.
        /// </summary>
        private string _hostName = string.Empty;
        /// <summary>
        /// Both stay empty until the hasp storage reports InitCompleted and RetrieveLicenseData
        /// fills them. UpdateLicenseAndHaspInfo publishes their current value either way.
        /// </summary>
        private string _licensePackageNames = string.Empty;
        private string _haspSerialNumber = string.Empty;
        /// <summary>
        /// Written by RetrievePrintMode. UpdatePrintMode reads the material manager's working mode
        /// directly instead of this field.
        /// </summary>
        private string _printMode = string.Empty;
        private string _printModeThickness = string.Empty;
        /// <summary>
        /// Hourly period of the counters timer, in seconds. The constructor multiplies it by 1000
        /// because the timer Interval is in milliseconds, which gives 3,600,000.
        /// </summary>
        private int _SCHEDULED_COUNTER_INTERVAL_SEC = 3600;
        /// <summary>
        /// Last value seen from a status monitor's BofaIsInstalled change. UpdateCommonData
        /// republishes it every 10 minutes. UpdatePrintMode sends the printer's own BofaIsInstalled
        /// property to the same data item.
        /// </summary>
        private bool _bofaIsInstalled = false;
        /// <summary>
        /// True only while the last wizard user selection equals the long-cleanser shutdown choice,
        /// and reset on every wizard Begin. Together with _isHaspMaster, it decides whether a power
        /// state change decommissions the printer from the gateway.
        /// </summary>
        private bool _isLongShutDownRunning = false;
        /// <summary>
        /// Cached copy of the gateway authorization type parameter, refreshed by
        /// UpdateConnectivityInfoDbParameters. CheckGatewayMonitorInfo polls the gateway only when
        /// this equals Commissioned, and GetConnectivityInfo turns it into an enum name.
        /// </summary>
        private int _connectivityInfoCommissioningStatus = 0;
        /// <summary>
        /// Cached gateway address. It is the target of each gateway monitor request and is also
        /// reported by GetConnectivityInfo.
        /// </summary>
        private string _connectivityInfoGatewayIPAddress = string.Empty;
        private string _connectivityInfoGatewayComputerName = string.Empty;
        /// <summary>
        /// This status and _gatewayTimestamp are overwritten by each gateway poll and are read only
        /// by GetConnectivityInfo.
        /// </summary>
        private string _printerConnectivityStatus = string.Empty;
        /// <summary>
        /// Display string made of a connected-since or disconnected-since prefix plus a timestamp,
        /// or else the no-last-connection placeholder. UpdateConnectionStatusAndTimestampToDB
        /// treats the placeholder as a reason to write the database.
        /// </summary>
        private string _printerConnectionTimestamp = string.Empty;
        private string _gatewayTimestamp = string.Empty;
        /// <summary>
        /// Last connection state written to the database. Each poll result is compared with it, so
        /// the stored parameters are rewritten only when the state flips or when no timestamp has
        /// been recorded yet.
        /// </summary>
        private bool _isPrinterConnectedToGateway = false;
        /// <summary>
        /// Six parameter IDs that the hourly counters timer sends through RetrieveDbParameters.
        /// Item2 is ValueType.FLOAT, which makes that method unbox each value to float before
        /// sending.
        /// </summary>
        private Tuple<List<ParameterIDs>, ValueType> _constDbParamIdsTuple = new Tuple<List<ParameterIDs>, ValueType>(new List<ParameterIDs> { ParameterIDs.ReadOnlyCFZero, ParameterIDs.ReadOnlyCFTwo, ParameterIDs.ReadOnlyCFThree, ParameterIDs.VacuumInHg, ParameterIDs.PressureBar, ParameterIDs.BlockFloodLevel }, ValueType.FLOAT);

        /// <summary>
        /// Validates the dependencies, wires the event handlers, starts the timers and pushes an
        /// initial snapshot to the adapter. The order near the end matters: the cached connectivity
        /// values, the stored gateway connection state and the gateway alert list must all exist
        /// before CheckGatewayMonitorInfo runs its first poll.
        /// </summary>
        public MTConnectAdapterManager(IOperationFactory operationFactory,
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
                                       IMachineConfiguration machineConfiguration,
                                       IStateMachine stateMachine,
                                       IMaterialsLicenseApiWrapper materialsLicenseApi,
                                       IMaintenanceManager maintenanceManager,
                                       IJobQueueManager jobQueueManager,
                                       ISystemPowerManager systemPowerManager) : base(errorHandler)
        {
            if (operationFactory == null) throw new ArgumentNullException(nameof(operationFactory));
            if (printManager == null) throw new ArgumentNullException(nameof(printManager));
            // The print manager must already hold a Printer, because _printer is taken from it
            // once below and is not re-read afterwards.
            if (printManager.Printer == null) throw new ArgumentException("PrintManager.Printer null");
            if (firmwareUpdateManager == null) throw new ArgumentNullException(nameof(firmwareUpdateManager));
            if (parameterManager == null) throw new ArgumentNullException(nameof(parameterManager));
            if (maintenanceDataManager == null) throw new ArgumentNullException(nameof(maintenanceDataManager));
            if (materialManager == null) throw new ArgumentNullException(nameof(materialManager));
            if (wetWasteManager == null) throw new ArgumentNullException(nameof(wetWasteManager));
            if (errorManager == null) throw new ArgumentNullException(nameof(errorManager));
            if (alertManager == null) throw new ArgumentNullException(nameof(alertManager));
            if (machineConfiguration == null) throw new ArgumentNullException(nameof(machineConfiguration));
            if (stateMachine == null) throw new ArgumentNullException(nameof(stateMachine));
            if (materialsLicenseApi == null) throw new ArgumentNullException(nameof(materialsLicenseApi));
            if (maintenanceManager == null) throw new ArgumentNullException(nameof(maintenanceManager));
            if (jobQueueManager == null) throw new ArgumentNullException(nameof(jobQueueManager));
            if (systemPowerManager == null) throw new ArgumentNullException(nameof(systemPowerManager));

            // The lock objects are created before any handler or timer is attached, because
            // UpdateAlerts and UpdateCartridgeStatus lock on them as soon as events arrive.
            _alertsLock = new object();
            _materialsLock = new object();
            _operationFactory = operationFactory;
            _printManager = printManager;
            _printer = _printManager.Printer;
            _firmwareUpdateManager = firmwareUpdateManager;
            _parameterManager = parameterManager;
            _haspDataStorageApi = haspDataStorageApi;
            _machineConfiguration = machineConfiguration;
            // InitCompleted from the hasp storage sets _isHaspMaster and loads the license data.
            // Until then the master flag stays false and the license fields stay empty.
            _haspDataStorageApi.PropertyChanged += OnHaspPropertyChanged;
            _maintenanceDataManager = maintenanceDataManager;
            _stateMachine = stateMachine;
            _materialsLicenseApi = materialsLicenseApi;
            _jobQueueManager = jobQueueManager;
            _maintenanceDataManager.MaintenanceDataUpdate += _maintenanceDataManager_MaintenanceDataUpdate;
            // The user selection handler records the chosen maintenance type and whether it is the
            // long-cleanser shutdown.
            _maintenanceDataManager.WizardUserSelectionChanged += WizardUserSelectionChanged;
            _materialManager = materialManager;
            // A cartridge change republishes that cartridge's full status. An active-cartridge
            // change sends only its CARTRIDGE_ACTIVE flag.
            _materialManager.MaterialWeightChanged += OnWeightChanged;
            _materialManager.CartridgeChanged += OnMaterialManagerCartridgeChanged;
            _materialManager.ActiveCartridgeChanged += OnMaterialManagerActiveCartridgeChanged;
            _wetWasteManager = wetWasteManager;
            _maintenanceManager = maintenanceManager;
            _maintenanceManager.WizardStatusChanged += OnWizardStatusChanged;
            _systemPowerManager = systemPowerManager;
            _systemPowerManager.PowerStateChanged += OnPowerStateChanged;

            _errorManager = errorManager;
            // Bounds the head loop in UpdatePrintHeadsSerialNumber. It is read from configuration
            // once and is not refreshed.
            _numOfHeads = _machineConfiguration.NumberOfHeads;
            _printManager.PrintJobReceived += OnPrintJobReceived;
            _printManager.PathExecutionDataChanged += OnPathExecutionDataChanged;
            _alertManager = alertManager;
            // Both alert sets start empty. The first UpdateAlerts call therefore reports every
            // alert it receives as added and none as removed.
            _currentAlerts = new IAlert[0];
            _prevAlerts = new IAlert[0];
            _parameterManager.ParameterValueChanged += _parameterManager_ParameterValueChanged;
            _stateMachine.PropertyChanged += OnStateMachinePropertyChanged;
            // Interval values are in milliseconds. This timer gets 3600 × 1000 = 3,600,000 ms and
            // drives the counters and the constant float parameters.
            _scheduledCountersTimer = new Jaldetia.Common.Utilities.Helpers.SaferTimer(false) { Interval = _SCHEDULED_COUNTER_INTERVAL_SEC * 1000 };
            _scheduledCountersTimer.Elapsed += ScheduledCountersTimerElapsed;
            _scheduledCountersTimer.Start();
            // 10 × 60 × 1000 = 600,000 ms. This timer publishes versions, license data,
            // cartridges, job data and other slow-changing items.
            _scheduledCommonTimer = new Jaldetia.Common.Utilities.Helpers.SaferTimer(false) { Interval = 10 * 60 * 1000 };
            _scheduledCommonTimer.Elapsed += ScheduledCommonTimerElapsed;
            _scheduledCommonTimer.Start();
            // 24 × 60 × 60 × 1000 = 86,400,000 ms. This timer sends disk space, the hasp backups,
            // the axis tables and the expected materials.
            _scheduledOnceDayTimer = new Jaldetia.Common.Utilities.Helpers.SaferTimer(false) { Interval = 24 * 60 * 60 * 1000 };
            _scheduledOnceDayTimer.Elapsed += ScheduledOnceDayTimerElapsed;
            _scheduledOnceDayTimer.Start();
            // 30 × 1000 = 30,000 ms. This timer sends the wet waste readings.
            _scheduledWetWasteTimer = new Jaldetia.Common.Utilities.Helpers.SaferTimer(false) { Interval = 30 * 1000 };
            _scheduledWetWasteTimer.Elapsed += _scheduledWetWasteTimer_Elapsed;
            _scheduledWetWasteTimer.Start();
            int estimatedPrintTimeInSeconds = (int)_printer.PrintTime.TotalSeconds;
            _isHaspMaster = false;
            // One running material total per channel. UpdateMaterialUsage indexes it by channel
            // number.
            _usedMaterialList = new float[_materialManager.ChannelCount];
            // The full type name serves as this object's client name with the printer and as the
            // executer's name.
            _registeredClassName = MethodBase.GetCurrentMethod().DeclaringType.FullName;
            // NumOfQueues is the last enum member, so its value 1 is the number of queues.
            // GeneralMessageQueue is queue 0.
            _managerExecuter = new ManagerExecuter((int)ManagerQueues.NumOfQueues, _registeredClassName);
            _errorManager.ErrorRecoverySequenceStatusChanged += _errorManager_ErrorRecoverySequenceStatusChanged;
            MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.OnAgentConnectionStatusChanged += MTConnect_OnAgentConnectionStatusChanged;
            // The OS product name and version are fetched once here and are resent by
            // UpdateInstalledVersions on every 10-minute tick.
            InstallerMethods.RetrieveOsProductName();
            InstallerMethods.RetrieveOsVersion();
            GetCurrentHostName();
            // Fills the cached commissioning status and gateway address before the first gateway
            // check below reads them.
            UpdateConnectivityInfoDbParameters();
            // These calls publish power state ON, the expected materials and the axis tables at
            // once rather than waiting for the daily timer.
            UpdatePowerStateStatus("ON");
            UpdateExpectedMaterials();
            UpdateAxesMapping();
            // The alert list must exist before the first poll, because GetGatewayMonitorStatus
            // walks it to clear alerts. InitGWConnectionStatus must also run first, so that the
            // poll compares against the stored connection state.
            _currentGwMonitorAlerts = new List<uint>();
            InitGWConnectionStatus();
            CheckGatewayMonitorInfo();
            // After the first check above, gateway polling repeats every 600,000 ms. Each tick
            // reads only the cached commissioning status and address, so parameter changes reach
            // it through the parameter-change handler.
            _scheduledGatewayMonitorTimer = new Jaldetia.Common.Utilities.Helpers.SaferTimer(false) { Interval = 10 * 60 * 1000 };
            _scheduledGatewayMonitorTimer.Elapsed += _scheduledGatewayMonitorTimer_Elapsed;
            _scheduledGatewayMonitorTimer.Start();
        }

        #region Events

        /// <summary>
        /// Publishes each recovery sequence transition as JSON, for example {"SequenceType":"Error
        /// Recovery","SequenceName":"X","SequenceStatus":"END"} for the End action. When a sequence
        /// ends with any termination mode other than Completed, the path program status also
        /// changes to ERROR.
        /// </summary>
        private void _errorManager_ErrorRecoverySequenceStatusChanged(ErrorRecoverySequenceStatusChangedEventArgs errorRecoverySequenceStatus)
        {
            Logger.Log(LogLevel.Info, $"MT CONNECT: Error Recovery Sequence Status Changed {errorRecoverySequenceStatus.ErrorRecoverySequenceStatus.ToString()}, Value {errorRecoverySequenceStatus.SequenceName}, IsResume {errorRecoverySequenceStatus.IsResume} , TerminationMode {errorRecoverySequenceStatus.TerminationMode}");
            var jsonSequence = new JObject
            {
                ["SequenceType"] = "Error Recovery",
                ["SequenceName"] = errorRecoverySequenceStatus.SequenceName,
                ["SequenceStatus"] = errorRecoverySequenceStatus.ErrorRecoverySequenceStatus.ToString().ToUpper()
            };
            string jsonSequenceString = JsonConvert.SerializeObject(jsonSequence);
            Logger.Log(LogLevel.Info, "MT CONNECT: Error recovery json string " + jsonSequenceString);
            MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.CURRENT_ERROR_RECOVERY_SEQUENCE_STATUS, jsonSequenceString, DataItemIds.NONE);
            if (errorRecoverySequenceStatus.ErrorRecoverySequenceStatus == SequenceAction.End && errorRecoverySequenceStatus.TerminationMode != ErrorTerminationDefaultMode.Completed)
            {
                Logger.Log(LogLevel.Info, "MT CONNECT: PathProgramStatus " + MtConnectPathProgramStatus.ERROR);
                MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.PATH_PROGRAM_STATUS, MtConnectPathProgramStatus.ERROR.ToString(), DataItemIds.NONE);
            }
        }

        /// <summary>
        /// Reacts to only a few parameter IDs; all others are logged at Trace and ignored. An
        /// authorization-type change republishes the connectivity configuration and refreshes the
        /// cached commissioning status that gates gateway polling. An address change only refreshes
        /// the cache, which the next poll then uses.
        /// </summary>
        private void _parameterManager_ParameterValueChanged(ParameterValueChangedEventArgs changedParameter)
        {
            Logger.Log(LogLevel.Trace, $"MT CONNECT: Updated parameter {changedParameter.ParameterType.ToString()}, Value {changedParameter.ParameterValue}");
            switch (changedParameter.ParameterType)
            {
                case ParameterIDs.PrinterConnectedToGatewayAuthorizationType:
                    UpdatePrinterConnectivityConfiguration();
                    UpdateConnectivityInfoDbParameters();
                    break;
                case ParameterIDs.PrinterConnectedToGatewayIPAddress:
                    UpdateConnectivityInfoDbParameters();
                    break;
                case ParameterIDs.MaterialLegacyBehavior:
                    // Republishes the material manager's current working mode, the same value
                    // UpdatePrintMode sends every 10 minutes.
                    MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.MATERIAL_COMPATIBILITY, _materialManager.CurrentWorkingMode.ToString(), DataItemIds.NONE);
                    break;
                case ParameterIDs.ExpectedMaterial0:
                case ParameterIDs.ExpectedMaterial1:
                case ParameterIDs.ExpectedMaterial2:
                case ParameterIDs.ExpectedMaterial3:
                case ParameterIDs.ExpectedMaterial4:
                case ParameterIDs.ExpectedMaterial5:
                    // Each expected-material slot forwards its raw new value, keyed by the
                    // parameter's name. The resolved display and license names come only from
                    // UpdateExpectedMaterials, which runs at startup and daily.
                    Logger.Log(LogLevel.Info, $"MT CONNECT: Expected Material {changedParameter.ParameterType.ToString()} with value {changedParameter.ParameterValue} ");
                    MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.CALIBRATION_PARAMETERS, changedParameter.ParameterValue, changedParameter.ParameterType.ToString());
                    break;

            }
        }

        /// <summary>
        /// Every 30 seconds, takes a single snapshot from the wet waste manager and sends its five
        /// readings, so all five items come from the same read.
        /// </summary>
        private void _scheduledWetWasteTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            IWetWasteInfo wasteInfo;
            wasteInfo = _wetWasteManager.GetWetWasteInfo();
            MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.LOAD_CELL_DISCONNETCTED, wasteInfo.WasteLoadCellDisconnected, DataItemIds.NONE);
            MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.WET_WASTE_PRESENT, wasteInfo.WetWasteInPlace, DataItemIds.NONE);
            MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.WET_WASTE_LOAD_CELL, wasteInfo.LoadCellAtoD, DataItemIds.NONE);
            MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.WET_WASTE_WEIGHT, wasteInfo.WetWasteWeight, DataItemIds.NONE);
            MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.WET_WASTE_WEIGHT_PERCENTAGE, wasteInfo.WetWasteWeightInPercent, DataItemIds.NONE);
        }

        private void _scheduledGatewayMonitorTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Runs the same commissioning-gated check that the constructor runs.
            CheckGatewayMonitorInfo();
        }

        /// <summary>
        /// Always publishes the new power state first. If the shutdown wizard was the last wizard
        /// begun, it then reports that wizard as complete. It decommissions from the gateway only
        /// when this printer is the hasp master, the long-cleanser shutdown was selected, and the
        /// change did not come from the error power button.
        /// </summary>
        private void OnPowerStateChanged(object sender, PowerStateChangedEventArgs e)
        {
            Logger.Log(LogLevel.Info, $"MT CONNECT: Update PowerState status - {e.ChangedData}, IsErrorPowerButtonPressed - {e.IsErrorPowerButtonPressed}, IsHaspMaster - {_isHaspMaster} , IsLongShutDownRunning - {_isLongShutDownRunning}.");
            UpdatePowerStateStatus(e.ChangedData);
            if (_isShutDownWizardRunning)
            {
                Logger.Log(LogLevel.Info, "MT CONNECT: ShutDownWizard is Running and send complete:");
                MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.CURRENT_MAINTENANCE_FUNCTION_AND_STATUS, WizardAction.Complete.ToString(), MTConnectCommon.shutDownWizardSequence);
            }
            if (_isHaspMaster && _isLongShutDownRunning && !e.IsErrorPowerButtonPressed)
            {
                Logger.Log(LogLevel.Info, "MT CONNECT: Update decommission parameters.");
                CertificateConfigurationHelper.DecommissionFromGW();
                // After decommissioning, the authorization type is set to 0 and the gateway
                // address and password to empty strings.
                _parameterManager.SetValue(ParameterIDs.PrinterConnectedToGatewayAuthorizationType, 0);
                _parameterManager.SetValue(ParameterIDs.PrinterConnectedToGatewayIPAddress, string.Empty);
                _parameterManager.SetValue(ParameterIDs.PrinterConnectedToGatewayPassword, string.Empty);
            }
        }

        /// <summary>
        /// Maps print path events onto adapter items. PATH_EXECUTION_DATA marks a path job as
        /// running and publishes its name, id, slice total and current slice. PROGRAM_STATE clears
        /// that mark for any status, but only Cancel and Completed send updates. SLICE_COMPLETE
        /// moves CURRENT_LAYER to the finished slice.
        /// </summary>
        private void OnPathExecutionDataChanged(object sender, PathExecutionDataChangedEventArgs e)
        {
            switch (e.DataItem)
            {
                case DataItemIds.PROGRAM_STATE:
                    // ChangedData must be a boxed MTConnectAdditionalStatuses here, or the cast
                    // throws. Each case below casts ChangedData to its own expected type in the
                    // same way.
                    MTConnectAdditionalStatuses status = (MTConnectAdditionalStatuses)e.ChangedData;
                    Logger.Log(LogLevel.Info, $"MT CONNECT: job status {status}");
                    _isGcpJobRunning = false;
                    if (status == MTConnectAdditionalStatuses.Cancel)
                    {
                        // A cancel is reported as PROGRAM_STOPPED with path status ABORTED.
                        MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.PROGRAM_STATE, "PROGRAM_STOPPED", MTConnectAdditionalStatuses.Cancel);
                        MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.PATH_PROGRAM_STATUS, MtConnectPathProgramStatus.ABORTED.ToString(), DataItemIds.NONE);
                    }
                    else if (status == MTConnectAdditionalStatuses.Completed)
                    {
                        UpdateJobDataValues();
                        // A completion is reported as PROGRAM_COMPLETED with path status COMPLETE.
                        MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.PROGRAM_STATE, "PROGRAM_COMPLETED", MTConnectAdditionalStatuses.Completed);
                        MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.PATH_PROGRAM_STATUS, MtConnectPathProgramStatus.COMPLETE.ToString(), DataItemIds.NONE);
                    }
                    break;
                case DataItemIds.PATH_EXECUTION_DATA:
                    var pathData = (MtConnectPathExecutionData)e.ChangedData;
                    _isGcpJobRunning = true;
                    Logger.Log(LogLevel.Info, $"MT CONNECT: JobName {pathData.JobName}, Total Slices {pathData.SliceTotal}, CurrentLayer {pathData.CurrentSliceId}, PrintJobId {pathData.PrintJobId}");
                    MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.JOB_NAME, pathData.JobName, DataItemIds.NONE);
                    MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.PRINT_JOB_ID, pathData.PrintJobId, DataItemIds.NONE);
                    MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.TOTAL_NUM_OF_LAYERS, pathData.SliceTotal, DataItemIds.NONE);
                    MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.CURRENT_LAYER, pathData.CurrentSliceId, DataItemIds.NONE);
                    // Each execution-data event also sets the path status to EXECUTING.
                    MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.PATH_PROGRAM_STATUS, MtConnectPathProgramStatus.EXECUTING.ToString(), DataItemIds.NONE);

                    break;
                case DataItemIds.SLICE_COMPLETE:
                    var sliceId = (int)e.ChangedData;
                    Logger.Log(LogLevel.Info, $"MT CONNECT: slice ID {sliceId} complete.");
                    MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.CURRENT_LAYER, sliceId, DataItemIds.NONE);
                    break;

            }
        }

        /// <summary>
        /// Reads the job id and name from the print manager's current PrintJob at the moment the
        /// event fires, and marks the path status READY.
        /// </summary>
        private void OnPrintJobReceived(object sender, EventArgs e)
        {
            Logger.Log(LogLevel.Info, $"MT CONNECT: PrintJobReceived. MtConnectPathProgramStatus {MtConnectPathProgramStatus.READY.ToString()}, PrintJobId {_printManager.PrintJob.JobId}, PrintJobName {_printManager.PrintJob.JobName}");
            MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.PATH_PROGRAM_STATUS, MtConnectPathProgramStatus.READY.ToString(), DataItemIds.NONE);
            MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.PRINT_JOB_ID, _printManager.PrintJob.JobId, DataItemIds.NONE);
            MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.JOB_NAME, _printManager.PrintJob.JobName, DataItemIds.NONE);
        }

        private void WizardUserSelectionChanged(object sender, WizardUserSelectionChangedEventArgs e)
        {
            Logger.Log(LogLevel.Info, "MT CONNECT: Wizard with user selection " + e.UserSelectionValue);
            MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.CURRENT_MAINTENANCE_TYPE, e.UserSelectionValue, DataItemIds.NONE);
            // The selection is compared with the long-cleanser shutdown selection, so any other
            // choice clears the flag.
            _isLongShutDownRunning = e.UserSelectionValue == MTConnectCommon.shutDownLongCleansersUserSelection;
            Logger.Log(LogLevel.Info, $"MT CONNECT: IsLongShutDownRunning {_isLongShutDownRunning}");
        }

        /// <summary>
        /// Begin clears the job items to empty or zero and zeroes the estimated material weights.
        /// It then announces the sequence, sends the pre-start and per-sequence parameters, records
        /// whether this is the shutdown wizard and resets the maintenance-type selection. Complete
        /// announces the end and re-sends the per-sequence parameters after the wizard has run.
        /// Abort only announces.
        /// </summary>
        private void OnWizardStatusChanged(object sender, WizardStatusChangedEventArgs e)
        {
            switch (e.WizardStatus)
            {
                case WizardAction.Begin:
                    Logger.Log(LogLevel.Info, $"MT CONNECT: Wizard begin {e.SequenceName}. JobName = {string.Empty} , PrintJobId = 0, Total Slices = 0, CurrentLayer = 0");
                    MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.JOB_NAME, string.Empty, DataItemIds.NONE);
                    MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.PRINT_JOB_ID, 0, DataItemIds.NONE);
                    MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.TOTAL_NUM_OF_LAYERS, 0, DataItemIds.NONE);
                    MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.CURRENT_LAYER, 0, DataItemIds.NONE);
                    MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.ESTIMATED_PRINT_TIME, 0, DataItemIds.NONE);
                    MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.PRINT_TIME_REMAINING, 0, DataItemIds.NONE);
                    ResetEstimatedMaterialAmount();
                    MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.CURRENT_MAINTENANCE_FUNCTION_AND_STATUS, WizardAction.Begin.ToString(), e.SequenceName);
                    UpdateParametersBeforeWizardStarted(e.SequenceName);
                    UpdateWizardParameters(e.SequenceName);
                    _isShutDownWizardRunning = e.SequenceName == MTConnectCommon.shutDownWizardSequence;
                    Logger.Log(LogLevel.Info, $"MT CONNECT: IsShutDownWizardRunning = {_isShutDownWizardRunning}");
                    // Runs last on Begin, after the pattern test type may have been sent, and
                    // clears _isLongShutDownRunning. A long-shutdown selection therefore counts
                    // only if it arrives after the Begin event.
                    ResetUserSelectionForWizard();
                    break;
                case WizardAction.Abort:
                    Logger.Log(LogLevel.Info, "MT CONNECT: Wizard aborted " + e.SequenceName);
                    MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.CURRENT_MAINTENANCE_FUNCTION_AND_STATUS, WizardAction.Abort.ToString(), e.SequenceName);

                    break;
                case WizardAction.Complete:
                    Logger.Log(LogLevel.Info, "MT CONNECT: Wizard completed " + e.SequenceName);
                    MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.CURRENT_MAINTENANCE_FUNCTION_AND_STATUS, WizardAction.Complete.ToString(), e.SequenceName);
                    UpdateWizardParameters(e.SequenceName);
                    break;
            }
        }

        /// <summary>
        /// Sends the pattern-test and shutdown reset values to CURRENT_MAINTENANCE_TYPE in that
        /// order, then clears the long-shutdown flag.
        /// </summary>
        private void ResetUserSelectionForWizard()
        {
            Logger.Log(LogLevel.Info, "MT CONNECT: Reset User Selection for wizards.");
            MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.CURRENT_MAINTENANCE_TYPE, MTConnectCommon.patternTestTypeSelectionReset, DataItemIds.NONE);
            MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.CURRENT_MAINTENANCE_TYPE, MTConnectCommon.shutDownTypeSelectionReset, DataItemIds.NONE);
            _isLongShutDownRunning = false;
        }

        private void _maintenanceDataManager_MaintenanceDataUpdate(object sender, MaintenanceDataEventArgs e)
        {
        }

        #endregion
        #region Public

        /// <summary>
        /// Both client names return the type name captured in the constructor, so the printer sees
        /// one name for both registrations.
        /// </summary>
        public string PrinterStatusClientName
        {
            get { return _registeredClassName; }
        }

        public string PrinterClientName
        {
            get { return _registeredClassName; }
        }

        /// <summary>
        /// The constructor does not register with the printer, so this must be called separately.
        /// UnRegisterNotifications removes both registrations again.
        /// </summary>
        public void RegisterToPrinter()
        {
            _printer.RegisterToPrinterClients(this);
            _printer.RegisterToPrinterStatusClients(this);
        }

        public IClearAlert Alerts { get; set; }

        /// <summary>
        /// Receives the full current alert set and reports only the difference from the previous
        /// call. For example, a previous set {A, B} and a current set {B, C} send Add for C and
        /// Remove for A; B is not resent. Membership uses the equality the IAlert instances
        /// provide. The lock keeps concurrent calls from interleaving their diffs.
        /// </summary>
        public void UpdateAlerts(IEnumerable<IAlert> currentAlerts)
        {
            lock (_alertsLock)
            {
                _currentAlerts = currentAlerts;

                foreach (var alert in _currentAlerts)
                {
                    var shortName = _printer.ErrorTable[alert.Code].ShortName;
                    if (!_prevAlerts.Contains(alert))
                    {
                        // An alert counts as a fault unless its code is a warning or an
                        // installation code. The severity string comes from the same evaluator.
                        var isFault = !(ErrorEvaluator.IsWarning(alert.Code) || ErrorEvaluator.IsInstallation(alert.Code));
                        Logger.Log(LogLevel.Info, $"MT CONNECT: Error - description - {alert.Description}, nativeCode - {alert.Code},  nativeSeverity - {ErrorEvaluator.GetErrorSeverity(alert.Code)}, isFault - {isFault}, errorAction - {MTConnectErrorAction.Add}");
                        MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateCondition(alert.Description, alert.Code.ToString(), ErrorEvaluator.GetErrorSeverity(alert.Code).ToString(), isFault, MTConnectErrorAction.Add);
                    }
                }
                foreach (var prevAlert in _prevAlerts)
                {
                    if (!_currentAlerts.Contains(prevAlert))
                    {
                        var isFault = !(ErrorEvaluator.IsWarning(prevAlert.Code) || ErrorEvaluator.IsInstallation(prevAlert.Code));
                        Logger.Log(LogLevel.Info, $"MT CONNECT: Error - description - {prevAlert.Description}, nativeCode - {prevAlert.Code},  nativeSeverity - {ErrorEvaluator.GetErrorSeverity(prevAlert.Code)}, isFault - {isFault}, errorAction - {MTConnectErrorAction.Remove}");
                        MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateCondition(prevAlert.Description, prevAlert.Code.ToString(), ErrorEvaluator.GetErrorSeverity(prevAlert.Code).ToString(), isFault, MTConnectErrorAction.Remove);
                    }
                }
                // Keeps the caller's sequence itself as the baseline for the next diff.
                _prevAlerts = _currentAlerts;
            }
        }
        #endregion
        #region Hasp
        private void OnHaspPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only InitCompleted is handled. It records whether this plug is the serial master and
            // loads the plug id and the licensed package names.
            switch (e.PropertyName)
            {
                case "InitCompleted":
                    Logger.Log(LogLevel.Info,"MT CONNECT: Hasp - InitCompleted; Start RetrieveLicenseData()");
                    _isHaspMaster = _haspDataStorageApi.IsSerialMaster;
                    Logger.Log(LogLevel.Info, $"IsSerialNumberMaster = {_isHaspMaster}");
                    RetrieveLicenseData();
                    break;
            }
        }
        #endregion
        #region Material

        private int _numOfHeads;

        private void OnWeightChanged(object sender, MaterialConsumptionEventArgs e)
        {
        }

        /// <summary>
        /// Adds volumeMg divided by filterFactor to the channel total (120 and 1.5 add 80), then
        /// republishes every cartridge configured for that channel. It holds the parameter
        /// manager's consumption lock, and UpdateCartridgeStatus takes _materialsLock inside it, so
        /// here the two locks are taken in that order. A filterFactor of zero adds infinity,
        /// because float division does not throw.
        /// </summary>
        private void UpdateMaterialUsage(int channel, float volumeMg, float filterFactor)
        {
            lock (_parameterManager.MaterialConsumptionLock)
            {
                _usedMaterialList[channel] += volumeMg / filterFactor;
                var cartridgeIndexList = _machineConfiguration.AllCartridgesPerChannelList[channel];
                for (int i = 0; i < cartridgeIndexList.Count; i++)
                {
                    // Converts the cartridge enum value to its position in Enum.GetValues, which
                    // is sorted by value. With members valued 0, 1 and 2, the value 2 gives
                    // position 2, which is the cartridge index UpdateCartridgeStatus expects.
                    var index = Array.IndexOf(Enum.GetValues(cartridgeIndexList[i].GetType()),
                        cartridgeIndexList[i]);
                    UpdateCartridgeStatus(index);
                }
            }
        }

        private void OnMaterialManagerActiveCartridgeChanged(object sender, ChannelBayBoolEventArgs e)
        {
            Logger.Log(LogLevel.Trace, $"(MT CONNECT: Cartridge {e.Cartridge} active changed to {e.BoolValue}");
            // Sends only the active flag for the cartridge named in the event, without the full
            // status refresh.
            MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.CARTRIDGE_ACTIVE, e.BoolValue, e.Cartridge);
        }

        private void OnMaterialManagerCartridgeChanged(object sender, CartridgeChangedEventArgs e)
        {
            // Refreshes the single cartridge whose index is stored in the event's material info.
            UpdateCartridgeStatus(e.Material.CartridgeInfo.CartridgeIndex);
        }

        /// <summary>
        /// Refreshes every cartridge the material manager holds, indexes 0 through Materials.Length
        /// − 1, on each 10-minute tick.
        /// </summary>
        private void PeriodicUpdateCartridges()
        {
            Logger.Log(LogLevel.Info, "(MT CONNECT: Start PeriodicUpdateCartridges.");
            for (int cartridge = 0; cartridge < _materialManager.Materials.Length; cartridge++)
            {
                UpdateCartridgeStatus(cartridge);
            }
        }
        /// <summary>
        /// For each channel, the configured parameter holds a material type id. The id is resolved
        /// to its display and license names and sent as JSON shaped
        /// {"MaterialId":N,"DisplayName":..,"LicenseName":..}, keyed by the channel number.
        /// </summary>
        private void UpdateExpectedMaterials()
        {
            for (int channel = 0; channel < _machineConfiguration.ExpectedMaterials.Length; channel++)
            {
                int materialTypeId = _parameterManager.GetIntegerValue(_machineConfiguration.ExpectedMaterials[channel]);
                IMaterialData materialData = _parameterManager.GetMaterialById(materialTypeId);
                Logger.Log(LogLevel.Info, $"MT CONNECT: Expected Material {_machineConfiguration.ExpectedMaterials[channel].ToString()} with MaterialId { materialTypeId }, DisplayName { materialData.UserFriendlyName }, LicenseName { materialData.LicenseName}, for channel { channel }");
                JObject jsonObject1 = new JObject
                {
                    ["MaterialId"] = materialTypeId,
                    ["DisplayName"] = materialData.UserFriendlyName,
                    ["LicenseName"] = materialData.LicenseName
                };
                string jsonStringToSend1 = JsonConvert.SerializeObject(jsonObject1);
                Logger.Log(LogLevel.Info, $"MT CONNECT: ExpectedMaterialCh{channel} Info json string {jsonStringToSend1}");
                MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.EXPECTED_MATERIAL_INFO, jsonStringToSend1, channel);
            }
        }

        /// <summary>
        /// Publishes one cartridge's whole state: a JSON summary plus separate items keyed by the
        /// cartridge index. Weights are kept in milligrams and divided by 1,000,000 with three
        /// decimals, so 2,345,678 mg becomes "2.346". The lock stops event-driven and timer-driven
        /// refreshes from interleaving their updates.
        /// </summary>
        private void UpdateCartridgeStatus(int cartridge)
        {
            lock (_materialsLock)
            {
                ICartridgeInfo info = _materialManager.Materials[cartridge].CartridgeInfo;
                IMaterialConfiguration materialConfiguration = _materialManager.Materials[cartridge].Configuration;
                JObject jsonObject = new JObject
                {
                    ["Present"] = info.Present,
                    ["Authenticated"] = info.Authenticated,
                    ["Enabled"] = info.Enabled,
                    ["WeightCounterKg"] = (info.WeightCounterMg / 1000000f).ToString("0.000"),
                    ["ExtraWeightMg"] = (info.ExtraWeightMg / 1000000f).ToString("0.000"),
                    ["CalculatedWeightKg"] = (info.CalculatedWeightMg / 1000000f).ToString("0.000"),
                    ["SelfWeightKg"] = (info.SelfWeightMg / 1000000f).ToString("0.000"),
                    ["LeftoverWeightKg"] = (info.LeftoverWeightMg / 1000000f).ToString("0.000"),
                    ["CureFactor"] = materialConfiguration.CureFactor.ToString("0.00")
                };
                string jsonString = JsonConvert.SerializeObject(jsonObject);
                Logger.Log(LogLevel.Trace, $"MT CONNECT: Cartridge {cartridge} Info json string {jsonString}");
                MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.CARTRIDGE_INFO, jsonString, cartridge);
                MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.CARTRIDGE_STATUS, info.CartridgeStatus, cartridge);
                MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.CARTRIDGE_USER_FRIENDLY_NAME, materialConfiguration.UserFriendlyName, cartridge);
                MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.CARTRIDGE_LICENSE_NAME, info.LicenseName, cartridge);
                MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.CARTRIDGE_ID, info.Id, cartridge);
                MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.CARTRIDGE_SERIAL_NUMBER, info.SerialNumber, cartridge);
                // The weight counter item carries the net weight on the same kilogram scale, not
                // the WeightCounterMg value used in the JSON.
                var weightCounterString = (info.NetWeightMg / 1000000f).ToString("0.000");
                MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.CARTRIDGE_WEIGHT_COUNTER, weightCounterString, cartridge);
                MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.CARTRIDGE_LOAD_CELL, info.LoadCellAtoD, cartridge);
                MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.CARTRIDGE_ACTIVE, info.Active, cartridge);
                MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.CARTRIDGE_EXPIRATION_DATE, info.ExpirationDate, cartridge);
                MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.CARTRIDGE_BATCH_NUMBER, info.BatchNumber, cartridge);
                // The net nominal weight item is computed from InitialWeightMg on the same scale.
                var netNominalWeight = (info.InitialWeightMg / 1000000f).ToString("0.000");
                MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.CARTRIDGE_NET_NOMINAL_WEIGHT, netNominalWeight, cartridge);
                MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.CARTRIDGE_SUPPORT, materialConfiguration.IsSupport, cartridge);
                Logger.Log(LogLevel.Trace, $"(MT CONNECT: Cartridge  {cartridge}, Material name = {info.LicenseName} , NetWeightMg = {weightCounterString}, InitialWeightMg = {netNominalWeight})");

            }
        }
        #endregion
        #region Counters

        #endregion
        #region PrintHeads
        /// <summary>
        /// Called when firmware versions arrive. It only queues OnUpdateGotVersion on the
        /// executer's general queue, and the queued method does the actual work.
        /// </summary>
        public override void UpdateGotVersion()
        {
            var args = ManagerArgsBase.NoArgs;
            Action<ManagerArgsBase> method = OnUpdateGotVersion;
            _managerExecuter.AddEventToQueue((int)ManagerQueues.GeneralMessageQueue, args, method);
        }
        /// <summary>
        /// Stores the board versions for UpdateInstalledVersions; nothing is sent here. The head
        /// board string is day-month-year_V followed by the version, each as two uppercase hex
        /// digits. For example, day 9, month 3, year 24 and version 10 give "09-03-18_V0A".
        /// </summary>
        private void OnUpdateGotVersion(ManagerArgsBase args)
        {
            Logger.Log(LogLevel.Info, "(MT CONNECT: Got FW versions.)");
            var version = _printer.Version;
            string headBoardVersion = version.Headboard.Day.ToString("X2") + "-";
            headBoardVersion += version.Headboard.Month.ToString("X2") + "-";
            headBoardVersion += version.Headboard.Year.ToString("X2") + "_";
            headBoardVersion += "V" + version.Headboard.Version.ToString("X2");
            _headBoardVersion = headBoardVersion;
            _mainBoardVersion = version.FirmwareVersion;
            _secondaryBoardRevision = version.CurrentSecondaryBoard;
            _expansionBoardVersion = version.ExpansionBoardVersion;
            _headBoardRevision = version.Headboard.AssemblyVersion.ToString();
            _mainBoardRevision = version.BoardRevision;
        }
        /// <summary>
        /// Queued in the same way as the version callback. The queued method only logs; the serial
        /// numbers themselves are read from the printer by UpdatePrintHeadsSerialNumber.
        /// </summary>
        public override void UpdateGotPrintHeadsSerialNumber()
        {
            var args = ManagerArgsBase.NoArgs;
            Action<ManagerArgsBase> method = OnUpdateGotPrintHeadsSerialNumber;
            _managerExecuter.AddEventToQueue((int)ManagerQueues.GeneralMessageQueue, args, method);
        }

        private void OnUpdateGotPrintHeadsSerialNumber(ManagerArgsBase args)
        {
            Logger.Log(LogLevel.Info, "(MT CONNECT: Got print head serial number)");
        }

        /// <summary>
        /// When the printer's serial number list is present, sends each head's serial number keyed
        /// by head index, up to the configured head count. Prototype machines also get "N/A" at
        /// index 2. It runs every 10 minutes and after the PH replacement sequence.
        /// </summary>
        private void UpdatePrintHeadsSerialNumber()
        {
            if (_printer.HeadSerialNumber != null)
            {
                for (int head = 0; head < _numOfHeads; head++)
                {
                    MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.ID_DESIGNATION, _printer.HeadSerialNumber[head].SerialNumbers, head);
                    Logger.Log(LogLevel.Trace, $"(MT CONNECT: UpdatePrintHeadsSerialNumber HeadIndex : {head}, PrintHeadSerialNumber : {_printer.HeadSerialNumber[head].SerialNumbers})");
                }

                if (_machineConfiguration.MachineType == MachineType.Prototype)
                {
                    MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.ID_DESIGNATION, "N/A", 2);
                    Logger.Log(LogLevel.Trace, $"(MT CONNECT: UpdatePrintHeadsSerialNumber HeadIndex : 2 , PrintHeadSerialNumber : N/A)");
                }
            }
        }

        #endregion

        #region Printer
        /// <summary>
        /// Queues a status refresh on the executer's general queue.
        /// </summary>
        public override void UpdatePrinterStatus()
        {
            var args = ManagerArgsBase.NoArgs;
            Action<ManagerArgsBase> method = OnUpdatePrinterStatus;
            _managerExecuter.AddEventToQueue((int)ManagerQueues.GeneralMessageQueue, args, method);
        }

        private void OnUpdatePrinterStatus(ManagerArgsBase args)
        {
            Logger.Log(LogLevel.Trace, "(MT CONNECT: Got printer status changed.)");
            // Sends the printer's current status text, or null once the printer reference has been
            // cleared.
            MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.PRINTER_STATUS, _printer?.Status.ToString(), DataItemIds.NONE);
        }
        #endregion
        #region StateMachine

        /// <summary>
        /// On each State change, sends the state's name to three items: application mode (with the
        /// print-from-maintenance flag as the key argument), program state and machine mode. Other
        /// property names do nothing.
        /// </summary>
        private void OnStateMachinePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "State")
            {
                // The First call below throws InvalidOperationException if the state value matches
                // no public static field of ApplicationState.
                ApplicationState state = _stateMachine.State;
                // An aliased state may print under another of its names, so the adapter gets the
                // state's own (first declared) name.
                var stateName = typeof(ApplicationState).GetFields(BindingFlags.Public | BindingFlags.Static).First(f => state.Equals(f.GetValue(null))).Name;
                Logger.Log(LogLevel.Trace, $"MT CONNECT: ApplicationState = {state}; PrinterStatus = {_printer?.Status} IsPrintFromMaintenance = {_maintenanceManager.IsPrintFromMaintenance}");
                MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.APPLICATION_MODE, stateName, _maintenanceManager.IsPrintFromMaintenance);
                MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.PROGRAM_STATE, stateName, DataItemIds.NONE);
                MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.MACHINE_MODE, stateName, DataItemIds.NONE);
            }
            else if (e.PropertyName == "UserPrompt")
            {
            }
        }
        #endregion
        #region Scheduler
        /// <summary>
        /// Runs hourly: first the counters, then the six constant float parameters.
        /// </summary>
        private void ScheduledCountersTimerElapsed(object sender, EventArgs e)
        {
            PeriodicCountersSend();
            RetrieveDbParameters(_constDbParamIdsTuple);
        }

        /// <summary>
        /// A counter whose units are cc is divided by 1000 and formatted with three decimals, so
        /// 12345 becomes "12.345"; counters in other units are sent unchanged. Every item is keyed
        /// by the counter's name, and the index is used only in the log line.
        /// </summary>
        private void PeriodicCountersSend()
        {
            var periodicCounters = _parameterManager.GetCounters();
            int index = 1;
            foreach (var periodicCounter in periodicCounters)
            {
                var periodicCounterValue = periodicCounter.Value;
                var periodicCounterThreshold = periodicCounter.Threshold;
                if (periodicCounter.Units == Units.cc)
                {
                    var periodicCounterValueStr = (periodicCounterValue / 1000.0f).ToString("0.000");
                    var periodicCounterThresholdStr = (periodicCounterThreshold / 1000.0f).ToString("0.000");
                    MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.COUNTER_VALUE, periodicCounterValueStr, periodicCounter.Name);
                    MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.COUNTER_THRESHOLD, periodicCounterThresholdStr, periodicCounter.Name);
                    Logger.Log(LogLevel.Trace, $"MT CONNECT: COUNTERS - Index {index}, Name {periodicCounter.Name}, Value {periodicCounterValueStr}, Threshold {periodicCounterThresholdStr}");
                }
                else
                {
                    MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.COUNTER_VALUE, periodicCounterValue, periodicCounter.Name);
                    MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.COUNTER_THRESHOLD, periodicCounterThreshold, periodicCounter.Name);
                    Logger.Log(LogLevel.Trace, $"MT CONNECT: COUNTERS - Index {index}, Name {periodicCounter.Name}, Value {periodicCounterValue}, Threshold {periodicCounterThreshold}");
                }

                index++;
            }
        }

        /// <summary>
        /// Builds the daily backup JSON from the first calibration record only. With two channels
        /// it looks like
        /// {"HaspBackupPrintHeadVpp":[{"PrintheadVppCh0":".."},{"PrintheadVppCh1":".."}],"HaspBackupPrintHeadDropWeight":[...]}.
        /// Each channel becomes its own one-key object in an array, so both the key and the array
        /// order carry the channel.
        /// </summary>
        private void PeriodicCalibrationsBackupToHaspSend()
        {
            ICalibrationData[] calibrationsArr = _parameterManager.GetCalibrations(false);
            JObject jsonObjectsList = new JObject();
            JArray jsonObjectPrintheadVppCal = new JArray();
            JArray jsonObjectPrintheadDropWeightCal = new JArray();
            string jsonStringToSend;

            for (int i = 0; i < calibrationsArr[0].PrintHeadVppArr.Length; i++)
            {
                JObject jsonObject = new JObject
                {
                    [$"PrintheadVppCh{i}"] = calibrationsArr[0].PrintHeadVppArr[i].ToString()
                };
                jsonObjectPrintheadVppCal.Add(jsonObject);
            }

            for (int i = 0; i < calibrationsArr[0].PrintheadDropWeightArr.Length; i++)
            {
                JObject jsonObject = new JObject
                {
                    [$"PrintheadDropWeightCh{i}"] = calibrationsArr[0].PrintheadDropWeightArr[i].ToString()
                };
                jsonObjectPrintheadDropWeightCal.Add(jsonObject);
            }

            jsonObjectsList["HaspBackupPrintHeadVpp"] = jsonObjectPrintheadVppCal;
            jsonObjectsList["HaspBackupPrintHeadDropWeight"] = jsonObjectPrintheadDropWeightCal;

            jsonStringToSend = JsonConvert.SerializeObject(jsonObjectsList);
            Logger.Log(LogLevel.Info, $"MT CONNECT: PeriodicHeadsCalibrationsBackupToHaspSend json - " + jsonStringToSend);
            MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.HASP_BACKUP_CALIBRATION, jsonStringToSend, DataItemIds.NONE);
        }

        /// <summary>
        /// Each backup parameter becomes a one-key object of the form {name: value text} in the
        /// HaspBackupParameters array. Because every name sits in its own object, a repeated name
        /// yields two entries instead of one overwriting the other.
        /// </summary>
        private void PeriodicParametersBackupToHaspSend()
        {
            IParameter[] backupParamArr = _parameterManager.GetParametersBackupToHasp();
            JObject jsonObjectsList = new JObject();
            JArray jsonObjectParams = new JArray();
            string jsonStringToSend;

            foreach (var param in backupParamArr)
            {
                var paramName = param.Name;
                var paramValue = _parameterManager.GetValue(param);
                JObject jsonObject = new JObject
                {
                    [param.Name] = paramValue.ToString()
                };
                jsonObjectParams.Add(jsonObject);
            }
            jsonObjectsList["HaspBackupParameters"] = jsonObjectParams;
            jsonStringToSend = JsonConvert.SerializeObject(jsonObjectsList);
            Logger.Log(LogLevel.Info, $"MT CONNECT: PeriodicParametersBackupToHaspSend json - " + jsonStringToSend);
            MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.HASP_BACKUP_PARAMETERS, jsonStringToSend, DataItemIds.NONE);
        }

        /// <summary>
        /// Runs once a day: disk space, the two hasp backups, the axis tables and the expected
        /// materials.
        /// </summary>
        private void ScheduledOnceDayTimerElapsed(object sender, EventArgs e)
        {
            UpdateFreeDiskSpace();
            PeriodicParametersBackupToHaspSend();
            PeriodicCalibrationsBackupToHaspSend();
            UpdateAxesMapping();
            UpdateExpectedMaterials();
        }

        /// <summary>
        /// Runs every 10 minutes and publishes the slower-changing state in this order. Values
        /// stored by earlier callbacks, such as board versions, license data and the Bofa flag, are
        /// sent as they stand at this tick.
        /// </summary>
        private void ScheduledCommonTimerElapsed(object sender, EventArgs e)
        {
            UpdateInstalledVersions();
            UpdatePrintHeadVoltage();
            UpdateCommonData();
            UpdateLicenseAndHaspInfo();
            UpdatePrintMode();
            UpdatePrintHeadsSerialNumber();
            PeriodicUpdateCartridges();
            UpdateJobDataValues();
            UpdatePrinterConnectivityConfiguration();
            UpdateShortPeriodCounters();
        }
        #endregion
        #region Notifications
        /// <summary>
        /// Subscribes to the printer's hardware objects while holding the printer's update lock.
        /// Calling it twice attaches each handler twice, because += on an event does not check for
        /// duplicates.
        /// </summary>
        public void RegisterNotifications()
        {
            lock (_printer.UpdateLock)
            {
                foreach (IPrinthead head in _printer.Printheads)
                {
                    head.Heater.PropertyChanged += OnPrintheadPropertyChanged;
                    head.MaterialReservoirStatus.PropertyChanged += MaterialReservoirStatus_PropertyChanged;
                }

                foreach (IChannelHeater blockHeater in _printer.BlockHeaters)
                {
                    blockHeater.PropertyChanged += OnBlockheaterPropertyChanged;
                }

                foreach (IEnvironment env in _printer.Environments)
                {
                    env.PropertyChanged += OnPrinterStatusPropertyChanged;
                }

                foreach (IFan fan in _printer.Fans)
                {
                    fan.PropertyChanged += OnPrinterStatusPropertyChanged;
                }

                _printer.Maintenance.PropertyChanged += OnPrinterStatusPropertyChanged;

                _printer.Preheater.PropertyChanged += OnPrinterStatusPropertyChanged;
                _printer.Safety.PropertyChanged += OnPrinterStatusPropertyChanged;
                _printer.PressVac.PropertyChanged += OnPrinterStatusPropertyChanged;
                _printer.PropertyChanged += OnPrinterStatusPropertyChanged;
            }
        }

        /// <summary>
        /// Reverses RegisterNotifications and also removes this object from both printer client
        /// lists. Removing a handler that was never added has no effect on a C# event.
        /// </summary>
        private void UnRegisterNotifications()
        {
            Logger.Log(LogLevel.Trace, $"UnRegisterNotifications ");
            foreach (IPrinthead head in _printer.Printheads)
            {
                head.Heater.PropertyChanged -= OnPrintheadPropertyChanged;
                head.MaterialReservoirStatus.PropertyChanged -= MaterialReservoirStatus_PropertyChanged;
            }

            foreach (IChannelHeater blockHeater in _printer.BlockHeaters)
            {
                blockHeater.PropertyChanged -= OnBlockheaterPropertyChanged;
            }

            foreach (IEnvironment env in _printer.Environments)
            {
                env.PropertyChanged -= OnPrinterStatusPropertyChanged;
            }

            if (_printer.MaterialsCabinet != null)
            {
                foreach (ICartridgeLevel cartridgeLevel in _printer.MaterialsCabinet)
                {
                    cartridgeLevel.PropertyChanged -= OnPrinterStatusPropertyChanged;
                }
            }

            if (_printer.Fans != null)
            {
                foreach (IFan fan in _printer.Fans)
                {
                    fan.PropertyChanged -= OnPrinterStatusPropertyChanged;
                }
            }

            _printer.Maintenance.PropertyChanged -= OnPrinterStatusPropertyChanged;

            _printer.Preheater.PropertyChanged -= OnPrinterStatusPropertyChanged;
            _printer.Safety.PropertyChanged -= OnPrinterStatusPropertyChanged;
            _printer.PressVac.PropertyChanged -= OnPrinterStatusPropertyChanged;
            _printer.PropertyChanged -= OnPrinterStatusPropertyChanged;

            _printer.RemoveFromPrinterClients(this);
            _printer.RemoveFromPrinterStatusClients(this);
        }

        /// <summary>
        /// Routes a printhead heater's property changes by name, with the heater's channel.
        /// SetTemperature and Pwm go through ProcessHeaterPropertyChange with their own HeaterType,
        /// so they reach separate items.
        /// </summary>
        private void OnPrintheadPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (sender is IChannelHeater heater)
            {
                switch (e.PropertyName)
                {
                    case "CurrentTemperature":
                        ProcessHeaterPropertyChange(HeaterType.Printhead, heater.CurrentTemperature, heater.Channel);
                        break;
                    case "AtTemperature":
                        ProcessHeaterStatusChange(HeaterType.Printhead, heater.AtTemperature, heater.Channel);
                        break;
                    case "SetTemperature":
                        ProcessHeaterPropertyChange(HeaterType.SetTemperature, heater.SetTemperature, heater.Channel);
                        break;
                    case "Pwm":
                        ProcessHeaterPropertyChange(HeaterType.Pwm, heater.Pwm, heater.Channel);
                        break;
                }
            }
        }

        /// <summary>
        /// Level sends the level and threshold for the reservoir's channel. PumpSpeedSps leads to
        /// PumpLevelSensorChanged. PumpTurnOnCounter calls the accumulator reset for that channel.
        /// </summary>
        private void MaterialReservoirStatus_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (sender is IChannelMaterialReservoirStatus materialReservoirStatus)
            {
                switch (e.PropertyName)
                {
                    case "Level":
                        ProcessChannelMaterialPropertyChange(materialReservoirStatus.Level,
                            materialReservoirStatus.Channel, materialReservoirStatus.Threshold);
                        break;
                    case "PumpTurnOnCounter":
                        ResetChannelMaterialAccumulator(materialReservoirStatus.Channel);
                        break;
                    case "PumpSpeedSps":
                        PumpLevelSensorChanged(materialReservoirStatus.Channel, materialReservoirStatus);
                        break;
                }
            }
        }

        private void PrintMaterialLevel(int cartridge, int channel)
        {
            ICartridgeInfo info = _materialManager.Materials[cartridge].CartridgeInfo;
        }

        /// <summary>
        /// Goes on only when the pump content is not "off" in any letter case and the channel's
        /// active cartridge, taken as an int, lies from 0 through 11.
        /// </summary>
        private void PumpLevelSensorChanged(int ch, IChannelMaterialReservoirStatus status)
        {
            if (status != null)
            {
                if (status.PumpContent.ToLower() != "off" &&
                    (int)_materialManager.ActiveCartridge[ch] >= 0 &&
                    (int)_materialManager.ActiveCartridge[ch] <= 11)
                    PrintMaterialLevel(
                        (int)_materialManager.ActiveCartridge[ch], ch);
            }
        }


        /// <summary>
        /// Block heaters report only their current temperature and at-temperature status, each with
        /// the heater's channel.
        /// </summary>
        private void OnBlockheaterPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (sender is IChannelHeater heater)
            {
                switch (e.PropertyName)
                {
                    case "CurrentTemperature":
                        ProcessHeaterPropertyChange(HeaterType.Blockheater, heater.CurrentTemperature, heater.Channel);
                        break;
                    case "AtTemperature":
                        ProcessHeaterStatusChange(HeaterType.Blockheater, heater.AtTemperature, heater.Channel);
                        break;
                }
            }
        }

        /// <summary>
        /// One handler serves heaters, environments, fans, cartridge levels, maintenance, safety,
        /// press-vac, the printer and a status monitor, and it dispatches on the sender's runtime
        /// type. The first matching test wins, so the order decides the branch for an object
        /// implementing several of these interfaces. A sender matching none of them is cast to
        /// IPrinterStatusMonitor, and that cast throws for any other type.
        /// </summary>
        private void OnPrinterStatusPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (sender is IHeater heater)
            {
                switch (e.PropertyName)
                {
                    case "CurrentTemperature":
                        ProcessHeaterPropertyChange(HeaterType.Preheater, heater.CurrentTemperature);
                        break;
                }
            }
            else if (sender is IEnvironment temperature)
            {
                switch (e.PropertyName)
                {
                    case "CurrentTemperature":
                        // The environment's Id is passed as the channel, and
                        // ProcessHeaterPropertyChange uses it to choose between external and
                        // internal temperature.
                        ProcessHeaterPropertyChange(HeaterType.Environment, temperature.CurrentTemperature,
                            ((IEnvironment)sender).Id);
                        break;
                }
            }
            else if (sender is IFan)
            {

            }
            else if (sender is ICartridgeLevel cartridge)
            {
                ProcessCartridgePropertyChange(cartridge);
            }
            else if (sender is IMaintenance main)
            {
                switch (e.PropertyName)
                {
                    case "WasteContainerPresent":
                    case "WasteContainerLevelRaw":
                    case "ServiceStationOpen":
                    case "WetWasteContainerFull":
                    case "WetWasteContainerSync":
                    case "WetWasteDoorOpen":
                    case "WetWasteLoadcell":
                    case "RollerPumpStatus":
                    case "ServiceStationPumpStatus":
                    case "WasteContainerLevelPercent":
                        ProcessMaintenancePropertyChange(main);
                        break;
                    case "PumpSpeeds":
                        break;
                }
            }
            else if (sender is ISafety safety)
            {
                switch (e.PropertyName)
                {
                    case "Doors":
                        break;
                }
            }
            else if (sender is IPressVac pressVac)
            {
                // Each reading is stored in _pressureVacuum and then sent to its own item.
                switch (e.PropertyName)
                {
                    case "CurrentLevel":
                        _pressureVacuum.VacuumLevelIH2O = pressVac.CurrentLevel;
                        MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.VACUUM_LEVEL, _pressureVacuum.VacuumLevelIH2O, DataItemIds.NONE);
                        break;
                    case "CurrentPressurePsi":
                        _pressureVacuum.PressurePsi = pressVac.CurrentPressurePsi;
                        MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.PRESSURE_LEVEL, _pressureVacuum.PressurePsi, DataItemIds.NONE);
                        break;
                    case "BlockFloodSensorReading":
                        _pressureVacuum.BlockFloodSensorReading = pressVac.BlockFloodSensorReading;
                        MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.BLOCK_FLOOD_LEVEL, _pressureVacuum.BlockFloodSensorReading, DataItemIds.NONE);
                        break;

                }
            }
            else if (sender is IPrinter printer)
            {
                switch (e.PropertyName)
                {
                    case "ThetaEncoderErrorBuffer":
                        break;
                }
            }
            else
            {
                var monitor = (IPrinterStatusMonitor)sender;
                switch (e.PropertyName)
                {
                    case "PowerButtonPressed":
                        break;
                    case "BofaIsInstalled":
                        ProcessBofaStatusInstalled(monitor.BofaIsInstalled);
                        break;
                }
            }
        }

        /// <summary>
        /// Chooses the data item from the heater kind and sends the value keyed by channel; Pwm
        /// values travel through the temperature parameter too. Preheater values are not sent.
        /// Environment readings go out, keyed NONE, only for the external or internal temperature
        /// id; any other id is ignored.
        /// </summary>
        private void ProcessHeaterPropertyChange(HeaterType heater, float temperature, int channel = -1)
        {
            switch (heater)
            {
                case HeaterType.Blockheater:
                    MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.BLOCK_HEATER, temperature, channel);
                    break;
                case HeaterType.SetTemperature:
                    MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.PRINTHEAD_TEMPERATURE_SETTING, temperature, channel);
                    break;
                case HeaterType.Pwm:
                    MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.PRINTHEAD_HEATER_PWM, temperature, channel);
                    break;
                case HeaterType.Preheater:
                    break;
                case HeaterType.Printhead:
                    MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.PRINTHEAD_TEMPERATURE, temperature, channel);
                    break;
                case HeaterType.Environment:
                    if (channel == (int)HeaterTemperatureId.ExternalTemperature)
                        MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.EXTERNAL_TEMP, temperature, DataItemIds.NONE);
                    else if (channel == (int)HeaterTemperatureId.InternalTemperature)
                        MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.INTERNAL_TEMP_CELSIUS, temperature, DataItemIds.NONE);
                    break;
            }
        }

        private void ProcessHeaterStatusChange(HeaterType heater, bool status, int channel = -1)
        {
            if (channel == -1)
            {
                return;
            }

            if (status)
            {
                switch (heater)
                {
                    case HeaterType.Blockheater:
                        break;
                    case HeaterType.Printhead:
                        break;
                }
            }

            if (_printer.Status != PrinterStatus.Printing || status)
            {
                return;
            }

            switch (heater)
            {
                case HeaterType.Blockheater:
                    break;
                case HeaterType.Printhead:
                    break;
            }
        }

        /// <summary>
        /// Sends the level and the threshold as two items keyed by the same channel.
        /// </summary>
        private void ProcessChannelMaterialPropertyChange(float level, int channel, int threshold)
        {
            MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.PUMP_LEVEL_SENSOR, level, channel);
            MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.PUMP_LEVEL_SENSOR_THRESHOLD, threshold, channel);
        }

        private void ResetChannelMaterialAccumulator(int channel)
        {
        }

        private bool ProcessThetaEncoderErrorFragmentList(List<TravelFragment> newFragments)
        {
            if (newFragments != null)
            {
                foreach (var fragment in newFragments)
                {
                    if (_encoderEventAnalyzer.AddFragment(fragment))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Stores the flag for the 10-minute UpdateCommonData resend and also sends it at once.
        /// </summary>
        private void ProcessBofaStatusInstalled(bool bofaIsInstalled)
        {
            _bofaIsInstalled = bofaIsInstalled;
            MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.BOFA_INSTALLED, _bofaIsInstalled, DataItemIds.NONE);
        }

        private void ProcessThetaEncoderErrorBufferPropertyChange(ushort[] thetaEncoderErrorBuffer)
        {
            List<TravelFragment> newFragList;
            bool error = false;
            _encoderEventAnalyzer.StartTravel();
            if (thetaEncoderErrorBuffer != null && _printer.Status == PrinterStatus.Printing)
            {
                foreach (var data in thetaEncoderErrorBuffer)
                {
                    newFragList = _encoderEventParser.AddData(data);
                    if (newFragList.Count == 0)
                        continue;

                    error = ProcessThetaEncoderErrorFragmentList(newFragList);
                    if (error)
                        break;
                }
                newFragList = _encoderEventParser.FinishTravel();
                if (!error)
                    error = ProcessThetaEncoderErrorFragmentList(newFragList);
            }
            _encoderEventAnalyzer.EndTravel();
        }

        private void ProcessCartridgePropertyChange(ICartridgeLevel cartridge)
        {
        }

        private void ProcessMaintenancePropertyChange(IMaintenance maintenance)
        {
        }
        #endregion

        #region Disposable
        /// <summary>
        /// Cleans up only when disposing is true; base.Dispose runs in either case. Timers are
        /// unsubscribed before they are disposed, so no Elapsed handler stays attached. The printer
        /// and print manager are disposed here as well, so other holders of those objects must not
        /// use them after this call.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_stateMachine != null)
                {
                    _stateMachine.PropertyChanged -= OnStateMachinePropertyChanged;
                    _stateMachine = null;
                }

                _printer.RemoveFromPrinterClients(this);
                if (_printer != null)
                {
                    // Removes the hardware handlers and the client registrations before the
                    // printer itself is disposed.
                    UnRegisterNotifications();
                    _printer.RemoveFromPrinterStatusClients(this);
                    _printer.Dispose();
                    _printer = null;
                }
                if (_printManager != null)
                {
                    _printManager.PrintJobReceived -= OnPrintJobReceived;
                    _printManager.Dispose();
                    _printManager = null;
                }

                if (_systemPowerManager != null)
                {
                    _systemPowerManager.PowerStateChanged -= OnPowerStateChanged;
                }

                if (_scheduledCountersTimer != null)
                {
                    _scheduledCountersTimer.Elapsed -= ScheduledCountersTimerElapsed;
                    _scheduledCountersTimer.Dispose();
                    _scheduledCountersTimer = null;
                }
                if (_scheduledCommonTimer != null)
                {
                    _scheduledCommonTimer.Elapsed -= ScheduledCommonTimerElapsed;
                    _scheduledCommonTimer.Dispose();
                    _scheduledCommonTimer = null;
                }
                if (_scheduledOnceDayTimer != null)
                {
                    _scheduledOnceDayTimer.Elapsed -= ScheduledOnceDayTimerElapsed;
                    _scheduledOnceDayTimer.Dispose();
                    _scheduledOnceDayTimer = null;
                }
                if (_scheduledWetWasteTimer != null)
                {
                    _scheduledWetWasteTimer.Elapsed -= _scheduledWetWasteTimer_Elapsed;
                    _scheduledWetWasteTimer.Dispose();
                    _scheduledWetWasteTimer = null;
                }
                if (_scheduledGatewayMonitorTimer != null)
                {
                    _scheduledGatewayMonitorTimer.Elapsed -= _scheduledGatewayMonitorTimer_Elapsed;
                    _scheduledGatewayMonitorTimer.Dispose();
                    _scheduledGatewayMonitorTimer = null;
                }

                MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.OnAgentConnectionStatusChanged -= MTConnect_OnAgentConnectionStatusChanged;
                _haspDataStorageApi.PropertyChanged -= OnHaspPropertyChanged;
            }

            base.Dispose(disposing);
        }

        #endregion  

        #region HaspLicense
        /// <summary>
        /// Stores the plug id and the licensed package names joined by PrintModeHelper.ToCsv.
        /// UpdateLicenseAndHaspInfo publishes both on the next 10-minute tick.
        /// </summary>
        private void RetrieveLicenseData()
        {
            _haspSerialNumber = _materialsLicenseApi.GetPlugId();
            string[] licensePackageArr = _materialsLicenseApi.GetLicensedPackageNameList();
            _licensePackageNames = PrintModeHelper.ToCsv(licensePackageArr);
        }

        #endregion

        #region PrinterInfoDbQuery
        /// <summary>
        /// Sends the installed software versions, the OS info, the host name and the stored board
        /// versions. A missing job manager version is sent as "N/A".
        /// </summary>
        private void UpdateInstalledVersions()
        {
            MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.CYCLONE_SERVICES_VERSION, InstallerMethods.CycloneVersion.ToString(), DataItemIds.NONE);
            MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.JOB_MANAGER_VERSION, InstallerMethods.JobManagerVersion?.ToString() ?? "N/A", DataItemIds.NONE);
            MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.OS_PRODUCT_NAME, InstallerMethods.OSProductName, DataItemIds.NONE);
            MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.OS_VERSION, InstallerMethods.OSVersion, DataItemIds.NONE);
            MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.COMPUTER_NAME, _hostName, DataItemIds.NONE);
            MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.MAIN_BOARD_VERSION, _mainBoardVersion, DataItemIds.NONE);
            MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.HEAD_BOARD_VERSION, _headBoardVersion, DataItemIds.NONE);
            MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.MAIN_BOARD_REVISION, _mainBoardRevision, DataItemIds.NONE);
            MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.HEAD_BOARD_REVISION, _headBoardRevision, DataItemIds.NONE);
            Logger.Log(LogLevel.Trace, $"MT CONNECT: _secondaryBoardRevision - {_secondaryBoardRevision}, _expansionBoardVersion - {_expansionBoardVersion}, CycloneVersion - {InstallerMethods.CycloneVersion.ToString()}");
            MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.SECONDARY_BOARD_REVISION, _secondaryBoardRevision, DataItemIds.NONE);
            MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.EXPANSION_BOARD_VERSION, _expansionBoardVersion, DataItemIds.NONE);
        }

        private void GetCurrentHostName()
        {
            // Reads the host name from the IP global properties once. It is sent later by
            // UpdateInstalledVersions.
            _hostName = IPGlobalProperties.GetIPGlobalProperties().HostName;
            Logger.Log(LogLevel.Info, "MT CONNECT: HostName " + _hostName);
        }

        /// <summary>
        /// Sends the Bofa flag and the machine serial number. The download-firmware item gets the
        /// current UTC time at each tick, formatted MM/dd/yyyy HH:mm:ss.
        /// </summary>
        private void UpdateCommonData()
        {
            MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.BOFA_INSTALLED, _bofaIsInstalled, DataItemIds.NONE);
            string machineSerialNumber = _parameterManager.GetStringValue(ParameterIDs.MachineSerialNumber);
            MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.MACHINE_SERIAL_NUMBER, machineSerialNumber, DataItemIds.NONE);
            var downLoadFirmwareDateTime = DateTime.UtcNow.ToString("MM/dd/yyyy HH:mm:ss");
            MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.DOWNLOAD_FIRMWARE_DATE_TIME, downLoadFirmwareDateTime, DataItemIds.NONE);
        }

        /// <summary>
        /// For the pattern test wizard's sequence name, sets CURRENT_MAINTENANCE_TYPE to
        /// "PatternTest" before the per-sequence parameters are sent. Exceptions are logged and not
        /// rethrown.
        /// </summary>
        private void UpdateParametersBeforeWizardStarted(string sequenceName)
        {
            try
            {
                if (sequenceName == "TELNEDEX Pattern Test Wizard")
                {
                    MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.CURRENT_MAINTENANCE_TYPE, "PatternTest", DataItemIds.NONE);
                }
            }
            catch (Exception e)
            {
                Logger.Log(LogLevel.Info, "MT CONNECT: Exception " + e.Message);
            }
            
        }

        /// <summary>
        /// First looks the sequence name up in MTConnectCommon.wizardUpdateParametersDict. A match
        /// sends that parameter list through RetrieveDbParameters and skips the fixed names below.
        /// Otherwise the Wet HOW, PH replacement and MRW names refresh head voltages, head serial
        /// numbers or cartridge names, and any other name does nothing. Exceptions are logged at
        /// Info.
        /// </summary>
        private void UpdateWizardParameters(string sequenceName)
        {
            try
            {
                if (MTConnectCommon.wizardUpdateParametersDict.ContainsKey(sequenceName))
                {
                    var paramList = MTConnectCommon.wizardUpdateParametersDict[sequenceName];
                    Logger.Log(LogLevel.Info, "MT CONNECT: Update Wizard Parameters " + sequenceName);
                    RetrieveDbParameters(paramList);
                }
                else
                {
                    if (sequenceName == "TELNEDEX Wet HOW")
                    {
                        Logger.Log(LogLevel.Info, "MT CONNECT: Update Wizard Parameters " + sequenceName);
                        UpdatePrintHeadVoltage();
                    }
                    else if (sequenceName == "TELNEDEX PH replacement")
                    {
                        Logger.Log(LogLevel.Info, "MT CONNECT: Update Wizard Parameters" + sequenceName);
                        UpdatePrintHeadsSerialNumber();
                    }
                    else if (sequenceName == "TELNEDEX MRW")
                    {
                        Logger.Log(LogLevel.Info, "MT CONNECT: Update Wizard Parameters " + sequenceName);
                        UpdateMaterialNameAfterMrwWizard();
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Log(LogLevel.Info, "MT CONNECT: Exception " + e.Message);
            }
        }

        /// <summary>
        /// Runs the per-sequence refresh for seven fixed sequence names in order. Each call handles
        /// its own exceptions, so one failure does not stop the rest.
        /// </summary>
        private void UpdateWizardParameters()
        {
            UpdateWizardParameters("TELNEDEX PH replacement");
            UpdateWizardParameters("TELNEDEX MRW");
            UpdateWizardParameters("TELNEDEX Wet HOW");
            UpdateWizardParameters("TELNEDEX Wizard - Thermistor Calibration");
            UpdateWizardParameters("TELNEDEX Vacuum and Air Pressure Calibration Wizard");
            UpdateWizardParameters("TELNEDEX Geometrical Calibration Wizard");
            UpdateWizardParameters("TELNEDEX Wiper Calibration");
        }

        /// <summary>
        /// Resends the license and friendly names for cartridge indexes 0 through NumberOfChannels
        /// − 1 under the materials lock. Exceptions are swallowed without logging.
        /// </summary>
        private void UpdateMaterialNameAfterMrwWizard()
        {
            try
            {
                lock (_materialsLock)
                {
                    for (int cartridge = 0; cartridge < _machineConfiguration.NumberOfChannels; cartridge++)
                    {
                        ICartridgeInfo info = _materialManager.Materials[cartridge].CartridgeInfo;
                        IMaterialConfiguration materialConfiguration = _materialManager.Materials[cartridge].Configuration;
                        MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.CARTRIDGE_LICENSE_NAME, info.LicenseName, cartridge);
                        MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.CARTRIDGE_USER_FRIENDLY_NAME, materialConfiguration.UserFriendlyName, cartridge);
                    }
                }
            }
            catch(Exception e) { }

        }

        /// <summary>
        /// Sends each Vpp value from the first calibration record, keyed by its position in the
        /// array.
        /// </summary>
        private void UpdatePrintHeadVoltage()
        {
            ICalibrationData[] calibrationsArr;
            calibrationsArr = _parameterManager.GetCalibrations(false);
            for (int i = 0; i < calibrationsArr[0].PrintHeadVppArr.Length; i++)
            {
                Logger.Log(LogLevel.Trace, $"MT CONNECT: Update Print Head Voltage  {i}, {calibrationsArr[0].PrintHeadVppArr[i]}");
                MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.PRINTHEAD_VOLTAGE,
                    calibrationsArr[0].PrintHeadVppArr[i], i);
            }
        }

        /// <summary>
        /// Sends the counters listed in MTConnectCommon.shortPeriodUpdatesCounterIdsLst on each
        /// 10-minute tick, keyed by counter name. cc values are divided by 1000 with three
        /// decimals, as in PeriodicCountersSend.
        /// </summary>
        private void UpdateShortPeriodCounters()
        {

            foreach (var counterId in MTConnectCommon.shortPeriodUpdatesCounterIdsLst)
            {
                var counter = _parameterManager.GetCounter(counterId);
                var value = counter.Value;
                var valueStr = String.Empty;
                if (counter.Units == Units.cc)
                {
                    valueStr = (value / 1000.0f).ToString("0.000");
                }
                Logger.Log(LogLevel.Trace, "MT CONNECT: UpdateWeightPrintedChannelCounters Name : " + counter.Name + ", value : " + valueStr);
                MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.COUNTER_VALUE, valueStr, counter.Name);
            }
        }

        /// <summary>
        /// Sends {"GatewayAddress":..,"ConnectivityMode":..}, with the mode turned into text by
        /// GenerateConnectivityModeToSend; a commissioned printer gets "COMMISSIONED".
        /// </summary>
        private void UpdatePrinterConnectivityConfiguration()
        {
            var gatewayAddress = _parameterManager.GetValue(ParameterIDs.PrinterConnectedToGatewayIPAddress);
            var connectivityMode = _parameterManager.GetIntegerValue(ParameterIDs.PrinterConnectedToGatewayAuthorizationType);
            JObject jsonObject = new JObject
            {
                ["GatewayAddress"] = gatewayAddress.ToString(),
                ["ConnectivityMode"] = GenerateConnectivityModeToSend(connectivityMode)
            };
            string jsonString = JsonConvert.SerializeObject(jsonObject);
            MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.PRINTER_CONNECTIVITY_CONFIGURATION, jsonString, DataItemIds.NONE);
        }

        /// <summary>
        /// Maps authorization type numbers to the adapter's labels. Delegated is reported as
        /// "ACTIVATION CODE", and any number outside the five cases becomes an empty string.
        /// </summary>
        private string GenerateConnectivityModeToSend(int mode)
        {
            string result = string.Empty;
            switch (mode)
            {
                case (int)MtConnectAuthorizationType.None:
                    result = "NONE";
                    break;
                case (int)MtConnectAuthorizationType.Commissioned:
                    result = "COMMISSIONED";
                    break;
                case (int)MtConnectAuthorizationType.Delegated:
                    result = "ACTIVATION CODE";
                    break;
                case (int)MtConnectAuthorizationType.Disabled:
                    result = "DISABLED";
                    break;
                case (int)MtConnectAuthorizationType.Decommissioned:
                    result = "DECOMMISSIONED";
                    break;
                default:
                    break;
            }
            return result;
        }
        /// <summary>
        /// Sends each listed parameter as a CALIBRATION_PARAMETERS item keyed by the parameter ID's
        /// name. The wizard lists from MTConnectCommon and the hourly constant list both go through
        /// here.
        /// </summary>
        private void RetrieveDbParameters(Tuple<List<ParameterIDs>, ValueType> lstToUpdate)
        {
            foreach (var paramId in lstToUpdate.Item1)
            {
                // With ValueType.FLOAT the boxed value is unboxed to float, which needs the stored
                // value to be a boxed float. The conditional's type is object in both branches, so
                // the float is boxed again.
                var paramVal = lstToUpdate.Item2 == ValueType.FLOAT ? (float)_parameterManager.GetValue(paramId) : _parameterManager.GetValue(paramId);

                Logger.Log(LogLevel.Info, "MT CONNECT: Parameter " + paramId.ToString() + " with value " + paramVal.ToString());
                MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.CALIBRATION_PARAMETERS, paramVal, paramId.ToString());
            }
        }

        /// <summary>
        /// Publishes the cached license and plug id fields, plus the version and printer serial
        /// number stored in the hasp, read fresh from the storage helper.
        /// </summary>
        private void UpdateLicenseAndHaspInfo()
        {
            Logger.Log(LogLevel.Trace, "MT CONNECT: Printer License - " + _licensePackageNames + ", Hasp Serial Number - " + _haspSerialNumber);
            MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.PRINTER_LICENSE, _licensePackageNames, DataItemIds.NONE);
            MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.HASP_SERIAL_NUMBER, _haspSerialNumber, DataItemIds.NONE);
            Logger.Log(LogLevel.Trace, $"MT CONNECT: Update Hasp info: CycloneVersionInHasp {_haspDataStorageApi.CycloneVersionInHasp}, PrinterSerialNumberInHasp {_haspDataStorageApi.PrinterSerialNumberInHasp}");
            MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.CYCLONE_SERVICES_VERSION_IN_HASP, _haspDataStorageApi.CycloneVersionInHasp, DataItemIds.NONE);
            MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.PRINTER_SERIAL_NUMBER_IN_HASP, _haspDataStorageApi.PrinterSerialNumberInHasp, DataItemIds.NONE);
        }

        private void RetrievePrintMode()
        {
            _printMode = _materialManager.CurrentWorkingMode.ToString();
        }

        /// <summary>
        /// Sends the working mode, and the Bofa flag read directly from the printer. That flag can
        /// differ from the cached one UpdateCommonData sends to the same item.
        /// </summary>
        private void UpdatePrintMode()
        {
            MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.MATERIAL_COMPATIBILITY, _materialManager.CurrentWorkingMode.ToString(), DataItemIds.NONE);
            MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.BOFA_INSTALLED, _printer.BofaIsInstalled, DataItemIds.NONE);
        }


        private void UpdatePowerStateStatus(string status)
        {
            Logger.Log(LogLevel.Info, "MT CONNECT: Update PowerState status - " + status + " ");
            // Called with "ON" from the constructor and with each power manager change.
            MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.POWER_STATE, status, DataItemIds.NONE);
        }

        private void UpdateFreeDiskSpace()
        {
            // The value is logged as kilobytes and sent unchanged.
            var remainingDiskSpace = InstallerMethods.RetrieveRemainingDiskSpace();
            Logger.Log(LogLevel.Info, $"MT CONNECT: Remaining disk space - {remainingDiskSpace} KB");
            MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.REMAINING_DISK_SPACE, remainingDiskSpace, DataItemIds.NONE);
        }

        /// <summary>
        /// Sends the current job's duration, remaining time and per-material estimates, but only
        /// while a path job is marked running. Each MaterialsInfo entry's key goes out as the
        /// material and its value divided by 1000 with three decimals (2500 becomes "2.500"), both
        /// keyed by the entry's position. Errors are logged, using the inner exception when there
        /// is one.
        /// </summary>
        private void UpdateJobDataValues()
        {
            if (!_isGcpJobRunning)
                return;
            
            try
            {
                IJobData currentJob = _jobQueueManager.GetCurrentJob();
                if (currentJob != null)
                {
                    Logger.Log(LogLevel.Info, $"MT CONNECT: TimeRemaining - {TimeSpan.FromSeconds(currentJob.TimeRemaining)}, Duration - {TimeSpan.FromSeconds(currentJob.Duration)} , Duration in seconds {currentJob.Duration}");
                    MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.ESTIMATED_PRINT_TIME, currentJob.Duration, DataItemIds.NONE);
                    MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.PRINT_TIME_REMAINING, currentJob.TimeRemaining, DataItemIds.NONE);

                    for (int i = 0; i < currentJob.MaterialsInfo.Count; i++)
                    {
                        MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.ESTIMATED_MATERIAL, currentJob.MaterialsInfo[i].Key, i);
                        string estimatedMaterialWeight = (currentJob.MaterialsInfo[i].Value / 1000.0f).ToString("0.000");
                        MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.ESTIMATED_MATERIAL_WEIGHT, estimatedMaterialWeight, i);
                        Logger.Log(LogLevel.Info, $"MT CONNECT: Index {i} Estimated Material Weight  : {currentJob.MaterialsInfo[i].Key} - {estimatedMaterialWeight}");
                    }
                }
            }
            catch(Exception ex)
            {
                Logger.Log(LogLevel.Error, (ex.InnerException ?? ex).ToString());
            }
        }

        /// <summary>
        /// Zeroes the estimated weight for every material index, which matches the position keys
        /// UpdateJobDataValues uses. It runs on each wizard Begin.
        /// </summary>
        private void ResetEstimatedMaterialAmount()
        {
            for (int i = 0; i < _materialManager.Materials.Length; i++)
            {
                MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.ESTIMATED_MATERIAL_WEIGHT, 0, i);
            }
        }

        /// <summary>
        /// Rebuilds the display timestamp from the stored parameters. An empty stored timestamp
        /// gives the no-last-connection placeholder. Otherwise the connected-since or
        /// disconnected-since prefix, chosen by the stored connection flag, is joined to the stored
        /// timestamp.
        /// </summary>
        private void InitGWConnectionStatus()
        {
            _isPrinterConnectedToGateway = _parameterManager.GetBooleanValue(ParameterIDs.PrinterConnectedToGateway);
            string prevTs = _parameterManager.GetStringValue(ParameterIDs.PrinterConnectedToGatewayTimestamp);
            if (prevTs == string.Empty)
                _printerConnectionTimestamp = MTConnectCommon.gatewayMonitorStatusesDictionary[MTConnectCommon.GatewayMonitorStatuses.NoLastConnectionTimestamp];
            else
                _printerConnectionTimestamp = (_isPrinterConnectedToGateway ? MTConnectCommon.gatewayMonitorStatusesDictionary[MTConnectCommon.GatewayMonitorStatuses.ConnectedSinceStatus] : MTConnectCommon.gatewayMonitorStatusesDictionary[MTConnectCommon.GatewayMonitorStatuses.DisconnectedSinceStatus]) + prevTs;
            Logger.Log(LogLevel.Info, $"MT CONNECT: GW Monitor . InitGWConnectionStatus from DB MTConnectPrinterConnectionTimestampToGateway={prevTs}, MTConnectIsPrinterConnectedToGateway={_isPrinterConnectedToGateway}");
        }
        /// <summary>
        /// Refreshes the cached commissioning status and gateway address from the parameters.
        /// CheckGatewayMonitorInfo and GetConnectivityInfo read only these cached copies.
        /// </summary>
        private void UpdateConnectivityInfoDbParameters()
        {
            _connectivityInfoCommissioningStatus = _parameterManager.GetIntegerValue(ParameterIDs.PrinterConnectedToGatewayAuthorizationType);
            // The gateway address parameter is stored in both the address field and the
            // computer-name field.
            _connectivityInfoGatewayIPAddress = _connectivityInfoGatewayComputerName = _parameterManager.GetStringValue(ParameterIDs.PrinterConnectedToGatewayIPAddress);
        }

        /// <summary>
        /// Combines live checks of the agent and the certificates with the cached gateway fields,
        /// so the gateway data is only as fresh as the last poll. Enum.Parse accepts a numeric
        /// string even for an undefined value, and that value then prints as its number instead of
        /// a name.
        /// </summary>
        public IConnectivityInfo GetConnectivityInfo()
        {
            var connectivityInfo = new Services.Models.ConnectivityInfo();
            connectivityInfo.MTConnectAgentStatus = MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.IsAgentConnected ? "Running" : "Stopped";
            connectivityInfo.certificatesStatus = CertificateConfigurationHelper.CertificationsExists() ? "Present" : "Missing";
            connectivityInfo.commissioningStatus = ((MtConnectAuthorizationType)Enum.Parse(typeof(MtConnectAuthorizationType), _connectivityInfoCommissioningStatus.ToString())).ToString();
            connectivityInfo.gatewayIPAddress = _connectivityInfoGatewayIPAddress;
            connectivityInfo.gatewayComputerName = _connectivityInfoGatewayComputerName;
            connectivityInfo.printerConnectivityStatus = _printerConnectivityStatus;
            connectivityInfo.gatewayTimestamp = _gatewayTimestamp;
            connectivityInfo.printerConnectedSince = _printerConnectionTimestamp;
            return connectivityInfo;
        }
        #endregion

        #region AxesMapping
        /// <summary>
        /// Sends the R and Z axis position compensation tables, each tagged with its axis name. It
        /// runs at startup and then daily.
        /// </summary>
        private void UpdateAxesMapping()
        {
            var rAxisTables = _parameterManager.GetRAxisPositionCompensationTables();
            ConvertAndSendPositionCompensationsTable(rAxisTables, "RAxis");
            var zAxisTables = _parameterManager.GetZAxisPositionCompensationTables();
            ConvertAndSendPositionCompensationsTable(zAxisTables, "ZAxis");
        }
        /// <summary>
        /// Expects a JSON object whose "request" member holds four base64 tables. Empty input or a
        /// missing request returns without sending, and invalid JSON makes DeserializeObject throw
        /// out of this method. Each non-empty table is sent twice under the axis key: as
        /// comma-joined float values and as the original base64 text.
        /// </summary>
        public void ConvertAndSendPositionCompensationsTable(string tableJson, string axis)
        {
            if (string.IsNullOrEmpty(tableJson))
                return;

            JObject jsonData = JsonConvert.DeserializeObject<JObject>(tableJson);
            JToken request = jsonData?["request"];

            if (request == null)
                return;

            (float[] positiveExpected, string base64PosExp) = Base64ToFloatArray(request, "positive_lookup_table_expected");
            if (positiveExpected.Length != 0)
            {
                MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.POSITIVE_COMPENSATION_TABLE_EXPECTED_VALUES, string.Join(",", positiveExpected), axis);
                MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.POSITIVE_COMPENSATION_TABLE_EXPECTED_BASE64, base64PosExp, axis);
            }

            (float[] positiveActual, string base64PosAct) = Base64ToFloatArray(request, "positive_lookup_table_actual");
            if (positiveActual.Length != 0)
            {
                MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.POSITIVE_COMPENSATION_TABLE_ACTUAL_VALUES, string.Join(",", positiveActual), axis);
                MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.POSITIVE_COMPENSATION_TABLE_ACTUAL_BASE64, base64PosAct, axis);
            }

            (float[] negativeExpected, string base64NegExp) = Base64ToFloatArray(request, "negative_lookup_table_expected");
            if (negativeExpected.Length != 0)
            {
                MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.NEGATIVE_COMPENSATION_TABLE_EXPECTED_VALUES, string.Join(",", negativeExpected), axis);
                MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.NEGATIVE_COMPENSATION_TABLE_EXPECTED_BASE64, base64NegExp, axis);
            }

            (float[] negativeActual, string base64NegAct) = Base64ToFloatArray(request, "negative_lookup_table_actual");
            if (negativeActual.Length != 0)
            {
                MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.NEGATIVE_COMPENSATION_TABLE_ACTUAL_VALUES, string.Join(",", negativeActual), axis);
                MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.NEGATIVE_COMPENSATION_TABLE_ACTUAL_BASE64, base64NegAct, axis);
            }
        }

        /// <summary>
        /// Decodes the base64 text to bytes and reads one float per 4 bytes with BitConverter, in
        /// the machine's byte order. Eight bytes give two floats; ten bytes also give two, and the
        /// last 2 bytes are ignored. An empty string or "[]" returns an empty array and empty text,
        /// which the caller treats as nothing to send.
        /// </summary>
        private (float[], string) Base64ToFloatArray(JToken request, string table)
        {
            string base64String = (string)request[table];
            if (base64String != "" && base64String != "[]")
            {
                byte[] byteArray = Convert.FromBase64String(base64String);
                var filledArray = new float[byteArray.Length / 4];
                for (int i = 0; i < filledArray.Length; i++)
                {
                    filledArray[i] = BitConverter.ToSingle(byteArray, i * 4);
                }
                return (filledArray, base64String);
            }
            return (new float[0],string.Empty);
        }
        #endregion

        #region GatewayMonitor
        private void CheckGatewayMonitorInfo()
        {
            // Only commissioned printers have a valid GW Monitor response, otherwise we would always produce an alert
            if (_connectivityInfoCommissioningStatus == (int)MtConnectAuthorizationType.Commissioned)
            {
                Logger.Log(LogLevel.Info, "MT CONNECT: GW Monitor . Call to GetGatewayMonitorStatus");
                GetGatewayMonitorStatus();
            }
        }

        /// <summary>
        /// Queries the gateway at the cached address and derives the connection status, the alerts
        /// and the timestamp. Because the method is async void, the caller gets control back at the
        /// first await and never observes completion. Any exception in the request or while reading
        /// the response ends in the catch below, which records an unreachable gateway and a failed
        /// connection.
        /// </summary>
        private async void GetGatewayMonitorStatus()
        {
            try
            {
                bool isValidConnection = false;
                List<uint> gatewayMonitorAlerts = new List<uint>();
                GatewayResponse response = await GatewayMonitor.GetGwContentAsync(_connectivityInfoGatewayIPAddress);
                bool isResponseSuccess = response.Success;
                if (isResponseSuccess)
                {
                    Logger.Log(LogLevel.Info, $"MT CONNECT: GW Monitor response Success. GatewayTimestamp= {response.Data.Timestamp}, Status={response.Data.Status}, IotCoreConnected={response.Data.IotCoreConnected.Value}");
                    _gatewayTimestamp = response.Data.Timestamp;
                    // A connection counts as valid only when the status equals the running status
                    // text and the cloud link flag is true. A non-running status with the cloud
                    // link up raises no alert and leaves the status string unchanged.
                    if (response.Data.Status == MTConnectCommon.gatewayMonitorStatusesDictionary[MTConnectCommon.GatewayMonitorStatuses.RunningStatus] && response.Data.IotCoreConnected.Value)
                    {
                        isValidConnection = true;
                        _printerConnectivityStatus = MTConnectCommon.gatewayMonitorStatusesDictionary[MTConnectCommon.GatewayMonitorStatuses.ConnectedStatus];
                    }
                    else
                    {
                        isValidConnection = false;
                        if (!response.Data.IotCoreConnected.Value)
                        {
                            gatewayMonitorAlerts.Add(CycloneErrorsAlerts.MTConnectGatewayNotConnectedToCloud.Code);
                            _printerConnectivityStatus = MTConnectCommon.gatewayMonitorStatusesDictionary[MTConnectCommon.GatewayMonitorStatuses.NotConnectedToCloudStatus];
                        }
                    }
                }
                else
                {
                    Logger.Log(LogLevel.Info, $"MT CONNECT: GW Monitor response Fail. Error Message ID (internal for GW Monitor)={response.ErrorMessage.Id}, Error Message Description={response.ErrorMessage.Description}.");
                    isValidConnection = false;
                    _gatewayTimestamp = MTConnectCommon.gatewayMonitorStatusesDictionary[MTConnectCommon.GatewayMonitorStatuses.NoLastConnectionTimestamp];
                    // Error ids 1, 2, 4, 7 and 8 raise the gateway-unavailable alert; ids 3, 5 and
                    // 6 raise the disconnected-from-gateway alert. Any other id raises no alert
                    // and leaves the status string unchanged.
                    switch (response.ErrorMessage.Id)
                    {
                        case 1:
                        case 2:
                        case 4:
                        case 7:
                        case 8:
                            gatewayMonitorAlerts.Add(CycloneErrorsAlerts.MTConnectGatewayUnavailable.Code);
                            _printerConnectivityStatus = MTConnectCommon.gatewayMonitorStatusesDictionary[MTConnectCommon.GatewayMonitorStatuses.UnableToReach];
                            break;
                        case 3:
                        case 5:
                        case 6:
                            gatewayMonitorAlerts.Add(CycloneErrorsAlerts.MTConnectDisconnectedFromGateway.Code);
                            _printerConnectivityStatus = MTConnectCommon.gatewayMonitorStatusesDictionary[MTConnectCommon.GatewayMonitorStatuses.DisconnectedStatus];
                            break;
                    }
                }
                // Every alert found in this poll is raised again on each poll. Alerts from the
                // previous poll that are absent now are cleared: a previous {unavailable} and a
                // current {} clears unavailable. The new list then becomes the baseline for the
                // next poll.
                foreach (var alertCode in gatewayMonitorAlerts)
                {
                    this.RaiseErrorEvent(alertCode);
                }
                foreach (var alertCode in _currentGwMonitorAlerts)
                {
                    if (!gatewayMonitorAlerts.Contains(alertCode))
                    {
                        _errorManager?.ClearWarningAlert(alertCode);
                    }
                }
                _currentGwMonitorAlerts = gatewayMonitorAlerts.ToList();
                // Runs after every poll that finishes without an exception, whether the response
                // succeeded or not.
                UpdateConnectionStatusAndTimestampToDB(isValidConnection);
            }
            catch
            {
                _gatewayTimestamp = MTConnectCommon.gatewayMonitorStatusesDictionary[MTConnectCommon.GatewayMonitorStatuses.NoLastConnectionTimestamp];
                _printerConnectivityStatus = MTConnectCommon.gatewayMonitorStatusesDictionary[MTConnectCommon.GatewayMonitorStatuses.UnableToReach];
                UpdateConnectionStatusAndTimestampToDB(false);
            }
        }

        /// <summary>
        /// A valid connection stores the gateway's own timestamp. An invalid one stores it too,
        /// unless it is the placeholder; then the current UTC time in round-trip "o" format is
        /// stored instead. The display string gets the matching connected-since or
        /// disconnected-since prefix. The cached flag is updated last, so the next comparison sees
        /// the new state.
        /// </summary>
        private void UpdateConnectionStatusAndTimestampToDB(bool isValidConnection)
        {
            // Update database if there is any change
            if (isValidConnection != _isPrinterConnectedToGateway || _printerConnectionTimestamp == MTConnectCommon.gatewayMonitorStatusesDictionary[MTConnectCommon.GatewayMonitorStatuses.NoLastConnectionTimestamp])
            {
                if (isValidConnection)
                {
                    _parameterManager.SetValue(ParameterIDs.PrinterConnectedToGatewayTimestamp, _gatewayTimestamp);
                    _parameterManager.SetValue(ParameterIDs.PrinterConnectedToGateway, true);
                    _printerConnectionTimestamp = MTConnectCommon.gatewayMonitorStatusesDictionary[MTConnectCommon.GatewayMonitorStatuses.ConnectedSinceStatus] + _gatewayTimestamp;
                    Logger.Log(LogLevel.Info, $"MT CONNECT: GW Monitor . DB Update with MTConnectPrinterConnectionTimestampToGateway= {_gatewayTimestamp}, MTConnectIsPrinterConnectedToGateway={true}");
                }
                else
                {
                    string gatewayTsConverted = _gatewayTimestamp == MTConnectCommon.gatewayMonitorStatusesDictionary[MTConnectCommon.GatewayMonitorStatuses.NoLastConnectionTimestamp] ? DateTime.UtcNow.ToString("o") : _gatewayTimestamp;
                    _parameterManager.SetValue(ParameterIDs.PrinterConnectedToGatewayTimestamp, gatewayTsConverted);
                    _parameterManager.SetValue(ParameterIDs.PrinterConnectedToGateway, false);
                    _printerConnectionTimestamp = MTConnectCommon.gatewayMonitorStatusesDictionary[MTConnectCommon.GatewayMonitorStatuses.DisconnectedSinceStatus] + gatewayTsConverted;
                    Logger.Log(LogLevel.Info, $"MT CONNECT: GW Monitor . DB Update with MTConnectPrinterConnectionTimestampToGateway= {gatewayTsConverted}, MTConnectIsPrinterConnectedToGateway={false}");
                }
                _isPrinterConnectedToGateway = isValidConnection;
            }
        }
        #endregion

        #region MtConnect
        private void MTConnect_OnAgentConnectionStatusChanged(AgentConnectionStatus status)
        {
        }
        #endregion

        #region Enums
        /// <summary>
        /// Indexes the executer's queues. The final member also serves as the number of queues.
        /// </summary>
        private enum ManagerQueues

        {
            GeneralMessageQueue,
            NumOfQueues
        };
        #endregion

        #region Definitions
        /// <summary>
        /// Selects the data item in ProcessHeaterPropertyChange. SetTemperature and Pwm carry
        /// printhead readings rather than naming separate heaters.
        /// </summary>
        private enum HeaterType
        {
            Preheater,
            Blockheater,
            Printhead,
            Environment,
            SetTemperature,
            Pwm,
        }

        /// <summary>
        /// Latest press-vac readings. Each member is written just before its value is sent.
        /// </summary>
        internal struct VacuumPressureMeasurement
        {
            public float VacuumLevelIH2O;
            public float PressurePsi;
            public int BlockFloodSensorReading;
        }

        #endregion

        #region Fields
        const int _positionCompensationArraysSize = 0;
        /// <summary>
        /// Both sets are guarded by _alertsLock. _prevAlerts is the baseline for the next
        /// UpdateAlerts diff.
        /// </summary>
        private IEnumerable<IAlert> _currentAlerts;
        private IEnumerable<IAlert> _prevAlerts;
        private readonly object _alertsLock;
        private readonly object _materialsLock;
        /// <summary>
        /// Runs the queued firmware and printer-status callbacks. It is created with one queue.
        /// </summary>
        private readonly ManagerExecuter _managerExecuter;
        private readonly string _registeredClassName;
        /// <summary>
        /// Not readonly because Dispose sets it to null after disposing it; the same holds for
        /// _printer and _stateMachine.
        /// </summary>
        private IPrintManager _printManager;
        private readonly IFirmwareUpdateManager _firmwareUpdateManager;
        private readonly IJobQueueManager _jobQueueManager;
        private readonly IMaterialsLicenseApiWrapper _materialsLicenseApi;
        private readonly IMaintenanceManager _maintenanceManager;
        private readonly IAlertManager _alertManager;
        private readonly IOperationFactory _operationFactory;
        private readonly IParameterManager _parameterManager;
        private readonly IMaintenanceDataManager _maintenanceDataManager;
        private readonly IList<IMaintenanceInfo> _maintenanceInfoList;
        private readonly IMaterialManager _materialManager;
        private readonly IWetWasteManager _wetWasteManager;
        private readonly ISystemPowerManager _systemPowerManager;
        private readonly IMachineConfiguration _machineConfiguration;
        private IPrinter _printer;
        private readonly IHaspDataStorageHelper _haspDataStorageApi;
        private Jaldetia.Common.Utilities.Helpers.SaferTimer _scheduledCountersTimer;
        private Jaldetia.Common.Utilities.Helpers.SaferTimer _scheduledCommonTimer;
        private Jaldetia.Common.Utilities.Helpers.SaferTimer _scheduledOnceDayTimer;
        private Jaldetia.Common.Utilities.Helpers.SaferTimer _scheduledWetWasteTimer;
        private Jaldetia.Common.Utilities.Helpers.SaferTimer _scheduledGatewayMonitorTimer;
        private IStateMachine _stateMachine;
        private readonly IErrorManager _errorManager;
        private bool _isHaspMaster;
        /// <summary>
        /// Running totals per channel, with length equal to ChannelCount. They are written only
        /// under the parameter manager's consumption lock.
        /// </summary>
        private readonly float[] _usedMaterialList;
        /// <summary>
        /// Alert codes raised by the last gateway poll, replaced as a whole on each poll.
        /// </summary>
        private List<uint> _currentGwMonitorAlerts;
        private TravelFragmentAnalyzer _encoderEventAnalyzer;
        private EncoderEventParser _encoderEventParser;
        /// <summary>
        /// A mutable struct held in a field, so assigning to its members updates the stored value
        /// in place; a property would hand out copies instead.
        /// </summary>
        private VacuumPressureMeasurement _pressureVacuum;

        #endregion
    }
}
