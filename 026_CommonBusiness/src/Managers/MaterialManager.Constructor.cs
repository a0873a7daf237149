/*
 * Sets up the material manager's per-cartridge and per-channel state and exposes read-only checks
 * that other flows query before steps such as long shutdown or built-in test. The constructor
 * copies counts from the machine configuration and sizes every cartridge-indexed and
 * channel-indexed array to them. It then builds the channel records and default materials, and
 * maps cartridge and channel error statuses to alert code tables, which the two nested structs
 * clamp into range. Its final calls set the print and intended modes and hand the channel array to
 * the MRW manager, so they run only after the arrays are filled. The check properties read their
 * thresholds from the parameter manager on each access, compare them to current weights or levels,
 * log a per-item summary at debug level and return the combined result.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Common.Business.Configuration;
using Common.Business.Helpers;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Helpers;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Models;
using Common.Business.Interfaces.Wrappers;
using Common.Services;
using Common.Services.Errors;
using Common.Services.Interfaces;
using Common.Services.Interfaces.Errors;
using Common.Business.Models;
using Common.DataAccess.Interfaces;
using Common.Hardware.Interfaces;
using Common.Hardware.Interfaces.IO;
using Common.Hardware.Interfaces.Printer;
using Common.Hardware.Services;
using Common.UniLogger;
using Jaldetia.Common.Utilities.Logging;
using System.Runtime.CompilerServices;
using Common.Services.CycloneMessages;
using Common.Services.Wrappers;
using Common.Utilities.Wrappers;
using Jaldetia.Common.Utilities;
using System.Web;

using System.Text;

namespace Common.Business.Managers
{
    public partial class MaterialManager : ManagerBase, IMaterialManager

    {
        /// <summary>
        /// Pairs the error and warning code tables for one cartridge alert status; both arrays come
        /// from the machine configuration and are indexed by cartridge.
        /// </summary>
        private struct CartridgeAlertRefs
        {
            public Error[] _errors;
            public Error[] _warnings;

            /// <summary>
            /// Clamps the cartridge index into the table rather than failing: with three warnings,
            /// cartridge 5 reads entry 2 and cartridge -1 reads entry 0. Returns 0 when no warnings
            /// are configured.
            /// </summary>
            public uint GetWarningCode(int cartridge)
            {
                // Configuration can be empty
                if (_warnings == null || _warnings.Length == 0)
                    return 0;
                if (cartridge >= _warnings.Length)
                {
                    cartridge = _warnings.Length - 1;
                }
                if (cartridge < 0)
                {
                    cartridge = 0;
                }
                return _warnings[cartridge].Code;
            }

            /// <summary>
            /// Same clamping as GetWarningCode, but over the error table, returning 0 when that
            /// table is null or empty.
            /// </summary>
            public uint GetErrorCode(int cartridge)
            {
                // Configuration can be empty
                if (_errors == null || _errors.Length == 0)
                    return 0;
                if (cartridge >= _errors.Length)
                {
                    cartridge = _errors.Length - 1;
                }
                if (cartridge < 0)
                {
                    cartridge = 0;
                }
                return _errors[cartridge].Code;
            }
        }

        /// <summary>
        /// Channel counterpart of CartridgeAlertRefs; its tables come from the static alert lists
        /// rather than the machine configuration, and it has no empty-table guard, so its tables
        /// must hold at least one entry.
        /// </summary>
        private struct ChannelAlertRefs
        {
            public Error[] _errors;
            public Error[] _warnings;

            /// <summary>
            /// Clamps the channel index to the last or first entry: with two warnings, channel 4
            /// reads entry 1 and channel -2 reads entry 0.
            /// </summary>
            public uint GetWarningCode(int channel)
            {
                if (channel >= _warnings.Length)
                {
                    channel = _warnings.Length - 1;
                }
                if (channel < 0)
                {
                    channel = 0;
                }
                return _warnings[channel].Code;
            }

            public uint GetErrorCode(int channel)
            {
                if (channel >= _errors.Length)
                {
                    channel = _errors.Length - 1;
                }
                if (channel < 0)
                {
                    channel = 0;
                }
                return _errors[channel].Code;
            }
        }

        /// <summary>
        /// NumOfQueues follows the last real queue, so its value (1) is the queue count passed to
        /// the ManagerExecuter in the constructor; any new queue goes before it.
        /// </summary>
        private enum ManagerQueues
        {
            GeneralMessageQueue = 0,
            NumOfQueues,
        }

        /// <summary>
        /// Returns true only if, for every active channel whose threshold parameter is an integer,
        /// the reservoir level plus the alternate threshold percent stays within that parameter's
        /// min and max. Parameters of other value types are skipped and count as passing, and zero
        /// channels yields true.
        /// </summary>
        public bool AllLsFullThresholdCounts()
        {
            // Read on every call, so a changed parameter applies to the next check.
            int alternateLsFullThreshold = _parameterManager.GetIntegerValue(ParameterIDs.MATERIAL_ALTERNATE_LS_FULL_THRSH_PERCENT);

            IParameter[] Params = GetLsFullThresholdCountsArr();

            for (int ch = 0; ch < _channelCount; ch++)
            {
                // The parameter array is sized for the maximum channel count, and active channels
                // occupy its tail: with 6 maximum and 4 active channels, channel 0 reads entry 2
                // and channel 3 reads entry 5.
                Common.Services.ValueType pType = Params[ch + _channelMaxCount - _channelCount].ValueType;
                if (pType == Common.Services.ValueType.Integer)
                {
                    var theParam = Params[ch + _channelMaxCount - _channelCount] as IIntegerParameter;

                    int curVal = _printer.Printheads[ch].MaterialReservoirStatus.Level;
                    // Example: level 40 with an alternate threshold of 15 gives 55, which must lie
                    // within the parameter's range or the whole check returns false at once.
                    int expVal = curVal + alternateLsFullThreshold;

                    Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Debug, $"cuurent value LsFullThresholdCountsCh{ch} = {curVal}, After update LsFullThresholdCountsCh{ch} = {expVal}");
                    if (expVal > theParam.MaxValue || expVal < theParam.MinValue)
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Marks the cartridge currently active in a channel as suspicious with a filling timeout;
        /// out-of-range channels and channels with no matching cartridge are left untouched.
        /// </summary>
        public void SetActiveBaySuspicious(int channel)
        {
            if (channel < 0 || channel >= _channels.Count())
                return;

            // In MRW the intended cartridge list is the one acted on, otherwise the current one;
            // the upper-bay weight check makes the same choice.
            var channelsCartridges = IsInMrw ? _channels[channel].IntendedChannelCartridgesInfo : _channels[channel].ChannelCartridgesInfo;

            // Matches by cartridge index against the channel's active cartridge value cast to int.
            var curActiveCartridge = channelsCartridges.FirstOrDefault(cartrdigeInfo => cartrdigeInfo.CartridgeIndex == (int)_activeCartridge[channel]);

            if (curActiveCartridge == null)
                return;

            // spuspicious but with timeout flag.
            curActiveCartridge.IsSuspicious = true;
            curActiveCartridge.FillingTimeoutDetected = true;
        }

        public bool AllLsFullThresholdCountsValid
        {
            get
            {
                return AllLsFullThresholdCounts();
            }
        }

        /// <summary>
        /// Checks only the first cartridge listed for each channel, which passes when its net
        /// weight is strictly above the long-shutdown margin. A channel with no cartridges fails
        /// and is logged with weight 0.
        /// </summary>
        public bool AllUpperBayCartridgesNetWeightsMatchForLongShutdown
        {
            get
            {
                int netWeightMarginMg = _parameterManager.GetIntegerValue(ParameterIDs.MAINTENANCE_CARTRIDGE_LONG_SHUTDOWN_NET_WEIGHT_MARGIN);

                // upper bay
                bool[] arrChannelWeightMatch = new bool[_channelCount];

                StringBuilder message = new StringBuilder();
                
                for (int i = 0; i < _channelCount; i++)
                {
                    var channelCartridgesInfo = IsInMrw ? _channels[i].IntendedChannelCartridgesInfo : _channels[i].ChannelCartridgesInfo;

                    if (i > 0)
                        message.Append(", ");
                    
                    if (channelCartridgesInfo.Count > 0)
                        arrChannelWeightMatch[i] = (channelCartridgesInfo[0].NetWeightMg > netWeightMarginMg);
                    else
                        arrChannelWeightMatch[i] = false;
                    
                    // Builds one entry per channel: for example, margin 500 and net weight 620
                    // append "True (620 > 500)". Entries are separated by commas.
                    message.Append(arrChannelWeightMatch[i]);
                    message.Append(" (");
                    if (channelCartridgesInfo.Count > 0)
                        message.Append(channelCartridgesInfo[0].NetWeightMg);
                    else
                        message.Append(0);
                    
                    message.Append(arrChannelWeightMatch[i] ? " > " : " <= ");
                    message.Append(netWeightMarginMg);
                    message.Append(")");
                }
                
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Debug, $"{message}");

                // All over the per-channel results, so a single failing channel fails the check;
                // with zero channels this returns true.
                return arrChannelWeightMatch.All(x => x);
            }
        }

        /// <summary>
        /// Covers every configured cartridge through _materials rather than the channel lists, so
        /// it does not depend on MRW state. A weight exactly equal to the margin fails.
        /// </summary>
        public bool AllCartridgesNetWeightsMatchForLongShutdown
        {
            get
            {
                int netWeightMarginMg = _parameterManager.GetIntegerValue(ParameterIDs.MAINTENANCE_CARTRIDGE_LONG_SHUTDOWN_NET_WEIGHT_MARGIN);

                // upper and lower
                bool[] bCartridgeWeightMatch = new bool[_cartridgeCount];
                
                StringBuilder message = new StringBuilder();
                
                for (int i = 0; i < _cartridgeCount; i++)
                {
                    if (i > 0)
                        message.Append(", ");
                    
                    bCartridgeWeightMatch[i] = (_materials[i].CartridgeInfo.NetWeightMg > netWeightMarginMg);
                    
                    message.Append(bCartridgeWeightMatch[i]);
                    message.Append(" (");
                    message.Append(_materials[i].CartridgeInfo.NetWeightMg);
                    
                    message.Append(bCartridgeWeightMatch[i] ? " > " : " <= ");
                    message.Append(netWeightMarginMg);
                    message.Append(")");
                }
                
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Debug, $"{message}");

                return bCartridgeWeightMatch.All(x => x);
            }
        }

        /// <summary>
        ///Checks if waste container level is close to being full 
        /// </summary>
        private bool IsWasteContainerLevelMatch(int maxWasteContainerPercentLevel)
        {
            // Strict comparison: level 80 with a limit of 85 passes and logs "True (80 < 85)",
            // while level 85 fails.
            bool isWasteContainerLevelMatch = _printer.Maintenance.WasteContainerLevelPercent < maxWasteContainerPercentLevel;
            Jaldetia.Common.Utilities.Logging.LogLevel logLevel = Jaldetia.Common.Utilities.Logging.LogLevel.Debug;
            Jaldetia.Common.Utilities.Logging.Logger.Log(logLevel, (isWasteContainerLevelMatch.ToString()) + 
                ($" ({_printer.Maintenance.WasteContainerLevelPercent} {(isWasteContainerLevelMatch ? "<" : ">=")} {maxWasteContainerPercentLevel})"));
            return isWasteContainerLevelMatch;
        }

        /// <summary>
        /// Same waste check with the built-in-test limit, which is read from the parameters on
        /// every access.
        /// </summary>
        public bool IsWasteContainerLevelMatchForBIT
        {
            get
            {
                int maxWasteContainerPercentLevelForBit = _parameterManager.GetIntegerValue(ParameterIDs.MAINTENANCE_CARTRIDGE_BUILD_IN_TEST_WASTE_CONTAINER_LEVEL_PERCENT);
                return IsWasteContainerLevelMatch(maxWasteContainerPercentLevelForBit);
            }
        }

        /// <summary>
        /// Same waste check with the long-shutdown limit, also read on each access.
        /// </summary>
        public bool IsWasteContainerLevelMatchForLongShutdown
        {
            get
            {
                int maxWasteContainerPercentLevelForLongShutdown = _parameterManager.GetIntegerValue(ParameterIDs.MAINTENANCE_CARTRIDGE_LONG_SHUTDOWN_WASTE_CONTAINER_LEVEL_PERCENT);
                return IsWasteContainerLevelMatch(maxWasteContainerPercentLevelForLongShutdown);
            }
        }

        /// <summary>
        /// Reads _maintenanceManager only when a cleanser is found, so in that case the manager
        /// must have been assigned after construction before this property runs. A nonzero bypass
        /// parameter is the only way to pass with a cleanser present.
        /// </summary>
        public bool AreNoCleansersOrCleansersAllowedIfExist
        {
            get
            {
                // Default is - there are no cleansers cartridges in cartridge database
                bool result = true;

                // cleansers cartridges are forbidden in database - verifying if specific service mode is ON
                if (AllCartridgesNotCleanser == false)
                {
                    // by default, result should be false - let's verify if it can be true
                    result = false;

                    // if specific Factory service menu is ON that requires cleansers cartridges - let's allow 
                    // it to pass this check
                    if (_maintenanceManager.IsThermistorCalibrationWizardInProgress)
                    {
                        int bypassReadingCleaningCartridgeAtHeadCalibration = _parameterManager.GetIntegerValue(ParameterIDs.MATERIAL_FLUSH_CLEARER_AT_IH_CAL);
                        if (bypassReadingCleaningCartridgeAtHeadCalibration != 0)
                            result = true;
                    }
                }
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Debug, $"{result}");
                return result;
            }            
        }

        /// <summary>
        /// Reports true outside static bay selection or when no static table is loaded. Otherwise
        /// the last cycle is one less than the longest channel list: lists of 2 and 3 cartridges
        /// give a limit of 2, so counters of 2 and above count as finished.
        /// </summary>
        public bool AllCyclesOfStaticBaySelectionModeFinished
        {
            get
            {
                if (CurrentBaySelectionMode != BaySelectionMode.Static || _currentStaticBaySelectionTable == null)
                {
                    Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Debug, true.ToString());
                    return true;
                }

                // Decide if this is the last cycle of Static Bay Selection mode
                bool result = _staticBaySelectionModeCounter >= _currentStaticBaySelectionTable.Max(channelCartridges => channelCartridges.Count) - 1;
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Debug, $"{result}");
                return result;
            }
        }

        /// <summary>
        /// Counts are taken from the machine configuration first because every array below is sized
        /// by them.
        /// </summary>
        public MaterialManager(IParameterManager parameterManager,
                               IMaterialsLicenseApiWrapper materialsLicenseApi,
                               string updateHookFilePath,
                               IErrorHandler errorHandler,
                               IPrinter printer,
                               IModelFactory modelFactory,
                               IMaintenanceDataManager maintenanceDataManager,
                               IGmApiWrapper gmApiWrapper,
                               IScaleWrapper scaleWrapper,
                               IHaspStatus haspStatus,
                               bool isSimulated,
                               IHaspDataStorageHelper haspDataStorageApi,
                               IMrwManager mrwManager,
                               IMachineConfiguration machineConfiguration,
                               bool inTest)
            : base(errorHandler)
        {
            _parameterManager = parameterManager;

            _machineConfiguration = machineConfiguration;
            _bayCount = _machineConfiguration.NumberOfBays;
            _cartridgeCount = _machineConfiguration.CartridgeList.Length;
            _channelCount = _machineConfiguration.NumberOfChannels;
            _channelMaxCount = _machineConfiguration.MaxChannelsNum;
            _materialsLicenseApi = materialsLicenseApi;
            _updateHookFilePath = updateHookFilePath;
            _printer = printer;
            _gmApiWrapper = gmApiWrapper;
            _scaleWrapper = scaleWrapper;
            _modelFactory = modelFactory;
            _maintenanceDataManager = maintenanceDataManager;
            HaspStatus = haspStatus;
            _haspDataStorageApi = haspDataStorageApi;

            _maintenanceManager = null; // to be initialized by session manager once constructed
            _mrwManager = mrwManager;

            // Starts unsignaled; a ManualResetEvent stays signaled once set until it is reset.
            _licenseDisposeEvent = new ManualResetEvent(false);

            // Initializing the extra __cartridge__ indexed stuff 
            _materials = new IMaterial[_cartridgeCount];
            // Initializing the extra __channel__ indexed stuff 
            _channels = new ChannelInfo[_channelCount];
            // Initializing the flushing weights cycle counter
            _currentFlushingWeightCycleCounterMg = new float[_channelCount];

            // Initializing the channels to cartridges flushing counters
            _channelToCartridgesInTransitionCountersMgMap = new Dictionary<int, List<(CartridgeIndex, float)>>();
            _intendedChannelToCartridgesInTransitionCountersMgMap = new Dictionary<int, List<(CartridgeIndex, float)>>();

            // The lock objects here and below are created in the constructor, so they exist before
            // any other member of the manager can run.
            _flushingCounterUpdateLock = new object();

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
            _cartridgesLoadCellCalibWizardData = new ICartridgeLoadCellCalibWizardData[_cartridgeCount];

            // The integer parameter is cast to WorkingMode, and its enum name is the key for the
            // print mode lookup, so parameter values, enum names and configured print modes must
            // agree.
            _workingMode = (WorkingMode)_parameterManager.GetIntegerValue(ParameterIDs.MATERIAL_WORKING_MODE);
            string workingModeName = _workingMode.ToString();
            IPrintModeData printMode = _parameterManager.GetPrintMode(workingModeName);
            _standardMaintenancePrintModeName = printMode.StandardPrintMode;

            _isCurDongleGeneric = false;
            SetUserWorkingMode();

            try
            {
                // Takes the first material whose lowercased friendly name is "cleanser". If there
                // is none, First throws, and that or any other exception leaves _cleanserId at -1.
                _cleanserId = _parameterManager.GetMaterials().Where(i => i.UserFriendlyName.ToLower() == "cleanser").Select(i => i.MaterialId).First();
            }
            catch
            {
                _cleanserId = -1;
            }

            // 1. Set the MRW status to all the channels
            IList<ChannelMrwStatus> mrwStatuses = new List<ChannelMrwStatus>();
            // Each channel gets its own record with empty current and intended cartridge lists.
            // The MRW status list starts empty, so a status is copied only for entries the list
            // actually holds.
            for (var ch = 0; ch < _channelCount; ch++)
            {
                // Two channels feed each head: channel 5 gives head 2 (5 >> 1) and, being odd, the
                // odd logical head, while channel 4 goes to the even side of the same head.
                _channels[ch] = new ChannelInfo(ch, this)
                {
                    DestinationHead = ch >> 1,
                    DestinationLogicalHead = (ch & 0x1) == 0 ? LogicalHeadType.EvenLogicalHead : LogicalHeadType.OddLogicalHead,
                    ChannelCartridgesInfo = new List<ICartridgeInfo>(),
                    IntendedChannelCartridgesInfo = new List<ICartridgeInfo>()
                };
                if (mrwStatuses != null && mrwStatuses.ElementAtOrDefault(ch) != null)
                {
                    _channels[ch].MrwStatus = mrwStatuses[ch];
                }
            }

            // Every cartridge starts with a default material and configuration, zeroed consumption
            // and load-cell values, filling restrictions on, and the current time as its last log
            // stamp.
            for (var cart = 0; cart < _cartridgeCount; cart++)
            {
                _materials[cart] = new Material(new CartridgeInfo(cart), new MaterialConfiguration());
                _mgSinceLastUpdate[cart] = 0;
                _accumulatedConsumption[cart] = 0;
                _logTimeSamp[cart] = DateTime.Now;

                _fillingRestrictionsPerCartridge[cart] = true;
                _cartridgesLoadCellSlope[cart] = 0;
                _cartridgesLoadCellSlopeMax[cart] = 0;
                _cartridgesLoadCellSlopeMin[cart] = 0;
                _cartridgesLoadCellOffset[cart] = 0;
                _cartridgeJustCalibrated[cart] = false;

                _currentCartridgeAlert[cart] = 0;

                // initialize cartridges data for the wizard
                _cartridgesLoadCellCalibWizardData[cart] = new CartridgeLoadCellCalibWizardData(cart);
            }

            // Setting the initial state of "ChannelCartridgesHolder" and "ReverseChannelCartridgesHolder" arrays upon power-up
            SetCartridgesToChannelsByMode();

            // Initializing the VirtualBayToMultipleCartridgesMap
            InitChannelRelatedCartridgesInTransitionInfoByMode();

            // Maps each cartridge error status to its configured error and warning tables.
            // Look-ups go through CartridgeAlertRefs, so a cartridge index beyond a table reuses
            // that table's last code.
            _cartridgesErrorsTable = new Dictionary<CartridgeErrorStatus, CartridgeAlertRefs>
            {
                { CartridgeErrorStatus.LoadCellNotCalibrated, new CartridgeAlertRefs() { _errors = _machineConfiguration.CartridgeLcNotCalibrated, _warnings = _machineConfiguration.CartridgeLcNotCalibratedWarning } },
                { CartridgeErrorStatus.InvalidStatus, new CartridgeAlertRefs() { _errors = _machineConfiguration.CartridgeInvalid, _warnings = _machineConfiguration.CartridgeInvalidWarning } },
                { CartridgeErrorStatus.UnlicensedStatus, new CartridgeAlertRefs() { _errors = _machineConfiguration.CartridgeMaterialUnlicensed, _warnings = _machineConfiguration.CartridgeMaterialUnlicensedWarning } },
                { CartridgeErrorStatus.ExpiredStatus, new CartridgeAlertRefs() { _errors = _machineConfiguration.CartridgeExpired, _warnings = _machineConfiguration.CartridgeExpiredWarning } },
                { CartridgeErrorStatus.DirectoryMismatchStatus, new CartridgeAlertRefs() { _errors = _machineConfiguration.CartridgeMismatch, _warnings = _machineConfiguration.CartridgeMismatchWarning } },
                { CartridgeErrorStatus.VolumeInconsistency, new CartridgeAlertRefs() { _errors = _machineConfiguration.CartridgeLevelConflict, _warnings = _machineConfiguration.CartridgeLevelConflictWarning } },
                { CartridgeErrorStatus.LoadCellOutOfSlope, new CartridgeAlertRefs() { _errors = _machineConfiguration.CartridgeLoadCellAccuracy, _warnings = _machineConfiguration.CartridgeLoadCellAccuracyWarning } },
                { CartridgeErrorStatus.DisabledDueToFillingTimeout, new CartridgeAlertRefs() { _errors = _machineConfiguration.CartridgeDisabledDueToFillingTimeout, _warnings = _machineConfiguration.CartridgeDisabledDueToFillingTimeoutWarning } }
            };

            // Channel statuses use the static alert lists instead of machine configuration tables.
            _channelsErrorsTable = new Dictionary<CartridgeErrorStatus, ChannelAlertRefs>
            {
                { CartridgeErrorStatus.ChannelMissing, new ChannelAlertRefs() { _errors = CycloneErrorsAlerts.ChannelMissing, _warnings = CycloneErrorsAlerts.ChannelMissingWarning}},
                { CartridgeErrorStatus.ChannelLevelEmpty, new ChannelAlertRefs() { _errors = CycloneErrorsAlerts.ChannelLevelEmpty, _warnings = CycloneErrorsAlerts.ChannelLevelEmptyWarning}}
            };

            // The same two channel statuses also have per-cartridge tables taken from the machine
            // configuration, kept apart from the channel table above.
            _cartridgesChannelLevelErrorsTable = new Dictionary<CartridgeErrorStatus, CartridgeAlertRefs>
            {
                { CartridgeErrorStatus.ChannelMissing, new CartridgeAlertRefs(){_errors = _machineConfiguration.CartridgeMissingChannelLevelAlert, _warnings = _machineConfiguration.CartridgeMissingChannelLevelAlertWarning } } ,
                { CartridgeErrorStatus.ChannelLevelEmpty, new CartridgeAlertRefs(){_errors = _machineConfiguration.CartridgeLevelEmptyChannelLevelAlert, _warnings = _machineConfiguration.CartridgeLevelEmptyChannelLevelAlertWarning } }
            };

            _fillingRestrictions = new bool[_channelCount];
            _hostChannelsFillStatus = new bool[_channelCount];
            _activeCartridge = new ActiveCartridgeInChannel[_channelCount];
            _channelVolumesPrinted = new float[_channelCount];
            _channelWeightPrinted = new float[_channelCount];
            // Holds six channel parameter IDs; a configuration with more channels throws here
            // rather than reading past the array later.
            _expectedMaterials = new ParameterIDs[] { ParameterIDs.UV_EXPECTED_MATERIAL_CH0, ParameterIDs.UV_EXPECTED_MATERIAL_CH1, ParameterIDs.UV_EXPECTED_MATERIAL_CH2, ParameterIDs.UV_EXPECTED_MATERIAL_CH3, ParameterIDs.UV_EXPECTED_MATERIAL_CH4, ParameterIDs.UV_EXPECTED_MATERIAL_CH5 };
            if (_expectedMaterials.Length < _channelCount)
            {
                throw new IndexOutOfRangeException("_expectedMaterials");
            }
            _channelMissingNozzelScaleFactor = new float[_channelCount];
            _currentChannelAlert = new uint[_channelCount];

            _printingPreconditionsMaterialValues = new uint[_channelCount];
            _printingPreconditionsCleanserValues = new uint[_channelCount];
            for (var ch = 0; ch < _channelCount; ch++)
            {
                _fillingRestrictions[ch] = true;
                _hostChannelsFillStatus[ch] = false;
                // Every channel starts with no active cartridge, so SetActiveBaySuspicious finds
                // nothing to mark until one is assigned.
                _activeCartridge[ch] = ActiveCartridgeInChannel.NoCartridge;
                _channelVolumesPrinted[ch] = 0;
                _channelWeightPrinted[ch] = 0;
                _channelMissingNozzelScaleFactor[ch] = 1;
                _currentChannelAlert[ch] = 0;

                // Each channel gets its own bit: material bits start at bit 0 and cleanser bits at
                // bit 8, so channel 2 uses 0x4 and 0x400. The two waste values below take bits 16
                // and 17, which keeps every flag distinct within one uint for up to eight
                // channels.
                _printingPreconditionsMaterialValues[ch] = (uint)1 << ch;
                _printingPreconditionsCleanserValues[ch] = (uint)0x100 << ch;
            }

            _materialRefillAlarmThresholdParam = _machineConfiguration.MaterialRefillAlarmThresholdParam;
            _printingPreconditionsWasteValues = new uint[2];
            _printingPreconditionsWasteValues[0] = 0x00010000;
            _printingPreconditionsWasteValues[1] = 0x00020000;
            
	        _cartridgeConsumptionLock = new object();
	        _channelVolumesLock = new object();
	        _printingPreconditionsLock = new object();

            _neededAmountForWizard = 0;

            // Init the logging counter
            _slicesSinceLastUpdate = 0;

            // AutoResetEvent: one Set releases a single waiter, and the event then resets on its
            // own.
            _refreshCartridgesEvent = new AutoResetEvent(false);

            // The queue count comes from the enum's trailing member.
            _managerExecuter = new ManagerExecuter((int)ManagerQueues.NumOfQueues, _registeredClassName);

            _virtualChannelConfiguration = new VirtualChannelConfiguration(_parameterManager, _machineConfiguration);

            // Fixed list of material names; SetLicensedMaterials can replace it, but only in test
            // mode.
            _licensedMaterialNamesList = new List<string> { "Cleanser",
                                                            "VeroClear",
                                                            "VeroPureWht",
                                                            "RGD750",
                                                            "VeroBlack",
                                                            "VeroMGT-V",
                                                            "VeroYL-V",
                                                            "VeroCY-V",
                                                            "SUP706-L",
                                                            "RGD821",
                                                            "VUltraWhite",
                                                            "VUltraBlack" };

            // For two configuration types, the channels are seeded with fixed last sampled
            // expected material values, and other configurations keep whatever ChannelInfo sets.
            // The second case writes six channels, so it relies on that configuration providing at
            // least six.
            if (_machineConfiguration is MachineConfigurationArbel)
            {
                _channels[0].LastSampledExpectedMaterial = 837;
                _channels[1].LastSampledExpectedMaterial = 870;
                _channels[2].LastSampledExpectedMaterial = 821;
                _channels[3].LastSampledExpectedMaterial = 710;
            }
            else if (_machineConfiguration is MachineConfigurationSolvato)
            {
                _channels[0].LastSampledExpectedMaterial = 837;
                _channels[1].LastSampledExpectedMaterial = 870;
                _channels[2].LastSampledExpectedMaterial = 838;
                _channels[3].LastSampledExpectedMaterial = 852;
                _channels[4].LastSampledExpectedMaterial = 870;
                _channels[5].LastSampledExpectedMaterial = 710;
            }
            
            // Both the print mode and the intended mode start from the same working mode that was
            // read from the parameters earlier.
            SetPrintMode(_workingMode);
            SetIntendedMode(_workingMode);                
            _inTest = inTest;
            // Last step: the MRW manager receives the fully built channel array, the active bay
            // selection mode and this manager.
            _mrwManager.InitializeMrwManager(_channels, _activeBaySelectionMode, this);
        }

        /// <summary>
        /// Outside test mode the call is ignored, and the fixed list set in the constructor stays
        /// in place.
        /// </summary>
        public void SetLicensedMaterials(List<string> list)
        {
            if (_inTest)
                _licensedMaterialNamesList = list;
        }
    }
}
