/*
 * Links cartridge state to channel behaviour and provides the calibration wizard, cartridge-data
 * and material-compatibility helpers of the material manager. Per-cartridge filling restrictions
 * and load-cell calibration flags are turned into per-channel autofill block flags that go to the
 * printer, and a missing calibration raises an alert that a finished calibration can clear.
 * Cartridge data comes through the GM API wrapper, with a fallback value whenever it is not
 * initialized. The materials each channel may switch to are built from licenses, print-mode
 * mappings, usage bits and MRW transition records. _hostChannelsFillStatus is shared:
 * ChangeChannelFilling and UpdateFillChannels write it, and CallFillBlockChannels sends it to the
 * printer.
 */
using Common.Business.Factories;
using Common.Business.Interfaces;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.MonitorFaults;
using Common.Business.Models;
using Common.Business.Monitors;
using Common.DataAccess.Interfaces;
using Common.Hardware.Devices;
using Common.Hardware.Devices.Eevee;
using Common.Hardware.Interfaces;
using Common.Hardware.Interfaces.OCB;
using Common.Hardware.Interfaces.Printer;
using Common.Hardware.Interfaces.Printer.TrueDent;
using Common.Services;
using Common.Services.Errors;
using Common.Services.Helpers;
using Common.Services.Interfaces;
using Common.UniLogger;
using GenuineMaterialApi.Enums;
using Jaldetia.Common.Utilities;
using Jaldetia.Common.Utilities.Interfaces;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Lib.Printing.v2;
using Newtonsoft.Json;
using static System.FormattableString;
using MaterialUsageType = Common.Services.ChannelType;

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Timers;
using GenuineMaterial;
using GenuineMaterialApi;

namespace Common.Business.Managers
{
    /// <summary>
    ///     Provides a component that handles materials management
    /// </summary>
    public partial class MaterialManager : ManagerBase, IMaterialManager
    {
        /// <summary>
        /// Stores one cartridge's filling flag (true allows filling), derives the channel's flag
        /// from every cartridge feeding it, and resends the block flags. If the cartridge list for
        /// the mode is null it returns before storing, so a later call with the same value is not
        /// skipped as a duplicate.
        /// </summary>
        private void ChangeChannelFilling(int channel, int cartridge, bool cartridgeFillingRestriction)
        {
            if (cartridge < 0 || cartridge >= _cartridgeCount)
                throw new ArgumentOutOfRangeException("cartridge");

            // An unchanged flag needs no recalculation, so repeated calls with the same value are
            // cheap.
            if (_fillingRestrictionsPerCartridge[cartridge] == cartridgeFillingRestriction)
                return;

            // During MRW the cartridge-to-channel mapping of the working mode being moved to is
            // used, not the current one.
            var cartridgesMode = IsInMrw ? _mrwManager.IntendedWorkingMode : _workingMode;
            var cartridgesList = _machineConfiguration.GetCartridgeListByMode(cartridgesMode);
            if (cartridgesList == null)
            {
                Logger.Log(LogLevel.Error, $"_machineConfiguration.GetCartridgeListByMode for mode {cartridgesMode} is null");

                return;
            }

            _fillingRestrictionsPerCartridge[cartridge] = cartridgeFillingRestriction;

            if (!cartridgeFillingRestriction)
                Logger.Log(LogLevel.Info, $"Stop filling cartridge {cartridge} due to cartridge's restriction enforcement.");
            else
                Logger.Log(LogLevel.Info, $"Resume filling cartridge {cartridge} due to cartridge's restriction cancellation.");


            // A channel may fill only if all its cartridges may: the flags are ANDed. For example,
            // if channel 0 is fed by cartridges 0 and 1 and cartridge 1 is set to false, channel 0
            // becomes false.
            var channelFillingRestriction = true;
            if (cartridgesList != null)
            {
                cartridgesList[channel].ForEach(a =>
                {
                    channelFillingRestriction &= _fillingRestrictionsPerCartridge[(int)a];
                });
            }

            _fillingRestrictions[channel] = channelFillingRestriction;
            Logger.Log(LogLevel.Info, $"Restrictions Channels: " + String.Join(", ", _fillingRestrictions));

            if (!channelFillingRestriction)
                Logger.Log(LogLevel.Info, $"Stop filling channel {channel} due to channel's restriction enforcement.");
            else
                Logger.Log(LogLevel.Info, $"Resume filling channel {channel} due to channel's restriction cancellation.");

            // The host array holds the inverse meaning, true blocking a channel. It is rebuilt for
            // every channel, so this overwrites any values set earlier through UpdateFillChannels.
            var hostChannelsFillStatus = new bool[_channelCount];
            for (int i = 0; i < _channelCount; i++)
            {
                hostChannelsFillStatus[i] = !_fillingRestrictions[i];
            }

            hostChannelsFillStatus.CopyTo(_hostChannelsFillStatus, 0);

            CallFillBlockChannels();
        }

        public void UpdateFillChannels(bool[] channels)
        {
            // Copies only as many flags as both arrays hold. Given 3 flags for 4 channels, channel
            // 3 keeps its previous value, and extra input entries are ignored.
            Array.Copy(channels, _hostChannelsFillStatus, Math.Min(channels.Length, _hostChannelsFillStatus.Length));
            CallFillBlockChannels();
        }

        /// <summary>
        /// Sends the current block flags to the printer. Before that it reports a single
        /// high-urgency error if any channel has an uncalibrated cartridge.
        /// </summary>
        private void CallFillBlockChannels()
        {
            // This is the OR of CheckChannelCartridgesCalibration over all channels. The error
            // report depends only on that combined result.
            bool isAnyChannelNotCalibrated = false;
            for (int i = 0; i < _channelCount; i++)
            {
                isAnyChannelNotCalibrated |= CheckChannelCartridgesCalibration(i);
            }

            if (isAnyChannelNotCalibrated)
            {
                ReportMaterialError(CartridgeErrorUrgency.HighUrgency, Common.Services.Errors.CycloneErrorsAlerts.MaterialLoadCellIsNotCalibratedError.Code,
                    Common.Services.Errors.CycloneErrorsAlerts.MaterialLoadCellIsNotCalibratedError.Code);
            }

            // The block flags go out whether or not the calibration error was reported.
            _printer.SetBlockAutofill(_hostChannelsFillStatus);
        }

        /// <summary>
        /// Returns true when at least one cartridge feeding the channel lacks the
        /// MaterialLoadCellCalibrated flag. Despite its name, channelNotCalibrated collects the AND
        /// of the "calibrated" flags and is negated on return.
        /// </summary>
        private bool CheckChannelCartridgesCalibration(int channel)
        {
            var cartridgesMode = IsInMrw ? _mrwManager.IntendedWorkingMode : _workingMode;
            var channelNotCalibrated = true;
            var cartridgesList = _machineConfiguration.GetCartridgeListByMode(cartridgesMode);
            if (cartridgesList == null)
            {
                Logger.Log(LogLevel.Error, $"_machineConfiguration.GetCartridgeListByMode for mode {cartridgesMode} is null");
                // A null mapping returns true, so an unknown configuration counts as not
                // calibrated.
                return channelNotCalibrated;
            }

            cartridgesList[channel].ForEach(cartridge =>
            {
                // For example, with cartridges 2 and 3 where only 2 is calibrated, the AND becomes
                // false and the method returns true. A channel with no cartridges keeps true and
                // returns false.
                channelNotCalibrated &= 
                        _materials[(int)cartridge].CartridgeInfo.CartridgeStatus.HasFlag(CartridgeErrorStatus.MaterialLoadCellCalibrated);
            });            
            
            return !channelNotCalibrated;
        }

        /// <summary>
        /// Restores the per-channel printed volumes from the maintenance record stored under the
        /// refill-update alert code. If no record exists, or it does not deserialize to a non-empty
        /// ChannelVolumesMaintenanceData, nothing changes.
        /// </summary>
        private void ReadChannelVolumesPrintedRecord()
        {
            var record = _maintenanceDataManager.GetDataRecord(CycloneErrorsAlerts.ChannelRefillUpdateAlert.Code, MaintenanceDbStatus.RecoverDataCalled);
            if (record == null) return;

            var volumesRecord = MaintenanceDataBase.FromJson(record) as ChannelVolumesMaintenanceData;
            if (volumesRecord != null && volumesRecord.ChannelVolumes.Any())
            {
                // The lock keeps readers of _channelVolumesPrinted from seeing a partly restored
                // set.
                lock (_channelVolumesLock)
                {
                    // The loop follows the record's length, so it relies on the record having no
                    // more entries than _channelVolumesPrinted. Channels past the record's end
                    // keep their values.
                    for (int i = 0; i < volumesRecord.ChannelVolumes.Length; i++)
                    {
                        _channelVolumesPrinted[i] = volumesRecord.ChannelVolumes[i];
                    }
                }
            }
        }

        private void ReadChannelMissingNozzelsRecord()
        {

        }

        /// <summary>
        /// Stops background work and releases resources in order: cancel, wake waiters on the
        /// refresh event, detach from printer status and cartridge property events, then wait for
        /// the license dispose signal before disposing the API wrappers.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _cancellationTokenSource.Cancel();
                // Setting the event releases anything blocked on it, so it can notice the
                // cancellation.
                _refreshCartridgesEvent.Set();
                if (_printer != null)
                {
                    _printer.RemoveFromPrinterStatusClients(this);
                }

                for (int i = 0; i < _cartridgeCount; ++i)
                {
                    // Unsubscribing stops cartridge info objects from calling back into a disposed
                    // manager.
                    _materials[i].CartridgeInfo.PropertyChanged -= OnMaterialCartridgeInfoPropertyChanged;
                }

                if (_cancellationTokenSource != null)
                {
                    _cancellationTokenSource.Cancel();
                    Logger.Log(LogLevel.Info, "Waiting for signal to dispose licenseApiWrapper");
                    // WaitOne has no timeout, so Dispose blocks until _licenseDisposeEvent is
                    // signalled elsewhere. _materialsLicenseApi is disposed only after that
                    // signal.
                    _licenseDisposeEvent.WaitOne();
                    Logger.Log(LogLevel.Info, "Received the signal to dispose licenseApiWrapper");
                    _cancellationTokenSource.Dispose();
                    _cancellationTokenSource = null;
                }

                if (_materialsLicenseApi != null)
                {                    
                    _materialsLicenseApi.Dispose();
                    _materialsLicenseApi = null;
                }

                if (_gmApiWrapper != null)
                {
                    _gmApiWrapper.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The error manager may be unset. LoadCellCalibrationFinished calls it with a
        /// null-conditional for that reason.
        /// </summary>
        public IErrorManager ErrorManagerReference
        {
            set { _errorManager = value; }
            get { return _errorManager; }
        }

        
        /// <summary>
        /// Reads the raw load-cell A/D value from the materials cabinet. It returns 0 when the
        /// printer is disconnected or the cabinet is not initialized, and that 0 cannot be told
        /// apart from a real zero reading.
        /// </summary>
        private uint MaterialsGetLoadCellAtoDValue(int cartridge)
        {
            if (!_printer.IsConnected ||
                !_printer.IsMaterialsCabinetInitialized)
            {
                Logger.Log(LogLevel.Error, "Printer not connected or Materials Cabinet not initialized");
                return 0;
            }

            return _printer.MaterialsCabinet[cartridge].LoadCellAtoD;
        }

        /// <summary>
        /// Like the getters that follow, this reads one field of the cartridge level data from the
        /// GM API wrapper. It logs and returns a fallback when the wrapper is not initialized, here
        /// "Unknown".
        /// </summary>
        private string MaterialsGetSerialNumber(int cartridge)
        {
            if (!_gmApiWrapper.IsInitialized)
            {
                Logger.Log(LogLevel.Error, "GmApiWrapper is not initialized");
                return "Unknown";
            }

            return _gmApiWrapper.CartridgeLevelData(cartridge).SerialNumber;
        }

        /// <summary>
        /// The fallback 0 also equals an empty cartridge weight, so callers cannot tell "not
        /// initialized" from "empty" by the value alone.
        /// </summary>
        private double MaterialsGetCurrentWeightMilligrams(int cartridge)
        {
            if (!_gmApiWrapper.IsInitialized)
            {
                Logger.Log(LogLevel.Error, "GmApiWrapper is not initialized");
                return 0;
            }

            return _gmApiWrapper.CartridgeLevelData(cartridge).WeightCounter;
        }

        private Int32 MaterialsGetInitialWeightMilligrams(int cartridge)
        {
            if (!_gmApiWrapper.IsInitialized)
            {
                Logger.Log(LogLevel.Error, "GmApiWrapper is not initialized");
                return 0;
            }

            return _gmApiWrapper.CartridgeLevelData(cartridge).InitialWeight;
        }

        private Int32 MaterialsGetExtraWeightMilligrams(int cartridge)
        {
	        if (!_gmApiWrapper.IsInitialized)
	        {
		        Logger.Log(LogLevel.Error, "GmApiWrapper is not initialized");
		        return 0;
	        }

	        return _gmApiWrapper.CartridgeLevelData(cartridge).ExtraWeight;
        }

        /// <summary>
        /// DateTime.MinValue is the fallback, so an uninitialized wrapper yields a date that is
        /// already in the past.
        /// </summary>
        private DateTime MaterialsGetExpirationDate(int cartridge)
        {
	        if (!_gmApiWrapper.IsInitialized)
	        {
		        Logger.Log(LogLevel.Error, "GmApiWrapper is not initialized");
		        return DateTime.MinValue;
	        }

	        return _gmApiWrapper.CartridgeLevelData(cartridge).ExpirationDate;
        }

		/// <summary>
		/// Unlike the other string getter, this one returns null rather than a placeholder when the
		/// wrapper is not initialized.
		/// </summary>
		private string MaterialsGetBatchNumber(int cartridge)
		{
			if (!_gmApiWrapper.IsInitialized)
			{
				Logger.Log(LogLevel.Error, "GmApiWrapper is not initialized");
				return null;
			}

			return _gmApiWrapper.CartridgeLevelData(cartridge).BatchNumber;
		}

        private Int32 MaterialsGetMaterialId(int cartridge)
        {
            if (!_gmApiWrapper.IsInitialized)
            {
                Logger.Log(LogLevel.Error, "GmApiWrapper is not initialized");
                return 0;
            }

	        return _gmApiWrapper.CartridgeLevelData(cartridge).MaterialId;
        }

        /// <summary>
        /// IsNotSynced is the fallback when the wrapper is not initialized.
        /// </summary>
        private GmAuthenticationStatus MaterialsGetAuthenticationStatus(int cartridge)
        {
            if (!_gmApiWrapper.IsInitialized)
            {
                Logger.Log(LogLevel.Error, "GmApiWrapper is not initialized");
                return GmAuthenticationStatus.IsNotSynced;
            }

            return _gmApiWrapper.CartridgeLevelData(cartridge).AuthenticationStatus;
        }

        /// <summary>
        /// Asks the wrapper to authenticate the cartridge and returns its result, or false without
        /// calling it when the wrapper is not initialized.
        /// </summary>
        private bool MaterialsGetCartridgeAuthenticate(int cartridge)
        {
            if (!_gmApiWrapper.IsInitialized)
            {
                Logger.Log(LogLevel.Error, "GmApiWrapper is not initialized");
                return false;
            }

            return _gmApiWrapper.AuthenticateCartridge(cartridge);
        }

        /// <summary>
        /// get the density of the material in the channel's active cartridge
        /// </summary>
        /// <param name="channel">channel number</param>
        /// <returns>material density, or 1 when no known cartridge is active</returns>
        public float GetDensity(int channel)
        {
            float density = 1;
            if (_activeCartridge[channel] == ActiveCartridgeInChannel.UnknownMaterial ||
                _activeCartridge[channel] == ActiveCartridgeInChannel.NoCartridge)
                return density;

            // Any other active-cartridge value is cast to int and used as an index into
            // _materials. The density comes from the parameter manager entry for the material Id
            // configured on that cartridge.
            var materialId = _materials[(int)_activeCartridge[channel]].Configuration.Id;
            var material = _parameterManager.GetMaterialById(materialId);
            density = material.Density;
            return density;
        }

        public int NeededAmountForWizard
        {
            get => _neededAmountForWizard;
            set
            {
                // Notification fires only on a real change, so setting the same amount raises no
                // PropertyChanged.
                if (value != _neededAmountForWizard)
                {
                    _neededAmountForWizard = value;
                    NotifyPropertyChanged();
                }
            }
        }

        /// <summary>
        /// First wizard step: records each eligible cartridge's current A/D reading as its
        /// empty-load-cell reading. A cartridge is eligible only if it has wizard data, is selected
        /// and still has calibration status None.
        /// </summary>
        public void TakeWeightA2DForSelectedCartridgesWhenLoadCellEmpty()
        {
            for (int i = 0; i < _cartridgeCount; i++)
            {
                if (_cartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData != null && 
                    _cartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData.IsItemSelectedInWizard &&  
                    _cartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData.LoadCellCalibStatus == LoadCellCalibStatus.None)
                {
                    _cartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData.WeightA2DEmptyLoadCell = (int)_materials[i].CartridgeInfo.LoadCellAtoD;
                }
            }
        }

        /// <summary>
        /// Second wizard step, with the same eligibility test: records the A/D reading for the full
        /// container together with the weight it stands for.
        /// </summary>
        public void TakeWeightA2DForSelectedCartridgesWhenLoadCellFull()
        {
            for (int i = 0; i < _cartridgeCount; i++)
            {
                if (_cartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData != null &&
                    _cartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData.IsItemSelectedInWizard &&
                    _cartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData.LoadCellCalibStatus == LoadCellCalibStatus.None)
                {
                    _cartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData.WeightA2DFullContainerLoadCell = (int)_materials[i].CartridgeInfo.LoadCellAtoD;
                    // The weight is initial plus leftover plus self weight, in milligrams, divided
                    // by 1000. For example, 1,000,000 + 50,000 + 200,000 mg gives 1250 g.
                    _cartridgesLoadCellCalibWizardData[i].LoadCellCalibWizardData.FullContainerWeightInGrams =
                        (float)((_materials[i].CartridgeInfo.InitialWeightMg + _materials[i].CartridgeInfo.LeftoverWeightMg + _materials[i].CartridgeInfo.SelfWeightMg) / 1000.0);
                }
            }
        }

        /// <summary>
        /// Reloads the cartridge's calibration parameters and marks it as just calibrated. It then
        /// clears the not-calibrated warning if no other channel still has an uncalibrated
        /// cartridge. Only negative indexes are rejected here. Unlike the other mapping lookups in
        /// this file, it uses the current working mode even during MRW.
        /// </summary>
        public void LoadCellCalibrationFinished(int cartridge)
        {
            if (cartridge < 0)
            {
                Logger.Log(LogLevel.Error, $"LoadCellCalibrationFinished: received wrong cartridge {cartridge}");
                return;
            }
            UpdateSlopeAndOffset(cartridge);
            _cartridgeJustCalibrated[cartridge] = true;
            bool AreAllChannelsCalibrated = true;
            var cartridgesList = _machineConfiguration.GetCartridgeListByMode(_workingMode);
            // On a null mapping, the slope and offset update and the "just calibrated" mark above
            // have already been applied.
            if (cartridgesList == null)
            {
                Logger.Log(LogLevel.Error, $"_machineConfiguration.GetCartridgeListByMode for mode {_workingMode} is null");
                return;
            }
            // Channels fed by the cartridge just calibrated are skipped. The loop stops at the
            // first channel found not calibrated, and the warning is cleared only if every
            // checked channel is calibrated.
            for (int channel = 0; channel < _channelCount && AreAllChannelsCalibrated; channel++)
            {
                if (!cartridgesList[channel].Any(c => (int)c == cartridge))
                    AreAllChannelsCalibrated &= !CheckChannelCartridgesCalibration(channel);
            }
            // This only clears the warning. It is not raised again here when channels remain
            // uncalibrated.
            if (AreAllChannelsCalibrated)
                _errorManager?.ClearWarningAlert(CycloneErrorsAlerts.MaterialLoadCellIsNotCalibratedError.Code);
        }

        /// <summary>
        /// Copies the slope (with its min and max) and the offset from parameters into the
        /// per-cartridge arrays, then rechecks the cartridge's calibration status. The slope arrays
        /// are updated only if the slope parameter is a float parameter.
        /// </summary>
        private void UpdateSlopeAndOffset(int cartridge)
        {
            var slopeValueId = GetCartridgeLoadCellSlopeParameterId(cartridge);
            IFloatParameter slopeValue = _parameterManager.GetParameter(slopeValueId, false) as IFloatParameter;

            var offsetValueId = GetCartridgeLoadCellOffsetParameterId(cartridge);
            
            // Locking the cartridge's materials object keeps slope, offset and status changes
            // together for any code that locks the same object.
            lock (_materials[cartridge])
            {
                if (slopeValue != null)
                {
                    _cartridgesLoadCellSlopeMin[cartridge] = slopeValue.MinValue;
                    _cartridgesLoadCellSlopeMax[cartridge] = slopeValue.MaxValue;
                    _cartridgesLoadCellSlope[cartridge] = slopeValue.Value;
                }
                _cartridgesLoadCellOffset[cartridge] = _parameterManager.GetIntegerValue(offsetValueId, false);

                // The status is copied to a local so it can be passed by ref and then assigned
                // back once.
                CartridgeErrorStatus cartridgeStatus = _materials[cartridge].CartridgeInfo.CartridgeStatus;
                CheckCartridgeCalibration(cartridge, ref cartridgeStatus);
                _materials[cartridge].CartridgeInfo.CartridgeStatus = cartridgeStatus;
            }
        }

        public bool IsHrwInProgress => _maintenanceManager.IsHrwInProgress;
        public bool IsInMrw => _mrwManager.IsInMrw;
        public bool IsMrwApproved => _mrwManager.IsMrwApproved;
        public bool IsMrwWithoutFlush => _mrwManager.IntendedMrwWithoutFlush;
        public bool IsMrwReplaced => _mrwManager.IsMrwReplaced;
        /// <summary>
        /// True only when the MRW target mode is one of these four modes.
        /// </summary>
        public bool IsAirDuctRequired => _mrwManager.IntendedWorkingMode == WorkingMode.MonoLiquidEvacuationMrwV2 ||
                                         _mrwManager.IntendedWorkingMode == WorkingMode.HighSpeedEvacuationMrwV2 ||
                                         _mrwManager.IntendedWorkingMode == WorkingMode.NormalResolutionEvacuationMrwV2 ||
                                         _mrwManager.IntendedWorkingMode == WorkingMode.PreheatFluxRemovalMrw;
        public bool IsHowRequired => _mrwManager.IsHowRequired;
        public bool IsHowWarningNeeded => _mrwManager.IsHowWarningNeeded;

        /// <summary>
        /// Case-insensitive substring match on "cleanser". Null or empty names give false, and
        /// ToLower uses the current culture.
        /// </summary>
        public bool IsCleanser(string materialName)
        {
            if(string.IsNullOrEmpty(materialName)) return false;
            return materialName.ToLower().Contains("cleanser");
        }

        public bool IsFlexPrintModeEnabled()
        {
            // The first expected model material flagged as flex enables the mode. A null Value on
            // the result means none matched.
            var flexMaterial = GetExpectedModelMaterialList().FirstOrDefault(e => e.Value.IsFlexMaterial);
            if (flexMaterial.Value == null)
            {
                Logger.Log(LogLevel.Info, $"Flex Material is not Used FlexPrintMode disabled");
                return false;
            }
            else
            {
                Logger.Log(LogLevel.Info, $"Flex Material is Loaded - {flexMaterial.Value.LicenseName}. FlexPrintMode enabled");
                return true;
            }
        }

        /// <summary>
        /// Checks every material known to the parameter manager, not only the ones in channels, so
        /// any tough material in the catalog makes this true.
        /// </summary>
        public bool IsToughLoaded()
        {
            var toughLoaded = _parameterManager.GetMaterials().Any(value =>  value.IsToughMaterial);
            Logger.Log(LogLevel.Info, $"Is Tough material loaded on machine - {toughLoaded}.");
            return toughLoaded;
        }

        public bool IsToughMaterialLoadedInChannel(int channel)
        {
            var material = _parameterManager.GetMaterialById(GetExpectedMaterialId(channel));
            // The property pattern also handles a null lookup result, which falls through to
            // false.
            if(material is { IsToughMaterial: true })
            {
                Logger.Log(LogLevel.Info, $"Channel: {channel} is loaded with Tough material: {material.LicenseName}");
                return true;
            }

            Logger.Log(LogLevel.Info, $"Channel: {channel} is not loaded with Tough material");
            return false;
        }
        
        /// <summary>
        /// Rebuilds each channel's CompatibleMaterialIDs for MRW. A non-None preset assigns fixed
        /// IDs instead. Any exception is logged and swallowed, so channels handled before the
        /// failure keep their new lists and later channels keep their old ones.
        /// </summary>
        public void UpdateCompatibleMaterials()
        {
            try
            {
                Logger.Log(LogLevel.Info, "UpdateCompatibleMaterials started.");
                var materialsParams = _parameterManager.GetMaterials();
                var mrwMaterialsData = _parameterManager.GetMrwData().ToList();
                var modeMaterials = _parameterManager.GetModeMaterials(false);
                var selectedMrwPreset = _parameterManager.GetMrwMaterialsPresets(_mrwManager.IntendedMrwPreset);
                var intendedWorkingModeStr = _mrwManager.IntendedWorkingMode.ToString();
                // The user's mode is the parent print mode if one is defined, otherwise the
                // intended mode's own name.
                var userIntendedWorkingMode = _parameterManager?.GetPrintMode(intendedWorkingModeStr)?.ParentPrintMode;
                if (string.IsNullOrEmpty(userIntendedWorkingMode))
                    userIntendedWorkingMode = intendedWorkingModeStr;
                if (_mrwManager.IntendedMrwPreset != IntendedMrwPreset.None)
                {
                    Logger.Log(LogLevel.Info, "Materials with preset for TrueDent: ");
                    UpdateCompatibleMaterialIDs(selectedMrwPreset);
                    // The return still runs the finally block, so the end of the update is logged.
                    return;
                }
                for (int idx = 0; idx < _channelCount; idx++)
                {
                    IList<int> materialsMatchingChannelUsageType = new List<int>();
                    // Outside these four MRW states, -1 is added as a candidate. It survives the
                    // intersections below only if an MRW record has -1 as its target material.
                    if (_channels[idx].MrwStatus.CurrentMrwState != MrwState.Initializing
                    && _channels[idx].MrwStatus.CurrentMrwState != MrwState.NormalMode
                    && _channels[idx].MrwStatus.CurrentMrwState != MrwState.Completed
                    && _channels[idx].MrwStatus.CurrentMrwState != MrwState.WaitingForHeatingWarmup)
                    {
                        materialsMatchingChannelUsageType.Add(-1);
                    }
                    foreach (var material in materialsParams)
                    {
                        // A material is a candidate only if its license name is licensed and a
                        // mode-material entry with the same Id belongs to the user's mode or its
                        // parent. A null modeMaterials excludes every material.
                        if (_licensedMaterialNamesList.ToList().Contains(material.LicenseName)
                        && modeMaterials?.Any(m => m.MaterialData.MaterialId == material.MaterialId && 
                            (userIntendedWorkingMode.Equals(m.PrintModeData.Name) || userIntendedWorkingMode.Equals(m.PrintModeData.ParentPrintMode)))== true)
                        {
                            // For Base, Build, SupportBase, DownFacing and Color usage, bit 2 of
                            // UsageGroup qualifies in addition to the specific bit. The remaining
                            // usages test their bit alone and also require IsSupport to match the
                            // channel's Support flag. For example, Build with UsageGroup 2
                            // matches, but Fill without Support against a support material with
                            // UsageGroup 1 does not.
                            if (((_channels[idx].MrwStatus.IntendedUsageType & MaterialUsageType.Base) == MaterialUsageType.Base
                                    && ((material.UsageGroup & 1) != 0 || (material.UsageGroup & 2) != 0))
                                || ((_channels[idx].MrwStatus.IntendedUsageType & MaterialUsageType.Build) == MaterialUsageType.Build
                                    && ((material.UsageGroup & 8) != 0 || (material.UsageGroup & 2) != 0))
                                || ((_channels[idx].MrwStatus.IntendedUsageType & MaterialUsageType.SupportBase) == MaterialUsageType.SupportBase
                                    && ((material.UsageGroup & 16) != 0 || (material.UsageGroup & 2) != 0)) 
                                || ((_channels[idx].MrwStatus.IntendedUsageType & MaterialUsageType.DownFacing) == MaterialUsageType.DownFacing
                                    && ((material.UsageGroup & 4) != 0 || (material.UsageGroup & 2) != 0)) 
                                || ((_channels[idx].MrwStatus.IntendedUsageType & MaterialUsageType.Color) == MaterialUsageType.Color
                                    && ((material.UsageGroup & 32) != 0 || (material.UsageGroup & 2) != 0))
                                || ((_channels[idx].MrwStatus.IntendedUsageType & MaterialUsageType.SupportBody) == MaterialUsageType.SupportBody
                                    && (material.UsageGroup & 8) != 0 && material.IsSupport == ((_channels[idx].MrwStatus.IntendedUsageType & MaterialUsageType.Support) != 0))
                                || ((_channels[idx].MrwStatus.IntendedUsageType & MaterialUsageType.SupportTop) == MaterialUsageType.SupportTop
                                    && (material.UsageGroup & 16) != 0 && material.IsSupport == ((_channels[idx].MrwStatus.IntendedUsageType & MaterialUsageType.Support) != 0))
                                || ((_channels[idx].MrwStatus.IntendedUsageType & MaterialUsageType.Fill) == MaterialUsageType.Fill
                                    && (material.UsageGroup & 1) != 0 && material.IsSupport == ((_channels[idx].MrwStatus.IntendedUsageType & MaterialUsageType.Support) != 0))
                                || ((_channels[idx].MrwStatus.IntendedUsageType & MaterialUsageType.Generic) == MaterialUsageType.Generic
                                    && (material.UsageGroup & 2) != 0 && material.IsSupport == ((_channels[idx].MrwStatus.IntendedUsageType & MaterialUsageType.Support) != 0))
                                || ((_channels[idx].MrwStatus.IntendedUsageType & MaterialUsageType.Shell) == MaterialUsageType.Shell
                                    && (material.UsageGroup & 4) != 0 && material.IsSupport == ((_channels[idx].MrwStatus.IntendedUsageType & MaterialUsageType.Support) != 0))
                                || ((_channels[idx].MrwStatus.IntendedUsageType & MaterialUsageType.Interface) == MaterialUsageType.Interface
                                    && (material.UsageGroup & 32) != 0 && material.IsSupport == ((_channels[idx].MrwStatus.IntendedUsageType & MaterialUsageType.Support) != 0)))
                            {
                                materialsMatchingChannelUsageType.Add(material.MaterialId);
                            }
                        }
                    }
                    // With no sampled expected material, candidates are first cut to targets
                    // reachable from the expected-material parameter's value. They are then
                    // matched against targets reachable from the MRW material objective. Only
                    // records with TravelCount above 0 count.
                    if (_channels[idx].LastSampledExpectedMaterial == -1)
                    {
                        materialsMatchingChannelUsageType = mrwMaterialsData
                        .Where(i => i.MaterialFromId == (_parameterManager?.GetIntegerValue(_expectedMaterials[idx], false) ?? -1) && i.TravelCount > 0).Select(i => i.MaterialToId)
                        .ToList().Intersect(materialsMatchingChannelUsageType).ToList();

                        _channels[idx].CompatibleMaterialIDs = mrwMaterialsData
                        .Where(i => i.MaterialFromId == _channels[idx].MrwStatus.MrwMaterialObjective && i.TravelCount > 0).Select(i => i.MaterialToId)
                        .ToList().Intersect(materialsMatchingChannelUsageType).ToList();
                    }
                    else
                    {
                        // Otherwise the compatible list is the set of targets reachable from the
                        // last sampled material that are also candidates. Intersect also drops
                        // duplicates.
                        _channels[idx].CompatibleMaterialIDs = mrwMaterialsData
                        .Where(i => i.MaterialFromId == _channels[idx].LastSampledExpectedMaterial && i.TravelCount > 0).Select(i => i.MaterialToId)
                        .ToList().Intersect(materialsMatchingChannelUsageType).ToList();
                    }
                    // Excepted TrueDent materials are removed last, whichever branch produced the
                    // list.
                    _channels[idx].CompatibleMaterialIDs = _channels[idx].CompatibleMaterialIDs.Except(_parameterManager.GetExceptedTruDentMaterials());
                }
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, $"Exception thrown: {ex.Message})");
            }
            finally
            {
                Logger.Log(LogLevel.Info, "UpdateCompatibleMaterials ended.");
            }
        }
        
        /// <summary>
        /// Gives each channel exactly one compatible material, taken from the preset at the same
        /// position. A preset shorter than the channel count makes ElementAt throw, and the
        /// caller's catch logs it.
        /// </summary>
        private void UpdateCompatibleMaterialIDs(IEnumerable<int> intendedMrwPresets)
        {
            for (int idx = 0; idx < _channelCount; idx++)
            {
                var newMaterial = new int[] { intendedMrwPresets.ElementAt(idx) };
                _channels[idx].CompatibleMaterialIDs = newMaterial;
                Logger.Log(LogLevel.Info, $"Chanel {idx} CompatibleMaterialIDs = {String.Join(",", _channels[idx].CompatibleMaterialIDs)}");
            }
        }

        /// <summary>
        /// Writes a cartridge's Id into the channel's expected-material parameter, but only for an
        /// Expired cartridge. Invalid channel, out-of-range index, null cartridge or any other
        /// status returns false. During MRW the intended cartridges are used.
        /// </summary>
        public bool OverrideExpectedMaterialParameterWithCurrentlyLoadedCartridge(int channel, int channelCartridgeIndex = 0)
        {
            if (0 > channel || _channelCount <= channel)
                return false;


            var cartridges = IsInMrw ? _channels[channel].IntendedChannelCartridgesInfo : _channels[channel].ChannelCartridgesInfo;
            if (channelCartridgeIndex >= cartridges.Count)
                return false;

            var cartridge = cartridges[channelCartridgeIndex];
            if (cartridge?.AuthenticationStatus != GmAuthenticationStatus.Expired)
                return false;

            _parameterManager.SetValue(_expectedMaterials[channel], cartridge.Id, false, false);

            return true;
        }

        /// <summary>
        /// Sets every channel's expected material to the cleanser Id, unconditionally.
        /// </summary>
        public void SetAllExpectedMaterialParametersWithCleansers()
        {
            for (int i = 0; i < ChannelCount; i++)
            {
                _parameterManager.SetValue(_expectedMaterials[i], _cleanserId, false, false);
            }
        }
    }
}
