/*
 * Tracks working modes, channels and cartridges, and turns per-channel printed volumes into
 * per-cartridge consumed weight. SetPrintMode and SetIntendedMode choose a mode, and the machine
 * configuration maps each channel to its list of cartridges for that mode. Several channel queries
 * use the intended mode held by _mrwManager instead of _workingMode while IsInMrw is true, and the
 * in-transition counter helpers likewise switch to the intended counter map. UpdateMaterialUsed
 * adds milligrams per active cartridge and counts down per-channel flushing counters, then sets
 * per-channel events when the active cartridge must be chosen again. Shared counters are guarded
 * by _cartridgeConsumptionLock, _flushingCounterUpdateLock and _channelVolumesLock, and
 * InitChannelRelatedCartridgesInTransitionInfoByMode reloads the current counter map from the
 * database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Common.Business.Exceptions;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Models;
using Common.Business.Interfaces.Wrappers;
using Common.Business.Models;
using Common.Business.Wrappers;
using Common.Hardware.Interfaces;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.Interfaces;
using Common.Utilities;
using Jaldetia.Common.Utilities.Events;
using Jaldetia.Common.Utilities.Helpers;
using Jaldetia.Common.Utilities.Interfaces;
using Jaldetia.Common.Utilities.Logging;
using IEnabled = Common.Hardware.Interfaces.IEnabled;
using Common.UniLogger;
using Common.UniLogger.Logging;
using System.Text;
using Common.UniLogger.Interface;
using Common.Business.Models.MachineConfigurations;
using Jaldetia.Devices.Objects.Analyzer;

namespace Common.Business.Managers
{
    /// <summary>
    /// The material manager manages materials cartridges.
    /// </summary>
    public partial class MaterialManager : ManagerBase, IMaterialManager
    {
        public IAlertManager AlertManager { get; set; }
        public IMaintenanceManager MaintenanceManager
        {
            get => _maintenanceManager;

            set
            {
                // The comparison only skips assigning the same instance again; nothing is raised
                // or notified either way.
                if (value != _maintenanceManager)
                {
                    _maintenanceManager = value;
                }
            }
        }

        public IPrintManager PrintManager { get; set; }

        public bool SimulatedApiWrapper { get; protected set; }

        /// <summary>
        /// Logs a summary of the materials license and, for each licensed package, appends that
        /// package's licensed material names to _licensedMaterialNamesList, which
        /// AllLicensedMaterials exposes.
        /// </summary>
        private void TestLicenseWrapper()
        {
            var hostName = _materialsLicenseApi.GetHostName();
            // The host name is requested a second time when the first call returns null; if that
            // also returns null, the log shows an empty host name.
            if (hostName == null)
            {
                hostName = _materialsLicenseApi.GetHostName();
            }

            var plugId = _materialsLicenseApi.GetPlugId();
            var licenseType = _materialsLicenseApi.GetLicenseType();
            var packagesTypes = _materialsLicenseApi.GetLicensedPackagesTypeList();
            var hapFeatures = _materialsLicenseApi.GetLicensedHaspFeatureList();
            var packageNames = _materialsLicenseApi.GetLicensedPackageNameList();

            var outStr = "MaterialsLicenseInfo:" + "\n" +
                         "   HostName:      " + hostName + "\n" +
                         "   PlugId:        " + plugId + "\n" +
                         "   LicenseType:   " + licenseType + "\n" +
                         "   PackagesTypes: " + PrintModeHelper.ToCsv(packagesTypes) + "\n" +
                         "   HaspFeatures:  " + PrintModeHelper.ToCsv(hapFeatures) + "\n" +
                         "   PackageNames:  " + PrintModeHelper.ToCsv(packageNames);
            Logger.Log(LogLevel.Info, outStr);
            UnifiedLogger.Log(LogRecordCategory.Purchase, LogLevel.Info, outStr);
            // With no package names, _licensedMaterialNamesList is left unchanged and only the
            // summary is logged.
            if (packageNames != null)
                foreach (var name in packageNames)
                {
                    // Concat builds a new list on every package, so names gathered for earlier
                    // packages are kept and this package's names are added after them; calling
                    // this method again appends the same names again.
                    _licensedMaterialNamesList = _licensedMaterialNamesList.Concat(_materialsLicenseApi.GetLicensedMaterialList(name).ToList()).ToList();
                    var materialList = _materialsLicenseApi.GetLicensedMaterialList(name);

                    Logger.Log(LogLevel.Info,
                        $"   License Info for PackageName:  {name}\n" +
                        $"   LicensedMaterials:             {PrintModeHelper.ToCsv(materialList)}\n" +
                        $"   LicensedDigitalMaterials:      {PrintModeHelper.ToCsv(_materialsLicenseApi.GetLicensedDigitalMaterialsList(name))}\n" +
                        $"   LicensedTrayPropertiesNames:   {PrintModeHelper.ToCsv(_materialsLicenseApi.GetLicensedTrayPropertiesName(name))}\n" +
                        $"   LicensedTrayPropertiesBitMask: {_materialsLicenseApi.GetLicensedTrayPropertiesBitMask(name)}\n" +
                        $"   LicensedAdditionalHostParams:  {_materialsLicenseApi.GetLicensedAdditionalHostParamsList(name)}\n" +
                        $"   LicensedShortModeNames:        {PrintModeHelper.ToCsv(_materialsLicenseApi.GetLicensedModesListShortName(name))}\n" +
                        $"   LicensedFullModeNames:         {PrintModeHelper.ToCsv(_materialsLicenseApi.GetLicensedModesListFullName(name))}\n" +
                        $"   LicensedModeTags:              {PrintModeHelper.ToCsv(_materialsLicenseApi.GetLicensedModesListTag(name))}");

                    if(materialList!=null)
                        foreach (var material in materialList)
                        {
                            Logger.Log(LogLevel.Info, $"      {material} Licensed: {_materialsLicenseApi.IsMaterialLicensed(material)}");
                        }
                }
        }

        /// <summary>
        /// Gets the load cell slope parameter id for the given cartridge
        /// </summary>
        /// <param name="cartridge">the cartridge to get the parameter ID for</param>
        /// <returns>the parameter id</returns>
        public ParameterIDs GetCartridgeLoadCellSlopeParameterId(int cartridge)
        {
            // An index below zero or past the configured array falls back to entry 0, so with four
            // entries a cartridge value of 7 returns the first parameter id.
            if (cartridge < 0 || cartridge >= _machineConfiguration.CartridgeLoadCellSlopeParameterIds.Length)
                return _machineConfiguration.CartridgeLoadCellSlopeParameterIds[0];

            return _machineConfiguration.CartridgeLoadCellSlopeParameterIds[cartridge];
        }

        /// <summary>
        /// Gets the load cell offset parameter id for the given cartridge
        /// </summary>
        /// <param name="cartridge">the cartridge to get the parameter ID for</param>
        /// <returns>the parameter id</returns>
        public ParameterIDs GetCartridgeLoadCellOffsetParameterId(int cartridge)
        {
            // Same fallback as the slope lookup: any out-of-range cartridge resolves to the first
            // offset parameter id.
            if (cartridge < 0 || cartridge >= _machineConfiguration.CartridgeLoadCellOffsetParameterIds.Length)
                return _machineConfiguration.CartridgeLoadCellOffsetParameterIds[0];

            return _machineConfiguration.CartridgeLoadCellOffsetParameterIds[cartridge];
        }

        /// <summary>
        /// Reads all cartridges' load cell parameters
        /// </summary>
        private void ReadCartridgesLoadCellParameters()
        {
            // Refreshes every cartridge from 0 to CartridgeCount - 1 in order through
            // UpdateSlopeAndOffset.
            for (var cartridge = 0; cartridge < CartridgeCount; cartridge++)
            {
                UpdateSlopeAndOffset(cartridge);
            }
        }
        #region API

        /// <summary>
        /// Returns virtual channel configuration according to the loaded materials
        /// </summary>
        public IVirtualChannelConfiguration VirtualChannelConfiguration => _virtualChannelConfiguration;

        /// <summary>
        /// Filled by SetPrintMode; it differs from CurrentSupportedModes only by the last argument
        /// passed to PrintModeHelper.GetSupportedModes (false here, true there).
        /// </summary>
        public WorkingMode[] SupportedModes => _supportedModes;

        public WorkingMode[] CurrentSupportedModes => _currentSupportedModes;

        /// <summary>
        /// Each name is rebuilt from its characters into a new list, so callers never hold the
        /// internal list; a null internal list yields an empty list.
        /// </summary>
        public IList<string> AllLicensedMaterials => _licensedMaterialNamesList?.ConvertAll(val => new string(val.ToCharArray())) ?? new List<string>();

        /// <summary>
        /// Returns an array of size of number of heads.assigned material indexes. For multi material configuration (e.g: Harmony), a material index will repeat in the array as the counter of the heads that support it.
        /// </summary>
        /// <returns></returns>
        public int[] GetMaterialToHeadMap()
        {
            // The cached map is used when present; otherwise the configuration computes it on
            // demand.
            return _virtualChannelConfiguration.MaterialToHeadMap ?? _virtualChannelConfiguration.CalculateMaterialToHeadMap();
        }

        /// <summary>
        /// Returns an array of active (well Association) virtual channels according to grayscale. size same as physical channels.
        /// </summary>
        /// <returns></returns>
        public int[] GetVirtualChannelAssociations()
        {
            return _virtualChannelConfiguration.GetVirtualChannelAssociations();
        }

        private bool[] GetActiveChannels()
        {
            return _virtualChannelConfiguration.GetActiveChannels();
        }

        /// <summary>
        /// Sums the net weight of enabled cartridges per channel and lets the virtual channel
        /// configuration decide which channels are active. For example, if channel 0 maps to two
        /// enabled cartridges of 1000 mg and 500 mg, channel 0 gets 1500. A disabled cartridge adds
        /// nothing.
        /// </summary>
        public void CalculateActiveChannels()
        {
            float[] channelNetWeight = new float[_channelCount];
            // During IsInMrw the cartridge mapping of the intended mode is used, so activation
            // follows the mode being moved to.
            var mode = IsInMrw ? _mrwManager.IntendedWorkingMode : _workingMode;
            var cartridgeListByMode = _machineConfiguration.GetCartridgeListByMode(mode);
            if (cartridgeListByMode == null)
            {
                Logger.Log(LogLevel.Error, $"_machineConfiguration.GetCartridgeListByMode for mode {mode.ToString()} is null");
                return;
            }
            for (int channel = 0; channel < _channelCount; channel++)
            {
                // The mode's cartridge list must have an entry for each of the _channelCount
                // channels.
                cartridgeListByMode[channel].ForEach(cartridge =>
                {
                    if (_materials[(int)cartridge].CartridgeInfo.Enabled)
                        channelNetWeight[channel] +=
                        _materials[(int)cartridge].CartridgeInfo.NetWeightMg;
                });
            }

            // The in-transition argument can be null when a channel is missing from the counter
            // map; it is passed on as is.
            var channelsActivationChanged = VirtualChannelConfiguration.CalculateActiveChannels(channelNetWeight, GetChannelInTransitionCounterMgForEnabledCartridgesPerChannel(), GetChannelsStatuses());
            // The head map and the cartridges' active-channel state are rebuilt only when
            // activation actually changed.
            if(channelsActivationChanged)
            {
                VirtualChannelConfiguration.CalculateMaterialToHeadMap();
                UpdateActiveChannelInCartridges();
            }
        }
                
        /// <summary>
        /// The bay count.
        /// </summary>
        public int BayCount => _bayCount;
        public int ChannelCount => _channelCount;

        public int CartridgeCount => _cartridgeCount;

        public float[] MaterialRefillAlarmThresholdParam => _materialRefillAlarmThresholdParam;

        /// <summary>
        /// True only when every channel's expected material id equals _cleanserId; with zero
        /// channels it is true. The expected id list must hold at least _channelCount entries.
        /// </summary>
        public bool AllExpectedCleansers
        {
            get
            {
                int[] materialsIds = GetExpectedMaterialIds().ToArray();
                for (int channel = 0; channel < _channelCount; channel++)
                {
                    
                    if (materialsIds[channel] != _cleanserId)
                        return false;
                }

                return true;
            }
        }
        /// <summary>
        /// Compares expected material ids position by position with the list from
        /// _parameterManager.GetTrueDentMaterials; any channel that differs makes it false.
        /// </summary>
        public bool AllExpectedTrueDent
        {
            get
            {
                int[] materialsIds = GetExpectedMaterialIds().ToArray();
                int[] truedentMaterialsIds = _parameterManager.GetTrueDentMaterials().ToArray();

                for (int channel = 0; channel < _channelCount; channel++)
                {
                    if (materialsIds[channel] != truedentMaterialsIds[channel])
                        return false;
                }

                return true;
            }
        }
        /// <summary>
        /// Same per-channel comparison as AllExpectedTrueDent, against the list from
        /// GetTrueDentToughMaterials.
        /// </summary>
        public bool AllExpectedTrueDentTough
        {
            get
            {
                int[] materialsIds = GetExpectedMaterialIds().ToArray();
                
                int[] truedentMaterialsIds = _parameterManager.GetTrueDentToughMaterials().ToArray();

                for (int channel = 0; channel < _channelCount; channel++)
                {
                    if (materialsIds[channel] != truedentMaterialsIds[channel])
                        return false;
                }

                return true;
            }
        }
        /// <summary>
        /// Array with true or false for each of the channels in current board mode.
        /// True means channel is enabled in current mode.
        /// </summary>
        public bool[] ChannelsEnabled
        {
            // A channel counts as enabled when at least one of its mapped cartridges is enabled.
            // If the mode has no mapping, an all-false array is returned after logging.
            get
            {
                bool[] channelsEnabled = new bool[_channelCount];
                var mode = IsInMrw ? _mrwManager.IntendedWorkingMode : _workingMode;
                var cartridgeListByMode = _machineConfiguration.GetCartridgeListByMode(mode);
                if (cartridgeListByMode == null)
                {
                    Logger.Log(LogLevel.Error, $"_machineConfiguration.GetCartridgeListByMode for mode {mode.ToString()} is null");
                    return channelsEnabled;
                }
                for (int i = 0; i < _channelCount; i++)
                {
                    channelsEnabled[i] =
                        cartridgeListByMode[i].Where(c => _materials[(int)c].CartridgeInfo.Enabled).Any();
                }

                return channelsEnabled;
            }
        }


        /// <summary>
        /// Returns an array of Cure Factors for all constriction board channels. Each cell is a max value for cartridges for that specific channel
        /// </summary>
        public float[] CureFactors
        {
            // Takes the largest configured CureFactor among all cartridges mapped to a channel,
            // enabled or not. Each channel must map to at least one cartridge, since Max on an
            // empty sequence throws InvalidOperationException. If the mode has no mapping, all
            // factors stay 0.
            get
            {
                float[] cureFactors = new float[_channelCount];
                var mode = IsInMrw ? _mrwManager.IntendedWorkingMode : _workingMode;
                var cartridgeListByMode = _machineConfiguration.GetCartridgeListByMode(mode);
                if (cartridgeListByMode == null)
                {
                    Logger.Log(LogLevel.Error, $"_machineConfiguration.GetCartridgeListByMode for mode {mode.ToString()} is null");
                    return cureFactors;
                }
                for (int i = 0; i < _channelCount; i++)
                {
                    cureFactors[i] = cartridgeListByMode[i]
                                    .Select(cartridge => _materials[(int)cartridge].Configuration.CureFactor).Max();
                }

                return cureFactors;
            }
        }

        /// <summary>
        /// The channels.
        /// </summary>
        public IList<IChannelInfo> Channels
        {
            get
            {
                // The copy is taken while holding the lock on _channels, so the caller gets its
                // own list to enumerate; the channel objects inside are the same instances.
                lock (_channels)
                {
                    return _channels.ToList<IChannelInfo>();
                }
            }
        }

        /// <summary>
        /// Gets the materials.
        /// </summary>
        public IMaterial[] Materials => _materials;

        /// <summary>
        /// Gets the active cartridge.
        /// </summary>
        public ActiveCartridgeInChannel[] ActiveCartridge => _activeCartridge;

        /// <summary>
        /// Gets the haspstatus.
        /// </summary>
        public IHaspStatus HaspStatus { get; }

        /// <summary>
        /// Gets or sets the current package.
        /// 
        /// Does not trigger the Model file load process, it just refers to the name of the current model.
        /// </summary>
        public string CurrentPackage
        {
            get => _currentPackage;
            // Every assignment raises a property-changed notification, even when the value is
            // unchanged.
            private set
            {
                _currentPackage = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Gets the volume of materials printed in by-channel.
        /// </summary>
        public float[] ChannelVolumesPrinted => _channelVolumesPrinted;
        /// <summary>
        /// Gets the weight of materials printed in by-channel.
        /// </summary>
        public float[] ChannelWeightPrinted => _channelWeightPrinted;
        /// <summary>
        /// The per-cartridge milligram array that UpdateMaterialUsed accumulates into, indexed by
        /// cartridge and not by channel.
        /// </summary>
        public double[] UpdatedMaterialWeightDifference => _mgSinceLastUpdate;
        public WorkingMode CurrentWorkingMode => _workingMode;
        public WorkingMode UserWorkingMode => _userWorkingMode;
        public string StandardMaintenancePrintModeName => _standardMaintenancePrintModeName;

        #endregion

        #region Events
        public event EventHandler<CartridgeChangedEventArgs> CartridgeChanged;

        public event EventHandler<MaterialConsumptionEventArgs> MaterialWeightChanged;

        public event EventHandler<ChannelBayBoolEventArgs> ActiveCartridgeChanged;
        #endregion Events

        #region Cartridge Methods

        /// <summary>
        /// Returns the internal array itself, so changes made by a caller are seen by the manager.
        /// </summary>
        public bool[] GetFillingRestrictions()
        {
            return _fillingRestrictions;
        }

        #endregion

        public IMaterial GetMaterialForCartridge(int cartridge)
        {
            // Any index at or beyond _cartridgeCount gives null instead of throwing.
            if (cartridge < _cartridgeCount)
                return _materials[cartridge];
            return null;
        }

        #region Material Methods

        /// <summary>
        /// Notifies the manager that a slice has already been drawn
        /// </summary>
        /// <param name="numOfSkippedSlices">The number of skipped slices in case we jumped to a new slice.</param>
        public void SliceCompleted(uint numOfSkippedSlices)
        {
            // Counts the drawn slice plus any skipped ones; for example, numOfSkippedSlices 2 adds
            // 3. It uses the same lock as the milligram counters.
            lock (_cartridgeConsumptionLock)
            {
                _slicesSinceLastUpdate += 1 + (int)numOfSkippedSlices;
            }
        }

        /// <summary>
        /// The order matters: the mode is stored first, because the maintenance mode name, the
        /// channel usage types, the supported mode lists and SetUserWorkingMode all read
        /// _workingMode or modeToSet. The method always returns true.
        /// </summary>
        public bool SetPrintMode(WorkingMode modeToSet)
        {
            Logger.Log(LogLevel.Info, $"Request to set print mode to {modeToSet}");
            _workingMode = modeToSet;
            _standardMaintenancePrintModeName =
                _parameterManager.GetPrintMode(_workingMode.ToString()).StandardPrintMode;
            var channelUsageByMode = _machineConfiguration.GetChannelUsageByMode(modeToSet);
            for (int i = 0; i < _channelCount; i++)
            {
                // The usage list for the mode must have at least _channelCount entries.
                _channels[i].UsageType = channelUsageByMode[i];
            }

            // AllExpectedCleansers is evaluated for each of these two calls, and both lists depend
            // on the mode just set.
            _supportedModes = PrintModeHelper.GetSupportedModes(_materialsLicenseApi, _parameterManager, _machineConfiguration.MachineType, modeToSet, AllExpectedCleansers, false);
            _currentSupportedModes = PrintModeHelper.GetSupportedModes(_materialsLicenseApi, _parameterManager, _machineConfiguration.MachineType, modeToSet, AllExpectedCleansers, true);
            SetUserWorkingMode();

            return true;
        }

        /// <summary>
        /// The user-facing mode is the working mode itself when that mode is visible to the GUI or
        /// its ParentPrintMode does not parse as a WorkingMode. Otherwise it is the parsed parent.
        /// For example, a hidden mode whose parent names a valid mode reports that parent.
        /// </summary>
        private void SetUserWorkingMode()
        {
            IPrintModeData printMode = _parameterManager.GetPrintMode(_workingMode.ToString());

            // When VisibleToGui is true, TryParse is never evaluated, and the next line sets the
            // value.
            if (printMode.VisibleToGui || !Enum.TryParse(printMode.ParentPrintMode, out WorkingMode parentPrintMode))
            {
                parentPrintMode = _workingMode;
            }

            _userWorkingMode = parentPrintMode;
        }

        /// <summary>
        /// Returns the expected model material's FilterCounterFactor at this index. If the list is
        /// missing or too short, it returns the neutral factor 1. UpdateMaterialUsed passes a
        /// channel index here.
        /// </summary>
        private float GetModelMaterialFilterFactor(int materialIndex)
        {
            var modelMaterialList = GetExpectedModelMaterialList()?.ToList();

            if (modelMaterialList == null || (materialIndex >= modelMaterialList.Count))
            {
                Logger.Log(LogLevel.Warn,
                    $"GetModelMaterialName({materialIndex}) returning NULL");
                return 1;
            }

            return modelMaterialList[materialIndex].Value.FilterCounterFactor;
        }

        /// <summary>
        /// The intended mode is stored on the MRW manager before the intended cartridge assignment,
        /// the intended usage types and the intended in-transition info are set up.
        /// </summary>
        public void SetIntendedMode(WorkingMode modeToSet)
        {
            _mrwManager.IntendedWorkingMode = modeToSet;
            SetIntendedCartridgesToChannelsByIntendedMode();
            var usageByMode = _machineConfiguration.GetChannelUsageByMode(modeToSet);
            // This loop runs over the configured usage list's length, not _channelCount.
            for (int i = 0; i < usageByMode.Count; i++)
            {
                _channels[i].MrwStatus.IntendedUsageType = usageByMode[i];
            }
            InitIntendedChannelRelatedCartridgesInTransitionInfoByIntendedMode();
        }

        /// <summary>
        /// This setter and the three that follow only forward the value to _mrwManager.
        /// </summary>
        public void SetIntendedMrwPreset(IntendedMrwPreset preset)
        {
            _mrwManager.IntendedMrwPreset = preset;
        }

        public void SetIntendedMrwWithoutFlush(bool mrwWithoutFlush)
        {
            _mrwManager.IntendedMrwWithoutFlush = mrwWithoutFlush;
        }

        public void SetCurrentUserLevel(string currentUserLevel)
        {
            _mrwManager.CurrentUserLevel = currentUserLevel;
        }

        public void SetIntendedPartialMrw(bool partialMrw)
        {
            _mrwManager.IntendedPartialMrw = partialMrw;
        }

        /// <summary>
        /// Updates the material use for each material in the passed in collection.
        /// </summary>
        /// <param name="milliliters"></param>
        public void UpdateMaterialUsed(IList<double> milliliters)
        {
            Logger.Log(LogLevel.Info, $"Updating material used on all channels [ml]: {String.Join(", ", milliliters)}");
            // A list of the wrong length rejects the whole update, so no channel is counted.
            if (milliliters.Count != _channelCount)
            {
                Logger.Log(LogLevel.Error,
                    $"material use list count {milliliters.Count} != {_mgSinceLastUpdate.Length}");
                return;
            }

            bool[] recalculateActiveCartridgeNeeded = new bool[_channelCount];
            for (int i = 0; i < milliliters.Count; i++)
            {
                // A negative value skips that channel entirely, including its printed volume and
                // weight.
                if (milliliters[i] < 0)
                {
                    Logger.Log(LogLevel.Error, $"milliliters[{i}] < 0! ({milliliters[i]})");
                    continue;
                }

                // Density stays 1 when there is no usable active cartridge, so that channel's
                // printed weight equals its volume and no cartridge is charged.
                float density = 1;
                int activeCartridge = (int)_activeCartridge[i];
                if (activeCartridge != (int)CartridgeIndex.None && activeCartridge != (int)CartridgeIndex.Unknown && _materials[activeCartridge].Configuration != null)
                {
                    density = _materials[activeCartridge].Configuration.Density;

                    // For example, 2 ml at density 1.1 with scale factor 1.0 gives 2 * 1.1 * 1000
                    // * 1.0 = 2200 mg.
                    float mgUsed = (float)(milliliters[i] * density * 1000 * _channelMissingNozzelScaleFactor[i]);
                    lock (_cartridgeConsumptionLock)
                    {
                        // Consumption is charged to the cartridge index, so two channels fed by
                        // the same cartridge add into one counter.
                        _mgSinceLastUpdate[activeCartridge] += mgUsed;
                    }
                    if (mgUsed > 0)
                    {
                        // The event carries the channel index, the milligrams used and the
                        // channel's model filter factor.
                        MaterialWeightChanged.RaiseEvent(this,
                            new MaterialConsumptionEventArgs(i, mgUsed, GetModelMaterialFilterFactor(i)));

                        // The returned flag is used below to detect that the active cartridge
                        // needs no more flushing.
                        bool isActiveCartridgeClean = UpdateChannelInTransitionWeightCounter(i, (CartridgeIndex)activeCartridge, mgUsed);
                        // Flushing counters are counted down only outside MRW.
                        if (!IsInMrw)
                        {
                            lock (_flushingCounterUpdateLock)
                            {
                                // A nonzero cycle counter counts down by the milligrams used and
                                // is clamped at 0; for example, 500 mg remaining with 800 mg used
                                // gives 0.
                                if (!_currentFlushingWeightCycleCounterMg[i].Equals7DigitPrecision(0))
                                {
                                    float newVal = _currentFlushingWeightCycleCounterMg[i] - mgUsed;
                                    if (newVal < 0)
                                        newVal = 0;
                                    _currentFlushingWeightCycleCounterMg[i] = newVal;
                                    Logger.Log(LogLevel.Info,
                                        $"Flushing: update currentFlushingWeightCycleCounterMg for channel {i} to {_currentFlushingWeightCycleCounterMg[i]} mg");
                                }

                                // Once the cycle counter reaches zero while any enabled cartridge
                                // on the channel is still in transition, the active cartridge must
                                // be chosen again.
                                if (_currentFlushingWeightCycleCounterMg[i].Equals7DigitPrecision(0) && IsAnyEnableCartridgeInTransition(i))
                                {
                                    recalculateActiveCartridgeNeeded[i] = true;
                                    Logger.Log(LogLevel.Info,
                                        $"Flushing: need to recalculate active cartridge for channel {i}");
                                }
                                else if (isActiveCartridgeClean)
                                {
                                    // If the active cartridge is already clean, the cycle counter
                                    // is cleared. A new choice is requested only when another
                                    // enabled cartridge is still in transition.
                                    _currentFlushingWeightCycleCounterMg[i] = 0;
                                    if (IsAnyOtherEnableCartridgeInTransition(i, (CartridgeIndex)activeCartridge))
                                    {
                                        recalculateActiveCartridgeNeeded[i] = true;
                                        Logger.Log(LogLevel.Info,
                                            $"Flushing: current active cartridge {activeCartridge} is already clean, need to recalculate active cartridge for channel {i}");
                                    }
                                }
                            }
                        }
                    }
                }

                //increase the printed volume and weight (for machine history) - add nozzel scale factor if nozzels missing
                lock (_channelVolumesLock)
                {
                    // Printed totals grow even when no cartridge was charged; weight is the scaled
                    // volume times the density chosen above.
                    _channelVolumesPrinted[i] += (float)milliliters[i] * _channelMissingNozzelScaleFactor[i];
                    _channelWeightPrinted[i] += ((float)milliliters[i] * _channelMissingNozzelScaleFactor[i] * density);
                }
            }

            lock (_channelVolumesLock)
            {
                if (_channelWeightPrinted != null)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append("ChannelWeight [gr]: ");
                    for (int i = 0; i < _channelCount; i++)
                    {
                        sb.Append($"Ch{i}: {_channelWeightPrinted[i]} ");
                    }

                    Logger.Log(LogLevel.Info, sb.ToString());
                }
            }
            // Logs the accumulated milligrams of each configured cartridge after the update.
            foreach (var cartridge in _machineConfiguration.CartridgeList)
            {
                Logger.Log(LogLevel.Info, $"<=> UpdateMaterialUsed for cartridge {cartridge}, weight [mg] now {string.Join(",", _mgSinceLastUpdate[(int)cartridge])}");
            }

            for (int i = 0; i < _channelCount; i++)
            {
                // Events are set after every lock is released and every channel is processed, so a
                // waiting handler sees the finished counters.
                if (recalculateActiveCartridgeNeeded[i])
                {
                    Logger.Log(LogLevel.Info, $"Flushing: set event to recalculate active cartridge for channel {i}");
                    _recalculateActiveCartridgeNeededEvent[i].Set();
                }
            }
        }

        /// <summary>
        /// Tries to find the dirtiest cartridge according to the counters map for the given list of cartridges
        /// </summary>
        /// <param name="channel">the destination channel</param>
        /// <param name="enabledCartridges">the list of enabled cartridges for the channel</param>
        /// <param name="activeCartridge">[out] the dirtiest cartridge</param>
        /// <returns>True if found a dirtiest cartridge according to the map, false otherwise</returns>
        private bool TryToFindDirtiestCartridgeInTransition(int channel, IList<int> enabledCartridges, ref int activeCartridge)
        {
            var cartridgeMap = IsInMrw ? _intendedChannelToCartridgesInTransitionCountersMgMap : _channelToCartridgesInTransitionCountersMgMap;

            if (!cartridgeMap.ContainsKey(channel))
                return false;

            float maxInTransitionCounterMgValue = 0;
            int foundBestActiveCartridge = -1;
            StringBuilder logBuilder = new StringBuilder();
            foreach (int cartridgeIndex in enabledCartridges)
            {
                int currentCounterMgIndex = cartridgeMap[channel].FindIndex(x => (int)x.Item1 == cartridgeIndex);
                // Cartridges missing from the channel's entry are logged and skipped, not treated
                // as failures.
                if (currentCounterMgIndex < 0)
                {
                    Logger.Log(LogLevel.Error, $"Flushing: Cannot find cartridge {cartridgeIndex} for channel {channel} in the map");
                    continue;
                }
                logBuilder.Append($"[{cartridgeMap[channel][currentCounterMgIndex].Item1}: {cartridgeMap[channel][currentCounterMgIndex].Item2}]; ");
                if (!cartridgeMap[channel][currentCounterMgIndex].Item2.Equals7DigitPrecision(0) && cartridgeMap[channel][currentCounterMgIndex].Item2 > maxInTransitionCounterMgValue)
                {
                    maxInTransitionCounterMgValue = cartridgeMap[channel][currentCounterMgIndex].Item2;
                    foundBestActiveCartridge = cartridgeIndex;
                }
            }

            if (foundBestActiveCartridge != -1 && !maxInTransitionCounterMgValue.Equals7DigitPrecision(0))
            {
                Logger.Log(LogLevel.Info, $"Flushing: channel: {channel}, in transition counters for enabled cartridges [mg]: {logBuilder.ToString()}");
                activeCartridge = foundBestActiveCartridge;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns, per channel, the sum of the in-transition counters of enabled cartridges. If
        /// any channel is missing from the map, the whole result is null, not a partial array.
        /// </summary>
        private float[] GetChannelInTransitionCounterMgForEnabledCartridgesPerChannel()
        {
            var cartridgeMap = IsInMrw ? _intendedChannelToCartridgesInTransitionCountersMgMap : _channelToCartridgesInTransitionCountersMgMap;
            List<float> channelInTransitionCounterMg = new List<float>();
            for (int channel = 0; channel < _channelCount; channel++)
            {
                if (!cartridgeMap.ContainsKey(channel))
                {
                    Logger.Log(LogLevel.Error, $"Flushing: cannot find channel {channel} in the map");
                    return null;
                }

                float channelCounterMg = 0;
                cartridgeMap[channel].ForEach(x =>
                {
                    if (_materials[(int)x.Item1].CartridgeInfo.Enabled)
                    {
                        channelCounterMg += x.Item2;
                    }
                });
                channelInTransitionCounterMg.Add(channelCounterMg);
            }

            return channelInTransitionCounterMg.ToArray();
        }

        /// <summary>
        /// A cartridge is in transition when its counter is nonzero at 7-digit precision; a
        /// cartridge missing from the channel's entry reports false.
        /// </summary>
        private bool IsInTransition(int channel, int cartridgeIndex)
        {
            var cartridgeMap = IsInMrw ? _intendedChannelToCartridgesInTransitionCountersMgMap : _channelToCartridgesInTransitionCountersMgMap;
            int currentCounterMgIndex = cartridgeMap[channel].FindIndex(x => (int)x.Item1 == cartridgeIndex);
            if (currentCounterMgIndex < 0)
            {
                Logger.Log(LogLevel.Error, $"Cannot find cartridge {cartridgeIndex} for channel {channel} in the map");
                return false;
            }
            return !cartridgeMap[channel][currentCounterMgIndex].Item2.Equals7DigitPrecision(0);
        }

        /// <summary>
        /// True when at least one enabled cartridge on the channel still has a nonzero counter.
        /// </summary>
        private bool IsAnyEnableCartridgeInTransition(int channel)
        {
            var cartridgeMap = IsInMrw ? _intendedChannelToCartridgesInTransitionCountersMgMap : _channelToCartridgesInTransitionCountersMgMap;
            return cartridgeMap[channel].Any(x => !x.Item2.Equals7DigitPrecision(0) && _materials[(int)x.Item1].CartridgeInfo.Enabled);
        }

        /// <summary>
        /// Same as IsAnyEnableCartridgeInTransition, but the given cartridge is left out of the
        /// check.
        /// </summary>
        private bool IsAnyOtherEnableCartridgeInTransition(int channel, CartridgeIndex cartridge)
        {
            var cartridgeMap = IsInMrw ? _intendedChannelToCartridgesInTransitionCountersMgMap : _channelToCartridgesInTransitionCountersMgMap;
            return cartridgeMap[channel].Any(x => x.Item1 != cartridge && !x.Item2.Equals7DigitPrecision(0) && _materials[(int)x.Item1].CartridgeInfo.Enabled);
        }

        /// <summary>
        /// Rebuilds the current counter map for _workingMode, not the intended mode, from the
        /// values stored in the database. It also resets each channel's flushing cycle counter and
        /// the per-channel info list. The whole rebuild holds the same lock that UpdateMaterialUsed
        /// uses for flushing counters.
        /// </summary>
        public void InitChannelRelatedCartridgesInTransitionInfoByMode()
        {
            var cartridgeListByMode = _machineConfiguration.GetCartridgeListByMode(_workingMode);
            // After a null mapping is logged, processing continues: the null-conditional skips
            // filling, so every channel gets an empty list and a zero counter.
            if (cartridgeListByMode == null)
            {
                Logger.Log(LogLevel.Error, $"_machineConfiguration.GetCartridgeListByMode for mode {_workingMode.ToString()} is null");
            }

            lock (_flushingCounterUpdateLock)
            {
                for (int channel = 0; channel < _channelCount; channel++)
                {
                    // The lambda below reads this per-iteration copy of the channel index.
                    var currentChannel = channel;
                    var newCartridgesList = new List<(CartridgeIndex, float)>();
                    var newCartridgesListForQt = new List<(CartridgeIndex, int)>();
                    cartridgeListByMode?[channel].ForEach(cartridge =>
                    {
                        // Item1 of the stored pair is the in-transition counter in milligrams for
                        // this channel and cartridge.
                        float weightCounterMg = _mrwManager.GetCurrentChannelInTransitionWeightCounterMgFromDb(currentChannel, cartridge).Item1;

                        newCartridgesList.Add((cartridge, weightCounterMg));

                        float weightCounterG = weightCounterMg / 1000;
                        // The displayed value is whole grams rounded up; for example, 1500 mg
                        // becomes 2 and 2000 mg stays 2. Anything equal to zero at 7 digits shows
                        // 0.
                        newCartridgesListForQt.Add((cartridge, weightCounterG.Equals7DigitPrecision(0) ? 0 : (int)Math.Ceiling(weightCounterG)));
                    });

                    _channelToCartridgesInTransitionCountersMgMap[currentChannel] = newCartridgesList;
                    _currentFlushingWeightCycleCounterMg[currentChannel] = 0;
                    _channels[currentChannel].RelatedCartridgesInTransitionInfoListForQt = newCartridgesListForQt;
                }
            }
        }
        #endregion
    }
}
