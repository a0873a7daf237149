/*
 * Builds and holds the state of a manager that tracks cartridges (material slots), print channels,
 * load-cell calibration, consumption counters, cartridge and channel alerts, printing-precondition
 * bits and the materials license. The constructor checks its dependencies, sizes every
 * per-cartridge and per-channel array from the machine configuration and reads the limits it needs
 * from the parameter manager. It then maps cartridges to channels, builds the error lookup tables,
 * initializes the license and print mode, and loads the virtual channel definitions, saving
 * defaults when none exist. The MRW manager is initialized with the shared channel array, the
 * instance registers itself as IMaterialManager, and the material flow is started last. Simulation
 * only changes how the updateHookFilePath argument is checked, how SimulatedApiWrapper is set and
 * whether stored load-cell calibrations are seeded.
 */
using Common.Business.Configuration;
using Common.Business.Helpers;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Helpers;
using Common.Business.Interfaces.Models;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Wrappers;
using Common.Business.Models;
using Common.Hardware.Interfaces.Printer;
using Common.Hardware.Simulation.Interfaces;
using Common.Services;
using Common.Services.Reports;
using Common.Services.Errors;
using Common.Services.Interfaces;
using Common.Services.Interfaces.Errors;
using Common.Services.Parameters;
using Common.Utilities;
using Jaldetia.Common.Utilities.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using GmEnums = GmApi._USEFUL.GmEnums;
using Common.Services.Interfaces.HwFilterMaintenance;

namespace Common.Business.Managers
{
    public partial class MaterialManager : ManagerBase, IMaterialManager, IPrinterStatusClient, IChannelsManager
    {
        #region Private fields

        /// <summary>
        /// These sizes are read once in the constructor: arrays indexed by cartridge use
        /// _cartridgeCount, and arrays indexed by channel use _channelCount.
        /// </summary>
        private readonly int _bayCount;
        private readonly int _cartridgeCount;
        private readonly int _channelCount;
        private readonly int _channelMaxCount;
        private bool _materialsWrapperTested;
        private const int UpdateIntervalNumSlices = 10;
        private const int UpdateIntervalMilligrams = 50;
        private const int GetModelMaterialTotalWeightLogInterval = 10;
        /// <summary>
        /// These are the calibration values that InitSimulatedCalibrations stores for a cartridge
        /// whose stored slope and offset are both unset.
        /// </summary>
        private const int CartridgeLoadCellOffsetSimulated = -1950;
        private const float CartridgeLoadCellSlopeSimulated = 3.7f;
        private readonly IParameterManager _parameterManager;
        private IMaterialsLicenseApiWrapper _materialsLicenseApi;
        private readonly string _updateHookFilePath;
        private readonly IPrinter _printer;
        private readonly IGmApiWrapper _gmApiWrapper;
        private readonly IScaleWrapper _scaleWrapper;
        private readonly IModelFactory _modelFactory;
        private readonly IMaintenanceDataManager _maintenanceDataManager;
        private IMaintenanceManager _maintenanceManager;
        private IMrwManager _mrwManager;
        private CancellationTokenSource _cancellationTokenSource;
        private SecurityApi.TDongleConnectionStatus _previousHaspStatus;
        private readonly IHaspDataStorageHelper _haspDataStorageApi;
        private readonly object _cartridgeConsumptionLock;
        private readonly object _channelVolumesLock;
        /// <summary>
        /// _channels is indexed by channel number, and _materials is indexed by position in the
        /// machine configuration's CartridgeList, not by cartridge id.
        /// </summary>
        private readonly ChannelInfo[] _channels;
        private readonly IMaterial[] _materials;
        private readonly bool[] _fillingRestrictions;
        private readonly bool[] _fillingRestrictionsPerCartridge;
        private readonly double[] _mgSinceLastUpdate;
        private readonly double[] _accumulatedConsumption;
        private readonly DateTime[] _logTimeSamp;
        private readonly double[] _cartridgesLoadCellSlope;
        private readonly double[] _cartridgesLoadCellSlopeMax;
        private readonly double[] _cartridgesLoadCellSlopeMin;
        private readonly int[] _cartridgesLoadCellOffset;
        private readonly bool[] _cartridgeJustCalibrated;
        private uint[] _currentCartridgeAlert;
        private bool[] _cartridgeErrorHistory;
        private readonly bool[] _hostChannelsFillStatus;
        private readonly ActiveCartridgeInChannel[] _activeCartridge;
        private readonly ActiveCartridgeInChannel[] _activeCartridgeBeforeSet;
        private readonly float[] _channelVolumesPrinted;
        private readonly float[] _channelWeightPrinted;
        private readonly ParameterIDs[] _expectedMaterials;
        private readonly float[] _channelMissingNozzelScaleFactor;
        private uint[] _currentChannelAlert;
        private bool[] _channelErrorHistory;
        private float[] _currentFlushingWeightCycleCounterMg;
        /// <summary>
        /// Keyed by channel index, each entry lists the cartridges in transition with a weight
        /// counter in milligrams. The constructor creates both maps empty before calling
        /// InitChannelRelatedCartridgesInTransitionInfoByMode.
        /// </summary>
        private Dictionary<int, List<(CartridgeIndex Cartridge, float WeightCounterMg)>> _channelToCartridgesInTransitionCountersMgMap;
        private Dictionary<int, List<(CartridgeIndex Cartridge, float WeightCounterMg)>> _intendedChannelToCartridgesInTransitionCountersMgMap;
        /// <summary>
        /// Holds one auto-reset event per channel, each created unsignalled.
        /// </summary>
        private readonly AutoResetEvent[] _recalculateActiveCartridgeNeededEvent;
        /// <summary>
        /// The parameter value multiplied by 1000, so a stored 5 becomes 5000.
        /// </summary>
        private readonly int _flushingWeightMgInTransitionPerBayCycle;
        private readonly object _flushingCounterUpdateLock;
        private string _currentPackage;
        private int _slicesSinceLastUpdate;
        private readonly ICartridgeLoadCellCalibWizardData[] _cartridgesLoadCellCalibWizardData;
        private readonly float[] _materialRefillAlarmThresholdParam;
        private List<string> _licensedMaterialNamesList;
        private BaySelectionMode _activeBaySelectionMode;
        private BaySelectionMode _lastSampledBaySelectionMode;
        private bool _lastSampledMrwSelectionApproved;
        private readonly int _cleanserId;
        private readonly ManagerExecuter _managerExecuter;
        private readonly string _registeredClassName;
        private bool _isCurDongleGeneric;
        private int _staticBaySelectionModeCounter;
        private List<List<CartridgeIndex>> _currentStaticBaySelectionTable;
        private readonly Dictionary<CartridgeErrorStatus, CartridgeAlertRefs> _cartridgesErrorsTable;
        private readonly Dictionary<CartridgeErrorStatus, ChannelAlertRefs> _channelsErrorsTable;
        private readonly Dictionary<CartridgeErrorStatus, CartridgeAlertRefs> _cartridgesChannelLevelErrorsTable;
        private Error _errorCode;
        private IErrorManager _errorManager;
        private readonly ManualResetEvent _licenseDisposeEvent;
        private readonly AutoResetEvent _refreshCartridgesEvent;
        private int _neededAmountForWizard;
        /// <summary>
        /// Holds precondition bit masks: the material mask is bit i for channel i, the cleanser
        /// mask is bit 8+i, and the two waste masks are bits 16 and 17.
        /// </summary>
        private readonly uint[] _printingPreconditionsMaterialValues;
        private readonly uint[] _printingPreconditionsCleanserValues;
        private readonly uint[] _printingPreconditionsWasteValues;
        private readonly object _printingPreconditionsLock;
        private IMachineConfiguration _machineConfiguration;
        private IVirtualChannelConfiguration _virtualChannelConfiguration;
        private WorkingMode[] _supportedModes;
        private WorkingMode[] _currentSupportedModes;
        private WorkingMode _workingMode;
        private WorkingMode _userWorkingMode;
        private string _standardMaintenancePrintModeName;
        private readonly int _maxDeviationBetweenTagAndLoadCellValue;
        private readonly int _minTagNetWeightToAllowBlocking;
        private readonly int _cartridgeAlmostExpiredWarningThreshold;
        private readonly int _loadCellDisconnectedThresholdA2D;
        private bool _inTest;
        private int _getModelMaterialTotalWeightCallCount = 0;
        /// <summary>
        /// The last-manipulation time starts at construction, so any check against this 30-second
        /// timeout also counts from startup.
        /// </summary>
        private readonly TimeSpan CartridgeManipulationStabilityTimeout = TimeSpan.FromSeconds(30);
        private DateTime _lastCartridgeManipulaionOccurance = DateTime.Now;
        private int EmptyTag = 10;

        #endregion

        /// <summary>
        /// Exposes the fixed bay-to-mode table below.
        /// </summary>
        public Dictionary<int, BaySelectionMode> BayToBaySelectionMode
        {
            get { return _bayToBaySelectionMode; }
        }

        /// <summary>
        /// While MRW is active, the MRW manager's bay selection mode takes precedence over the
        /// locally held one.
        /// </summary>
        public BaySelectionMode CurrentBaySelectionMode => IsInMrw? _mrwManager.ActiveBaySelectionMode: _activeBaySelectionMode;

        /// <summary>
        /// Only bays 0 and 1 have entries; a lookup for any other bay index finds no entry.
        /// </summary>
        private readonly Dictionary<int, BaySelectionMode> _bayToBaySelectionMode = new Dictionary<int, BaySelectionMode>()
        {
            {0, BaySelectionMode.Fixed},
            {1, BaySelectionMode.Double},
        };

        public LoadCellCalibrationMaintenanceData LoadCellCalibrationMaintenanceData { get; set; }

        #region Public methods

        public event EventHandler<PropertyChangedWithValueEventArgs> WithValuePropertyChanged;

        public ICartridgeLoadCellCalibWizardData[] CartridgesLoadCellCalibWizardData { get => _cartridgesLoadCellCalibWizardData; }

        public bool IsUpdateCompatibleMaterialsNeeded { private get; set; }

        /// <summary>
        /// Fetches the "SingleDrop" calibration on every call and indexes its drop-weight array by
        /// channel. No range check is done here.
        /// </summary>
        public float GetDropWeightForChannel(int channel)
        {
            var calibration = _parameterManager.GetCalibration("SingleDrop", false);
            return calibration.PrintheadDropWeightArr[channel];
        }

        /// <summary>
        /// Adds this instance to the printer's status clients. It identifies itself through
        /// PrinterStatusClientName, which holds the full type name captured in the constructor.
        /// </summary>
        public void RegisterToPrinter()
        {
            _printer.RegisterToPrinterStatusClients(this);
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Each step depends on an earlier one. Counts come before array allocation, the channel
        /// and material arrays come before cartridge-to-channel mapping, the print mode comes
        /// before the virtual channel definitions load, and registration comes before the flow
        /// starts.
        /// </summary>
        public MaterialManager(IParameterManager parameterManager, IMaterialsLicenseApiWrapper materialsLicenseApi,
            string updateHookFilePath, IErrorHandler errorHandler, IPrinter printer, IModelFactory modelFactory,
            IMaintenanceDataManager maintenanceDataManager, IGmApiWrapper gmApiWrapper, IScaleWrapper scaleWrapper,
            IHaspStatus haspStatus, bool isSimulated, IHaspDataStorageHelper haspDataStorageApi, IMrwManager mrwManager, IMachineConfiguration machineConfiguration) : base(errorHandler)
        {
            if (parameterManager == null) throw new ArgumentNullException("parameterManager");
            if (materialsLicenseApi == null) throw new ArgumentNullException("materialsLicenseApi");
            if (printer == null) throw new ArgumentNullException("printer");
            if (modelFactory == null) throw new ArgumentNullException("modelFactory");
            if (maintenanceDataManager == null) throw new ArgumentNullException("maintenanceDataManager");
            if (gmApiWrapper == null) throw new ArgumentNullException("gmApiWrapper");
            if (scaleWrapper == null) throw new ArgumentNullException("scaleWrapper");
            if (haspStatus == null) throw new ArgumentNullException("haspStatus");
            // An empty hook file path is rejected only when the main board device is simulated; on
            // real hardware it may be null or empty.
            if (string.IsNullOrEmpty(updateHookFilePath) && printer.MainBoard.MainBoardDevice is ISimulatedMainBoardDevice)
                throw new ArgumentNullException("updateHookFilePath");
            if (mrwManager == null) throw new ArgumentNullException("mrwManager");

            _parameterManager = parameterManager;
            _machineConfiguration = machineConfiguration;
            // All later array sizes derive from these four values, so changing the configuration
            // changes every per-cartridge and per-channel structure.
            _bayCount = _machineConfiguration.NumberOfBays;
            _cartridgeCount = _machineConfiguration.CartridgeList.Length;
            _channelCount = _machineConfiguration.NumberOfChannels;
            _channelMaxCount = _machineConfiguration.MaxChannelsNum;
            _materialsLicenseApi = materialsLicenseApi;
            _updateHookFilePath = updateHookFilePath;
            _printer = printer;
            // Registers this instance with the main board's client list before the rest of its
            // state is built.
            _printer.MainBoard.RegisterToMainBoardClients(this);
            _gmApiWrapper = gmApiWrapper;
            _scaleWrapper = scaleWrapper;
            _modelFactory = modelFactory;
            _maintenanceDataManager = maintenanceDataManager;
            HaspStatus = haspStatus;
            _haspDataStorageApi = haspDataStorageApi;
            _maintenanceManager = null;
            _mrwManager = mrwManager;

            // This is derived from the main board device type and is independent of the
            // isSimulated argument, which only controls seeding of the load-cell calibration.
            SimulatedApiWrapper = printer.MainBoard.MainBoardDevice is ISimulatedMainBoardDevice;

            _licenseDisposeEvent = new ManualResetEvent(false);

            _materials = new IMaterial[_cartridgeCount];
            _channels = new ChannelInfo[_channelCount];
            _mgSinceLastUpdate = new double[_cartridgeCount];
            _accumulatedConsumption = new double[_cartridgeCount];
            _logTimeSamp = new DateTime[_cartridgeCount];
            _fillingRestrictionsPerCartridge = new bool[_cartridgeCount];
            _cartridgesLoadCellSlope = new double[_cartridgeCount];
            _cartridgesLoadCellSlopeMax = new double[_cartridgeCount];
            _cartridgesLoadCellSlopeMin = new double[_cartridgeCount];
            _cartridgesLoadCellOffset = new int[_cartridgeCount];
            _cartridgeJustCalibrated = new bool[_cartridgeCount];
            _currentCartridgeAlert = new uint[_cartridgeCount];
            _cartridgeErrorHistory = new bool[_cartridgeCount];
            _currentFlushingWeightCycleCounterMg = new float[_channelCount];
            _channelToCartridgesInTransitionCountersMgMap = new Dictionary<int, List<(CartridgeIndex, float)>>();
            _intendedChannelToCartridgesInTransitionCountersMgMap = new Dictionary<int, List<(CartridgeIndex, float)>>();
            _recalculateActiveCartridgeNeededEvent = new AutoResetEvent[_channelCount];
            _flushingWeightMgInTransitionPerBayCycle =
                _parameterManager.GetIntegerValue(ParameterIDs.FLUSHING_WEIGHT_MG_IN_TRANSITION_PER_BAY_CYCLE, false) * 1000;
            _flushingCounterUpdateLock = new object();
            _isCurDongleGeneric = false;
            _cartridgesLoadCellCalibWizardData = new ICartridgeLoadCellCalibWizardData[_cartridgeCount];
            // The startup working mode is stored as an integer parameter and cast to the enum. Its
            // ToString name then selects the print mode whose standard print mode name is kept.
            _workingMode = (WorkingMode)_parameterManager.GetIntegerValue(ParameterIDs.STARTUP_WORKING_MODE, false);
            _standardMaintenancePrintModeName = _parameterManager.GetPrintMode(_workingMode.ToString()).StandardPrintMode;
            _maxDeviationBetweenTagAndLoadCellValue =
                _parameterManager.GetIntegerValue(ParameterIDs.MAX_DEVIATION_BETWEEN_TAG_AND_LOADCELL_VALUE_GR, false);
            _minTagNetWeightToAllowBlocking =
                _parameterManager.GetIntegerValue(ParameterIDs.MIN_TAG_NET_WEIGHT_TO_ALLOW_BLOCKING_GR, false);
            _cartridgeAlmostExpiredWarningThreshold =
                _parameterManager.GetIntegerValue(ParameterIDs.CARTRIDGE_ALMOST_EXPIRED_WARNING_THRESHOLD, false);
            _loadCellDisconnectedThresholdA2D =
                _parameterManager.GetIntegerValue(ParameterIDs.MIN_CARTR_LOAD_CELL_A2D_TO_DETECT_LC_DISCONNECTION, false);

            // Runs after _workingMode is set, because that value has to be available first.
            SetUserWorkingMode();

            try
            {
                // Finds the first material whose lowercased friendly name is "cleanser". If none
                // matches, First throws and the catch sets -1. The bare catch also turns any
                // failure inside GetMaterials into -1.
                _cleanserId = _parameterManager.GetMaterials().Where(i => i.UserFriendlyName.ToLower() == "cleanser")
                    .Select(i => i.MaterialId).First();
            }
            catch
            {
                // this should never happen
                _cleanserId = -1;
            }
            // The recovered MRW status is read before the channels are built, so each new channel
            // can take its entry in the loop below.
            var mrwStatus = _mrwManager.RecoverMrwStatus();

            // initialize channel array
            for (int i = 0; i < _channelCount; i++)
            {
                // Two channels share one head, and parity selects the logical head. For example,
                // channel 5 gets head 5 >> 1 = 2 and, being odd, LogicalHeadType1.
                _channels[i] = new ChannelInfo(i, this) // all channels are single channels at first
                {
                    DestinationHead = i >> 1,
                    DestinationLogicalHead = (i & 0x01) == 0
                        ? LogicalHeadType.LogicalHeadType0
                        : LogicalHeadType.LogicalHeadType1,
                    ChannelCartridgesInfo = new List<ICartridgeInfo>(),
                    IntendedChannelCartridgesInfo = new List<ICartridgeInfo>()
                };
                // ElementAtOrDefault lets a recovered list that is shorter than the channel count,
                // or has null entries, leave those channels without an MRW status.
                if (mrwStatus != null && mrwStatus.ElementAtOrDefault(i) != null)
                {
                    _channels[i].MrwStatus = mrwStatus[i];
                }

                _currentFlushingWeightCycleCounterMg[i] = 0;
                _recalculateActiveCartridgeNeededEvent[i] = new AutoResetEvent(false);

            }

            // initialize the materials, and related data structures
            for (int i = 0; i < _cartridgeCount; i++)
            {
                // Each slot is built from the cartridge id at the same position in CartridgeList,
                // together with a fresh MaterialConfiguration.
                _materials
                    [i] = new Material(new CartridgeInfo((int)_machineConfiguration.CartridgeList.ElementAt(i)),
                        new MaterialConfiguration());
                _mgSinceLastUpdate[i] = 0;
                _accumulatedConsumption[i] = 0;
                _logTimeSamp[i] = DateTime.Now;
                // Filling starts restricted for every cartridge, matching the per-channel
                // restriction set further down.
                _fillingRestrictionsPerCartridge[i] = true;
                _cartridgesLoadCellSlope[i] = 0;
                _cartridgesLoadCellSlopeMax[i] = 0;
                _cartridgesLoadCellSlopeMin[i] = 0;
                _cartridgesLoadCellOffset[i] = 0;
                _cartridgeJustCalibrated[i] = false;
                _currentCartridgeAlert[i] = 0;
                _cartridgesLoadCellCalibWizardData[i] = new CartridgeLoadCellCalibWizardData(i);
            }

            // Both calls run after _channels and _materials are populated, since the mapping fills
            // the channels' cartridge lists from those arrays.
            SetCartridgesToChannelsByMode();
            InitChannelRelatedCartridgesInTransitionInfoByMode();

            //populating general cycl status  error tables
            _cartridgesErrorsTable = new Dictionary<CartridgeErrorStatus, CartridgeAlertRefs>()
            {
                { CartridgeErrorStatus.LevelCellDisconnected, new CartridgeAlertRefs { _errors = _machineConfiguration.CartridgeLoadCellDisconnected, _warnings = _machineConfiguration.CartridgeLoadCellDisconnectedWarning } },
                { CartridgeErrorStatus.CalibrationDataInvalid, new CartridgeAlertRefs { _errors = _machineConfiguration.CartridgeLcNotCalibrated, _warnings = _machineConfiguration.CartridgeLcNotCalibratedWarning } },
                { CartridgeErrorStatus.MaterialOrCartridgeInvalid, new CartridgeAlertRefs { _errors = _machineConfiguration.CartridgeInvalid, _warnings = _machineConfiguration.CartridgeInvalidWarning } },
                { CartridgeErrorStatus.MaterialUnlicensed, new CartridgeAlertRefs { _errors = _machineConfiguration.CartridgeMaterialUnlicensed, _warnings = _machineConfiguration.CartridgeMaterialUnlicensedWarning } },
                { CartridgeErrorStatus.Exiperd, new CartridgeAlertRefs { _errors = _machineConfiguration.CartridgeExpired, _warnings = _machineConfiguration.CartridgeExpiredWarning } },
                { CartridgeErrorStatus.CartrdigeMismatch, new CartridgeAlertRefs { _errors = _machineConfiguration.CartridgeMismatch, _warnings = _machineConfiguration.CartridgeMismatchWarning } },
                { CartridgeErrorStatus.CartridgeLevelInconsistent, new CartridgeAlertRefs { _errors = _machineConfiguration.CartridgeLevelConflict, _warnings = _machineConfiguration.CartridgeLevelConflictWarning } },
                { CartridgeErrorStatus.LoadCellAccuracyError, new CartridgeAlertRefs { _errors = _machineConfiguration.CartridgeLoadCellAccuracy, _warnings = _machineConfiguration.CartridgeLoadCellAccuracyWarning } },
                { CartridgeErrorStatus.DisabledDueToExplicitTimeoutVolume, new CartridgeAlertRefs { _errors = _machineConfiguration.CartridgeDisabledDueToFillingTimeout, _warnings = _machineConfiguration.CartridgeDisabledDueToFillingTimeoutWarning } }
            };

            // Unlike the cartridge tables, the channel alerts come from fixed CycloneErrorsAlerts
            // values rather than from the machine configuration.
            _channelsErrorsTable = new Dictionary<CartridgeErrorStatus, ChannelAlertRefs>() {
                { CartridgeErrorStatus.ChannelMissing, new ChannelAlertRefs { _errors = CycloneErrorsAlerts.ChannelMissing, _warnings = CycloneErrorsAlerts.ChannelMissingWarning } },
                { CartridgeErrorStatus.ChannelLevelEmpty, new ChannelAlertRefs { _errors = CycloneErrorsAlerts.ChannelLevelEmpty, _warnings = CycloneErrorsAlerts.ChannelLevelEmptyWarning } }
            };

            // Maps the same channel-level statuses to per-cartridge alerts taken from the machine
            // configuration.
            _cartridgesChannelLevelErrorsTable = new Dictionary<CartridgeErrorStatus, CartridgeAlertRefs>()
                        {
                            { CartridgeErrorStatus.ChannelMissing             , new CartridgeAlertRefs { _errors = _machineConfiguration.CartridgeMissingChannelLevelAlert        , _warnings = _machineConfiguration.CartridgeMissingChannelLevelAlertWarning } },
                            { CartridgeErrorStatus.ChannelLevelEmpty          , new CartridgeAlertRefs { _errors = _machineConfiguration.CartridgeLevelEmptyChannelLevelAlert        , _warnings = _machineConfiguration.CartridgeLevelEmptyChannelLevelAlertWarning } },
            };

            // initialize channel error structures
            _fillingRestrictions = new bool[_channelCount];
            _hostChannelsFillStatus = new bool[_channelCount];
            _activeCartridge = new ActiveCartridgeInChannel[_channelCount];
            _activeCartridgeBeforeSet = new ActiveCartridgeInChannel[_channelCount];
            _channelVolumesPrinted = new float[_channelCount];
            _channelWeightPrinted = new float[_channelCount];
            _expectedMaterials = _machineConfiguration.ExpectedMaterials;

            // The expected-materials array must cover every channel, because the loop that loads
            // the virtual definitions reads _expectedMaterials[i] for each channel index.
            if(_expectedMaterials.Length < _channelCount)
            {
                throw new IndexOutOfRangeException("_expectedMaterials");
            }

            _channelMissingNozzelScaleFactor = new float[_channelCount];
            _currentChannelAlert = new uint[_channelCount];
            _channelErrorHistory = new bool[_channelCount];
            _printingPreconditionsMaterialValues = new uint[_channelCount];
            _printingPreconditionsCleanserValues = new uint[_channelCount];
            for (int i = 0; i < _channelCount; i++)
            {
                _fillingRestrictions[i] = true; // filling is forbidden for all the channels
                _hostChannelsFillStatus[i] = false; // channel isn't filled yet
                // -1 is the sentinel for "no cartridge", cast into the enum.
                _activeCartridge[i] = (ActiveCartridgeInChannel)(-1); // no active cartridge yet
                _activeCartridgeBeforeSet[i] = (ActiveCartridgeInChannel)(-1); // no active cartridge in the past
                _channelVolumesPrinted[i] = 0.0f;
                _channelWeightPrinted[i] = 0.0f;
                // A factor of 1 leaves the channel's values unscaled.
                _channelMissingNozzelScaleFactor[i] = 1;
                _currentChannelAlert[i] = 0;
                // The mask with UInt32.MaxValue leaves the value unchanged. Channel 3 gets 1 << 3
                // = 0x8 as its material bit and 256 << 3 = 0x800 as its cleanser bit. Material
                // bits stay clear of cleanser bits only while there are at most 8 channels.
                _printingPreconditionsMaterialValues[i] = (uint)(UInt32.MaxValue & (1 << i));
                _printingPreconditionsCleanserValues[i] = (uint)(UInt32.MaxValue & (256 << i));
            }

            _materialRefillAlarmThresholdParam = machineConfiguration.MaterialRefillAlarmThresholdParam;

            // The waste masks are global rather than per channel, with one bit for each waste
            // state.
            _printingPreconditionsWasteValues = new uint[2];
            _printingPreconditionsWasteValues[0] = (1 << 16); //WASTE_IN_FULL_BIT;
            _printingPreconditionsWasteValues[1] = (1 << 17); //WASTE_NOT_FULL_BIT;

            _cartridgeConsumptionLock = new object();
            _channelVolumesLock = new object();
            _printingPreconditionsLock = new object();
            _neededAmountForWizard = 0;
            _slicesSinceLastUpdate = 0;
            _refreshCartridgesEvent = new AutoResetEvent(false);

            // registration to printer client name
            _registeredClassName = MethodBase.GetCurrentMethod().DeclaringType.FullName;
            // Uses one queue under the registered class name, so work submitted through this
            // executer is handled by a single queue.
            _managerExecuter = new ManagerExecuter(numOfQueues: 1, _registeredClassName);
            // The virtual channel configuration is created here but loaded only after the print
            // mode is set.
            _virtualChannelConfiguration = new VirtualChannelConfiguration(_parameterManager, _machineConfiguration);
            // Seeding happens before ReadCartridgesLoadCellParameters, so a simulated machine
            // reads the seeded slope and offset instead of zeros.
            if (isSimulated) InitSimulatedCalibrations();
            ReadCartridgesLoadCellParameters();
            // A license initialization error is raised as an event but does not stop construction.
            _errorCode = _materialsLicenseApi.Initialize();
            if (_errorCode != CycloneErrorsAlerts.None) RaiseErrorEvent(_errorCode.Code);
            _licensedMaterialNamesList = new List<string>();
            // should be first just after loading a package
            if (_errorCode != CycloneErrorsAlerts.LicenseErrorLogin)
            {
                // With no licensed package, _currentPackage stays null. This step and the wrapper
                // test are skipped entirely after a login error.
                _currentPackage = _materialsLicenseApi.GetLicensedPackageNameList().FirstOrDefault();
                TestLicenseWrapper();
            }
            SetPrintMode(_workingMode);

            // load virtual definition after settings print mode
            var materialsData = new List<IMaterialData>();
            // Resolves each channel in turn from its expected-material parameter id to a material
            // id, then to that material's data.
            for (int i = 0; i < _channelCount; i++)
                materialsData.Add(_parameterManager.GetMaterialById(_parameterManager.GetIntegerValue(_expectedMaterials[i], false)));
            _virtualChannelConfiguration.LoadVirtualChannelsDefinitions(materialsData, _channels.Select(ch => ch.Usage).ToArray());
            // When no definitions load, defaults for the current working mode are saved and loaded
            // again once. The result of that reload is not checked.
            if (_virtualChannelConfiguration.VirtualChannelsList == null || _virtualChannelConfiguration.VirtualChannelsList.Count == 0)
            {
                _virtualChannelConfiguration.SaveDefaultVirtualChannelsDefinitions(_workingMode, materialsData, AllExpectedCleansers);
                _virtualChannelConfiguration.LoadVirtualChannelsDefinitions(materialsData, _channels.Select(ch => ch.Usage).ToArray());
            }
            // The intended mode, the partial-MRW flag and the compatible-materials update request
            // are set only when the license login succeeded.
            if (_errorCode != CycloneErrorsAlerts.LicenseErrorLogin)
            {
                SetIntendedMode(_workingMode);
                SetIntendedPartialMrw(false);
                IsUpdateCompatibleMaterialsNeeded = true;
            }

            // The MRW manager receives the same channel array instance, so channel changes made on
            // either side are visible to both.
            _mrwManager.InitializeMrwManager(_channels, _activeBaySelectionMode, this);

            // register materialManager interface
            Common.Utilities.InterfaceRepository.Add(typeof(IMaterialManager), this);

            // The flow starts only after every structure is built and the interface is registered,
            // so nothing it runs sees a half-constructed manager.
            StartMaterialManagerFlow();
        }
        #endregion

        #region Simulation

        /// <summary>
        /// Seeds a calibration only for a cartridge with no stored calibration. For example, a
        /// stored slope of 0 with offset 0 is replaced by 3.7 and -1950 and persisted. A slope of 0
        /// with offset 5, or a slope of 2 with offset 0, is left as stored.
        /// </summary>
        private void InitSimulatedCalibrations()
        {
            for (int cartridge = 0; cartridge < CartridgeCount; cartridge++)
            {
                ParameterIDs slopeParameterId = GetCartridgeLoadCellSlopeParameterId(cartridge);
                ParameterIDs offsetParameterId = GetCartridgeLoadCellOffsetParameterId(cartridge);
                float slope = _parameterManager.GetFloatValue(slopeParameterId, false);
                int offset = _parameterManager.GetIntegerValue(offsetParameterId, false);
                if (CheckSlopeZero(slope) && offset == 0)
                {
                    _parameterManager.SetValue(slopeParameterId, CartridgeLoadCellSlopeSimulated, true, false);
                    _parameterManager.SetValue(offsetParameterId, CartridgeLoadCellOffsetSimulated, true, false);
                    Logger.Log(LogLevel.Info, $"### Simulated LoadCellCalibration: Set parameter for cartridge {cartridge} Load Cell: Slope = {CartridgeLoadCellSlopeSimulated} and Offset = {CartridgeLoadCellOffsetSimulated}.");
                }
                else
                {
                    Logger.Log(LogLevel.Info, $"### Ignored Simulated LoadCellCalibration: cartridge {cartridge} Load Cell: Slope = {slope} and Offset = {offset}.");
                }
            }
        }

        /// <summary>
        /// Any slope at or below 0.01 counts as unset, including negative values such as -2.
        /// </summary>
        private bool CheckSlopeZero(float slope)
        {
            return slope <= 0.01;
        }

        #endregion

        #region IPrinterStatusClient Interface
        /// <summary>
        /// Returns the full type name captured in the constructor, which is also the name used for
        /// the manager executer.
        /// </summary>
        public string PrinterStatusClientName
        {
            get { return _registeredClassName; }
        }
        #endregion
    }
}
