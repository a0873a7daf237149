/*
 * Keeps per-channel, per-cartridge in-transition wash counters, builds scaled cartridge and
 * channel snapshots for the Qt side, and answers queries about installed and expected model and
 * support materials. Two counter maps exist, and IsInMrw picks which one the update, set and
 * warning methods use: the intended-mode map while in MRW, the regular map otherwise. Each channel
 * also holds a Qt list that mirrors the chosen map, with every counter divided by 1000 and rounded
 * up. InitIntendedChannelRelatedCartridgesInTransitionInfoByIntendedMode fills the intended map,
 * and the update and set methods in MRW find only cartridges placed there.
 * StartMaterialManagerFlow starts the background license-check loop and the cartridge status loop.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Diagnostics;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Models;
using Common.Business.Models;
using Common.Hardware.Enums.Devices.Printer;
using Common.Hardware.Interfaces.Devices.Printer;
using Common.Hardware.Simulation.Interfaces;
using Common.Hardware.Simulation.Models;
using Common.Services;
using Common.Services.Errors;
using Common.Services.Interfaces;
using Common.Services.Resources;
using Documents = Genuine.Material.Documents;
using Jaldetia.Common.Utilities.Events;
using Jaldetia.Common.Utilities.Helpers;
using Jaldetia.Common.Utilities.Interfaces;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.Managers
{
    /// <summary>
    /// Class that keeps track of consumption of materials
    /// </summary>
    public partial class MaterialManager
    {
        public void InitIntendedChannelRelatedCartridgesInTransitionInfoByIntendedMode()
        {
            // The cartridge lists come from the intended working mode, not the current one, so the
            // map matches the mode being switched to.
            var cartridgeListByIntendedMode = _machineConfiguration.GetCartridgeListByMode(_mrwManager.IntendedWorkingMode);

            // A null list is only logged. The loop below still runs, and because ?[channel] skips
            // the whole ForEach, every channel gets empty lists in both the map and the Qt list.
            if (cartridgeListByIntendedMode == null)
            {
                Logger.Log(LogLevel.Error, $"_machineConfiguration.GetCartridgeListByMode for Intended mode {_mrwManager.IntendedWorkingMode} is null");
            }

            // update channel incl. pre-load
            for (var channel = 0; channel < _channelCount; channel++)
            {
                // The mg list and the Qt list are built together from the same cartridges, so both
                // hold the same cartridges in the same order.
                var newCartridgesList = new List<(CartridgeIndex Cartridge, float WeightCounterMg)>();
                var newCartridgesListForQt = new List<(CartridgeIndex Cartridge, int WeightCounterGg)>();
                cartridgeListByIntendedMode?[channel].ForEach(cartridge =>
                {
                    // Only Item1 of the tuple returned from the DB is used, as the counter in mg.
                    var counterMg = _mrwManager.GetCurrentChannelInTransitionWeightCounterMgFromDb(channel, cartridge).Item1;

                    newCartridgesList.Add((cartridge, counterMg));
                    var counterGg = counterMg / 1000f;
                    // The mg counter is divided by 1000 and rounded up, so any amount left still
                    // shows as at least 1. For example, 2500 mg gives 2.5 and then 3, and 1 mg
                    // gives 0.001 and then 1. A value treated as zero by Equals7DigitPrecision
                    // becomes 0 rather than being rounded up.
                    newCartridgesListForQt.Add((cartridge, counterGg.Equals7DigitPrecision(0) ? 0 : (int)Math.Ceiling(counterGg)));
                });

                // Both per-channel entries are replaced as a whole, which drops any cartridges
                // left over from the previous mode.
                _intendedChannelToCartridgesInTransitionCountersMgMap[channel] = newCartridgesList;
                _channels[channel].RelatedCartridgesInTransitionInfoListForQt = newCartridgesListForQt;
            }
        }

        // UpdateChannelInTransitionWeightCounter relates to Material Manager.
        // It updates dB param & the Dictionary

        // this method is launched when we register our first printed volume and when we don't ignore channel counters remained from previous MRW
        private bool UpdateChannelInTransitionWeightCounter(int channel, CartridgeIndex cartridgeIndex, float volumeMg)
        {
            // A zero volume returns false and leaves the DB untouched, so the caller reads it as
            // the transition not yet being complete.
            if (volumeMg.Equals7DigitPrecision(0))
            {
                return false;
            }

            // The map is chosen by IsInMrw in the same way as in
            // SetChannelInTransitionWeightCounter, which is called below, so both methods work on
            // the same map.
            var channelPreLoadWeightCLUsages = IsInMrw ? _intendedChannelToCartridgesInTransitionCountersMgMap : _channelToCartridgesInTransitionCountersMgMap;

            var cartridgeIndexInTransitionIndex = channelPreLoadWeightCLUsages[channel].FindIndex(x => x.Cartridge == cartridgeIndex);
            // A cartridge missing from the channel's map is logged and returns false. This happens
            // when the intended map was built with an empty list for that channel.
            if (cartridgeIndexInTransitionIndex < 0)
            {
                Logger.Log(LogLevel.Error, $"Cannot find cartridge {cartridgeIndex} for channel {channel} in the map");
                return false;
            }

            // Current cartridge is not in transition
            if (channelPreLoadWeightCLUsages[channel][cartridgeIndexInTransitionIndex].WeightCounterMg.Equals7DigitPrecision(0))
            {
                return true;
            }

            var materialConfigMrwParamId = _machineConfiguration.GetMaterialWeightMgNeededToWashAfterMrwParamId(channel, cartridgeIndex);
            // Without a DB parameter for this channel and cartridge there is nothing to decrease,
            // so false is returned.
            if (materialConfigMrwParamId == ParameterIDs.Invalid)
            {
                Logger.Log(LogLevel.Error, $"Cannot find relevant DB parameter name 'MaterialWeightMgNeededToWashAfterMrw[i]' for [channel: {channel}, cartridge: {cartridgeIndex}]");
                return false;
            }
            // Get material DB counter
            var materialWeightMgNeededToWashAfterMrwDbMg = (float)_parameterManager.GetValue(materialConfigMrwParamId);
            // Decrease by print volume
            var materialWeightMgNeededToWashAfterMrw = materialWeightMgNeededToWashAfterMrwDbMg - volumeMg;
            // The remaining amount is clamped at zero. For example, 500 mg left in the DB with 800
            // mg printed gives -300, which becomes 0, and the method then returns true.
            if (materialWeightMgNeededToWashAfterMrw < 0)
            {
                materialWeightMgNeededToWashAfterMrw = 0;
            }

            // Save back to db
            _parameterManager.SetValue(materialConfigMrwParamId, materialWeightMgNeededToWashAfterMrw);
            Logger.Log(LogLevel.Info, $"Update {materialConfigMrwParamId} to {materialWeightMgNeededToWashAfterMrw} mg for [channel: {channel}, cartridge: {cartridgeIndex}]");

            // Update internal dictionaries & sync with qt
            SetChannelInTransitionWeightCounter(channel, cartridgeIndex, materialWeightMgNeededToWashAfterMrw);

            // The caller gets true only once the counter stored back in the DB has reached zero.
            return materialWeightMgNeededToWashAfterMrw.Equals7DigitPrecision(0); // True if InTransition is completed
        }

        public void SetChannelInTransitionWeightCounter(int channel, CartridgeIndex cartridgeIndex, float counterMg)
        {
            // The map is chosen by IsInMrw, so while in MRW this writes only to the intended-mode
            // map.
            var channelToCartridgesInTransitionCountersMgMap = IsInMrw ? _intendedChannelToCartridgesInTransitionCountersMgMap : _channelToCartridgesInTransitionCountersMgMap;

            var cartridgeIndToWeightIndex = channelToCartridgesInTransitionCountersMgMap[channel].FindIndex(x => x.Cartridge == cartridgeIndex);

            // Both lookups are done before any write, so if either the map or the Qt list lacks
            // the cartridge, neither one is changed.
            if (cartridgeIndToWeightIndex < 0)
            {
                Logger.Log(LogLevel.Error, $"Cannot find cartridge {cartridgeIndex} for channel {channel} in the map");
                return;
            }

            // The Qt list index is looked up on its own rather than reused from the map, so the
            // method does not depend on the two lists sharing an order.
            var cartridgeIndToWeightIndexForQt = _channels[channel].RelatedCartridgesInTransitionInfoListForQt.FindIndex(x => x.Item1 == cartridgeIndex);
            if (cartridgeIndToWeightIndexForQt < 0)
            {
                Logger.Log(LogLevel.Error, $"Cannot find cartridge {cartridgeIndex} for channel {channel} in _channels info");
                return;
            }

            channelToCartridgesInTransitionCountersMgMap[channel][cartridgeIndToWeightIndex] = (cartridgeIndex, counterMg);

            var counterGg = counterMg / 1000f;
            // The Qt value uses the same rule as at initialisation: divide by 1000 and round up,
            // or 0 if Equals7DigitPrecision treats it as zero. For example, 1200 mg gives 2.
            _channels[channel].RelatedCartridgesInTransitionInfoListForQt[cartridgeIndToWeightIndexForQt] = (cartridgeIndex, counterGg.Equals7DigitPrecision(0) ? 0 : (int)Math.Ceiling(counterGg));
        }


        private void UpdateAllChannelInTransitionWarnings()
        {
            // The warnings follow the same map that the update and set methods use, so in MRW they
            // reflect the intended-mode counters.
            var channelToCartridgesInTransitionCountersMgMap = IsInMrw ? _intendedChannelToCartridgesInTransitionCountersMgMap : _channelToCartridgesInTransitionCountersMgMap;

            for (var channel = 0; channel < _channelCount; channel++)
            {
                // One non-zero counter is enough to raise the channel's warning, and the warning
                // is cleared only when every cartridge counter on the channel is zero.
                var anyCartridgeIsOnTransition = channelToCartridgesInTransitionCountersMgMap[channel].Any(x => !x.WeightCounterMg.Equals7DigitPrecision(0));
                if (anyCartridgeIsOnTransition)
                {
                    RaiseErrorEvent(CycloneErrorsAlerts.ChannelInTransitionWarning[channel].Code);
                }
                else
                {
                    // When _errorManager is null the clear is skipped, and any warning already
                    // raised stays active.
                    _errorManager?.ClearWarningAlert(CycloneErrorsAlerts.ChannelInTransitionWarning[channel].Code);
                }
            }
        }

        /// <summary>
        /// A new CartridgeInfo is built from each material's info, and its weight fields are
        /// rescaled for display by dividing by 1000.
        /// </summary>
        public ICartridgesInfo GetCartridgeInfoForQt()
        {
            var wasteLevel = _printer.Maintenance.WasteContainerLevelRaw;

            var cartridgeInfos = new ICartridgeInfo[_cartridgeCount];
            for (int cartridgeIdx = 0; cartridgeIdx < _cartridgeCount; cartridgeIdx++)
            {
                cartridgeInfos[cartridgeIdx] = new CartridgeInfo(_materials[cartridgeIdx].CartridgeInfo);
                cartridgeInfos[cartridgeIdx].WeightCounterMg /= 1000;
                cartridgeInfos[cartridgeIdx].InitialWeightMg /= 1000;
                // Math.Round here uses the default midpoint rounding to even. For example, 25000
                // gives 2.5, which rounds to 2 and then 20, while 35000 gives 3.5, which rounds to
                // 4 and then 40. The result is stored back into NetWeightMg even though it is no
                // longer in mg.
                var netWeightGg = ((int)Math.Round(cartridgeInfos[cartridgeIdx].NetWeightMg / 10000.0, 0)) * 10; // Example - Rounding to the closest 10 gg value - (23100) -> 2 -> 20 gg,  (23600) -> 2 -> 20 gg, (25600) -> 3 -> 30 gg
                cartridgeInfos[cartridgeIdx].NetWeightMg = netWeightGg;
                cartridgeInfos[cartridgeIdx].LeftoverWeightMg /= 1000;
                cartridgeInfos[cartridgeIdx].SelfWeightMg /= 1000;
                cartridgeInfos[cartridgeIdx].ExtraWeightMg /= 1000;
            }
            return _modelFactory.CreateCartridgesInfo(wasteLevel, cartridgeInfos);
        }

        public IChannelsForQt GetChannelsInfoForQt()
        {
            var channelInfos = new IChannelBase[_channelCount];
            for (int channelIdx = 0; channelIdx < _channelCount; channelIdx++)
            {
                // The same rounding at a step of 100. For example, 1260000 gives 12.6, which
                // rounds to 13 and then 1300. The midpoint 250000 gives 2.5, which rounds to 2 and
                // then 200.
                var totalWeightGg = ((int)Math.Round(_channels[channelIdx].TotalWeight / 100000.0, 0)) * 100; // Rounding to the closest 100 gg value
                channelInfos[channelIdx] = new ChannelBase
                {
                    CurrentChannelStatus = _channels[channelIdx].CurrentChannelStatus,
                    TotalWeight = totalWeightGg,
                    InitialWeightMg = _channels[channelIdx].InitialWeightMg / 1000,
                    ExpectedMaterial = _channels[channelIdx].ExpectedMaterial,
                    CompatibleMaterialIDs = _channels[channelIdx].CompatibleMaterialIDs,
                    RelatedCartridgesInTransitionInfoListForQt = _channels[channelIdx].RelatedCartridgesInTransitionInfoListForQt
                };
            }
            return _modelFactory.CreateChannelsInfo(channelInfos);
        }

        /// <summary>
        /// Unlike GetCartridgeInfoForQt, this passes each material's own CartridgeInfo object with
        /// no unit conversion or rounding.
        /// </summary>
        public ICartridgesInfo GetCartridgeInfo()
        {
            var wasteLevel = _printer.Maintenance.WasteContainerLevelRaw;

            var cartridgeInfos = new ICartridgeInfo[_cartridgeCount];
            for (int cartridgeIdx = 0; cartridgeIdx < _cartridgeCount; cartridgeIdx++)
            {
                cartridgeInfos[cartridgeIdx] = _materials[cartridgeIdx].CartridgeInfo;
            }
            return _modelFactory.CreateCartridgesInfo(wasteLevel, cartridgeInfos);
        }

        private bool MaterialsUpdateConsumption(int cartridge, int milligramsConsumed)
        {
            // Without an initialized wrapper, no consumption is reported and false is returned.
            // Otherwise the wrapper's own result is returned.
            if (!_gmApiWrapper.IsInitialized)
            {
                Logger.Log(LogLevel.Error, $"GmApiWrapper is not initialized");
                return false;
            }

            Logger.Log(LogLevel.Info, $"Updating consumption for cartridge: {cartridge} - {milligramsConsumed} mg");

            return _gmApiWrapper.UpdateMaterialConsumption(cartridge, milligramsConsumed);
        }

        public void MaterialsUpdate()
        {
            // On a simulated main board, no trigger file is created.
            if (_printer.MainBoard.MainBoardDevice is ISimulatedMainBoardDevice) return;

            // Launch external material manager tool
            Logger.Log(LogLevel.Info, "Updating Materials!");

            // see if updatehook dir exists

            var updateHookFileDir = Path.GetDirectoryName(_updateHookFilePath);

            // GetDirectoryName can return null, for example for a root path. In that case no
            // directory is created.
            if (updateHookFileDir != null && !Directory.Exists(updateHookFileDir))
            {
                Directory.CreateDirectory(updateHookFileDir);
            }

            // An empty .bak file is created first, so that the trigger file can then appear in one
            // step through File.Move.
            if (!File.Exists(this._updateHookFilePath + ".bak"))
            {
                var tempfile = File.Create(this._updateHookFilePath + ".bak");

                tempfile.Close();
            }

            // The trigger is the presence of the file at _updateHookFilePath. If it is already
            // there, the .bak file is left in place for the next call.
            if (!File.Exists(this._updateHookFilePath))  // don't bother with the file move if the trigger file is already there
                File.Move(this._updateHookFilePath + ".bak", this._updateHookFilePath);
        }

        public bool IsCartridgePresent(int cartridge)
        {
            // A disconnected printer or an uninitialized materials cabinet counts as no cartridge
            // present. Otherwise the slot's InPlace value is returned as it is.
            if (!_printer.IsConnected || !_printer.IsMaterialsCabinetInitialized)
            {
                Logger.Log(LogLevel.Error, "Printer not connected or Materials Cabinet not initialized");
                return false;
            }
            return _printer.MaterialsCabinet[cartridge].InPlace;
        }

        public int GetNumModelMaterialsInstalled()
        {
            // Materials are counted by distinct license name. Two channels whose active cartridges
            // carry the same material count as 1.
            return GetInstalledModelMaterialList(false).Select(m => m.Configuration.LicenseName).Distinct().Count();
        }

        public int GetNumModelMaterialsExpected()
        {
            // This counts channels whose expected material is a model material, not distinct
            // materials.
            return GetExpectedModelMaterialList()?.Count ?? 0;
        }
        public ParameterIDs GetExpectedMaterial(int channel)
        {
            // The channel index is used directly, with no range check.
            return _expectedMaterials[channel];
        }

        public bool IsModelCartridgeInChannel(int channel)
        {
            // Only the active cartridge of each channel that is present, authenticated and
            // licensed counts as installed.
            IEnumerable<IMaterial> modelMaterials = GetInstalledModelMaterialList(false);

            if (modelMaterials == null || !modelMaterials.Any()) return false;

            // This uses the current working mode, whereas the in-transition initialisation uses
            // the intended mode.
            var cartridgeListByMode = _machineConfiguration.GetCartridgeListByMode(_workingMode);

            if (cartridgeListByMode == null)
            {
                Logger.Log(LogLevel.Error, "_machineConfiguration.GetCartridgeListByMode for mode " + _workingMode.ToString() + " is null");
                return false;
            }
            // Only an index at or above the number of cartridge lists is rejected here.
            if (cartridgeListByMode.Count <= channel)
            {
                Logger.Log(LogLevel.Warning, $"IsModelCartridgeInChannel({channel}) out of bounds, returning false");
                return false;
            }

            // The result is true if any cartridge mapped to this channel is the cartridge of an
            // installed valid model material.
            return cartridgeListByMode[channel].Any(cartridgeIndex =>
                modelMaterials.Any(m => m.CartridgeInfo.CartridgeIndex == (int)cartridgeIndex));
        }

        public bool IsModelMaterialValid(int materialIndex)
        {
            // Valid means the index is below the number of channels that expect a model material.
            if (materialIndex >= (GetExpectedModelMaterialList()?.Count ?? 0))
            {
                Logger.Log(LogLevel.Warning, $"IsModelMaterialValid({materialIndex}) returning INVALID");
                return false;
            }

            return true;
        }

        // materialIndex is mean a consumed channel
        public int GetModelMaterialTotalWeight(int materialIndex)
        {
            int totalWeight = 0;

            // materialIndex is a position among the expected model-material entries. Each entry's
            // Key is its channel.
            var modelMaterialList = GetExpectedModelMaterialList().ToList();
            var cartridgeListByMode = _machineConfiguration.GetCartridgeListByMode(_workingMode);

            if (modelMaterialList == null || modelMaterialList.Count <= materialIndex)
            {
                Logger.Log(LogLevel.Warning, $"GetModelMaterialTotalWeight({materialIndex}) out of bounds, returning 0");
                return totalWeight;
            }

            if (cartridgeListByMode == null)
            {
                Logger.Log(LogLevel.Error, "_machineConfiguration.GetCartridgeListByMode for mode " + _workingMode.ToString() + " is null");
                return totalWeight;
            }

            var channel = modelMaterialList[materialIndex].Key;
            // Cartridges that the channel shares with the previous channel are excluded. For
            // example, channel 1 with {0, 1, 2} and channel 0 with {0, 1} leaves only {2}. Channel
            // 0 keeps its full list.
            var materialCartridgeList = channel != 0 ? cartridgeListByMode[channel].Except(cartridgeListByMode[channel - 1]) : cartridgeListByMode[channel];
            // The total is the sum of NetWeightMg over enabled cartridges only. Disabled
            // cartridges add nothing, and an empty set gives 0.
            totalWeight = materialCartridgeList.Where(cartridge => _materials[(int)cartridge].CartridgeInfo.Enabled).Select(cartridge => _materials[(int)cartridge].CartridgeInfo.NetWeightMg).Sum();

            // The Info log is written only on every GetModelMaterialTotalWeightLogInterval-th
            // call, after which the count restarts. The Trace log below is written on every call.
            if (++this._getModelMaterialTotalWeightCallCount == GetModelMaterialTotalWeightLogInterval)
            {
                Logger.Log(LogLevel.Info, $"Channel - ({channel}), materialIndex - ({materialIndex}) with updated list of material cartridges {string.Join(", ", materialCartridgeList)}. Total weight - {totalWeight} mg");
                this._getModelMaterialTotalWeightCallCount = 0;
            }
            
            Logger.Log(LogLevel.Trace, $"Channel - ({channel}), materialIndex - ({materialIndex}) with updated list of material cartridges {string.Join(", ", materialCartridgeList)}. Total weight - {totalWeight} mg");
            

            return totalWeight;
        }

        public string GetModelMaterialName(int materialIndex)
        {
            var modelMaterialList = GetExpectedModelMaterialList()?.ToList();

            // A missing list or an index past the end returns null instead of throwing.
            if (modelMaterialList == null || modelMaterialList.Count <= materialIndex)
            {
                Logger.Log(LogLevel.Warning, $"GetModelMaterialName({materialIndex}) returning NULL");
                return null;
            }

            return modelMaterialList[materialIndex].Value.LicenseName;
        }

        public int GetNumSupportMaterialsInstalled()
        {
            // Same count as for model materials, by distinct license name, but over the installed
            // support materials.
            return GetInstalledModelMaterialList(true).Select(m => m.Configuration.LicenseName).Distinct().Count();
        }

        public int GetNumSupportMaterialsExpected()
        {
            return GetExpectedSupportMaterialList()?.Count ?? 0;
        }

        public bool IsSupportMaterialValid(int materialIndex)
        {
            var guids = GetExpectedSupportMaterialList()?.ToArray();
            // Unlike IsModelMaterialValid, this rejects negative indices too.
            if (materialIndex < 0 || materialIndex >= (guids?.Length ?? 0))
            {
                Logger.Log(LogLevel.Warning, $"IsModelMaterialValid({materialIndex}) returning INVALID");
                return false;
            }

            return true;
        }

        // materialIndex is a consumed channel
        public int GetSupportMaterialTotalWeight(int materialIndex)
        {
            int supportMaterialTotalWeight = 0;

            var expectedSupportMaterialList = GetExpectedSupportMaterialList().ToList();
            var cartridgeListByMode = _machineConfiguration.GetCartridgeListByMode(_workingMode);

            // Negative or too-large indices return 0 before any cartridge lookup.
            if ((expectedSupportMaterialList?.Count ?? 0) <= materialIndex || materialIndex < 0)
            {
                Logger.Log(LogLevel.Warning, $"GetSupportMaterialTotalWeight({materialIndex}) out of bounds, returning 0");
                return 0;
            }

            if (cartridgeListByMode == null)
            {
                Logger.Log(LogLevel.Error, "_machineConfiguration.GetCartridgeListByMode for mode " + _workingMode.ToString() + " is null");
                return 0;
            }

            var channel = expectedSupportMaterialList[materialIndex].Key;
            // The first expected support entry uses its channel's full cartridge list. Every later
            // entry drops the cartridges of the channel just before its own. For example, with
            // support entries at channels 2 and 3, index 0 gives all of channel 2, and index 1
            // gives channel 3 minus channel 2.
            var materialCartridgeList = materialIndex == 0 ? cartridgeListByMode[channel] : cartridgeListByMode[channel].Except(cartridgeListByMode[channel - 1]);
            foreach (var cartridge in materialCartridgeList)
            {
                // Only enabled cartridges add their NetWeightMg to the total.
                if (_materials[(int)cartridge].CartridgeInfo.Enabled)
                    supportMaterialTotalWeight += _materials[(int)cartridge].CartridgeInfo.NetWeightMg;
            }
            

            // Unlike the model-material total, this Info log is written on every call, with no
            // interval counter.
            Logger.Log(LogLevel.Info, $"MaterialIndex - ({materialIndex}) with updated list of support cartridges {string.Join(", ", materialCartridgeList)}. SupportId - {channel}. Total supportMaterialTotalWeight - {supportMaterialTotalWeight}");
            

            return supportMaterialTotalWeight;
        }

        public string GetSupportMaterialName(int materialIndex)
        {
            var expectedSupportMaterialList = GetExpectedSupportMaterialList().ToList();

            // An index past the end of the support list returns null.
            if (expectedSupportMaterialList == null || expectedSupportMaterialList.Count <= materialIndex)
            {
                Logger.Log(LogLevel.Warning, $"GetSupportMaterialName({materialIndex}) returning NULL");
                return null;
            }

            return expectedSupportMaterialList[materialIndex].Value.LicenseName;
        }
        public void ResetChannelMaterialAccumulator(int channel)
        {
            // Reset our Volume counter!!!
            lock (_channelVolumesLock)
            {
                _channelVolumesPrinted[channel] = 0.0f;
                _channelWeightPrinted[channel] = 0.0f;
                Logger.Log(LogLevel.Trace, $"Reset _channelVolumesPrinted({channel}) ");
            }
        }

        private void StartMaterialManagerFlow()
        {
            DateTime startTime;

            // A new token source is created on each start. Both tasks below use its token, so one
            // cancel stops both loops.
            _cancellationTokenSource = new CancellationTokenSource();
            Task.Run(() =>
            {
                // _errorCode is reset inside the task, so the reset happens only once the task
                // actually starts.
                _errorCode = CycloneErrorsAlerts.None;

                while (!_cancellationTokenSource.IsCancellationRequested)
                {
                    try
                    {
                        startTime = DateTime.Now;

                        // Each pass runs one license status check, and then waits out the rest of
                        // a 2000 ms period.
                        CheckHaspStatus();

                        // run this loop up to once every 2000ms
                        TimeSpan elapsed = DateTime.Now - startTime;
                        TimeSpan waitTime = TimeSpan.FromMilliseconds(2000);
                        // For example, a check that takes 500 ms is followed by a 1500 ms wait. A
                        // check that takes 2000 ms or more starts the next pass at once.
                        if (elapsed < waitTime)
                        {
                            // Cancelling during the delay makes Wait throw an AggregateException
                            // that holds a TaskCanceledException. That exception is logged by the
                            // first catch, and the loop then exits on its cancellation check.
                            Task.Delay(waitTime - elapsed, _cancellationTokenSource.Token).Wait();
                        }
                    }
                    catch (AggregateException ex)
                    {
                        // An AggregateException that does not come from cancellation is also only
                        // logged, and the loop keeps running.
                        if (ex.InnerExceptions.Any(e => e is TaskCanceledException))
                            Logger.Log(LogLevel.Info, "Task cancelled exception detected");
                        else
                        {
                            Logger.Log(LogLevel.Info, "Other AggregateExecption detected");
                            Logger.Log(ex);
                        }
                    }
                    // Catch exceptions thrown by any task
                    catch (Exception ex)
                    {
                        Logger.Log(LogLevel.Trace, $"Not in Update cycle, catch, break ");
                        Logger.Log(ex);
                        // Any other exception ends the loop, so the license checks stop until
                        // StartMaterialManagerFlow is called again.
                        break;
                    }
                } // while

                Logger.Log(LogLevel.Trace, $"Not in Update cycle ");
                
                // are we here because of a sudden disconnect or because the token was set and this has exited gracefully?
                Logger.Log(LogLevel.Info, $"Set signal to dispose licenseApiWrapper");
                
                // This is signalled on every way out of the loop, whether through cancellation or
                // a broken loop, so code waiting on _licenseDisposeEvent is always released.
                _licenseDisposeEvent.Set();

            }, _cancellationTokenSource.Token);

            // This is read on the calling thread as soon as the first task is queued, so it sees
            // whatever value _errorCode holds at that moment. If that value is LicenseErrorLogin,
            // the cartridge status loop is not started.
            if (_errorCode != CycloneErrorsAlerts.LicenseErrorLogin)
            {
                Task.Run(() =>
                {
                    CartridgeStatusLoop();
                }, _cancellationTokenSource.Token);
            }
        }

        private bool IsMaterialValid(IMaterial material)
        {
            // IMaterial object at index 'cartridge' is passed to this function
            bool authenticated = material.CartridgeInfo.Authenticated;
            // The license check is made for every material, even one that is not present or not
            // authenticated.
            bool isLicensed = _materialsLicenseApi.IsMaterialLicensed(material.CartridgeInfo.LicenseName);

            Logger.Log(LogLevel.Debug, $"Cartridge at index [material.CartridgeInfo.CartridgeIndex] has material {material}, authenticated = {authenticated}, licensed = {isLicensed}");

            // A material is valid only when it is present, authenticated and licensed, all three.
            return material.CartridgeInfo.Present & authenticated & isLicensed;
        }

        private IEnumerable<IMaterial> GetInstalledModelMaterialList(bool supportMaterial)
        {
            var modelMaterialList = new List<IMaterial>();
            var supportMaterialList = new List<IMaterial>();

            for (var currentChannel = 0; currentChannel < _channelCount; currentChannel++)
            {
                // Channels with no active cartridge (the negative sentinels) or an unknown one are
                // skipped. Every other value of _activeCartridge is used directly as a _materials index.
                if (_activeCartridge[currentChannel] < ActiveCartridgeInChannel.CartridgeIndex0 || _activeCartridge[currentChannel] == ActiveCartridgeInChannel.ReadError || _activeCartridge[currentChannel] == ActiveCartridgeInChannel.NotFound)
                {
                    continue;
                }

                // Each remaining _activeCartridge value is cast to int and used as the index into
                // _materials.
                var material = _materials[(int)_activeCartridge[currentChannel]];
                if (!IsMaterialValid(material))
                {
                    continue;
                }

                // A valid material with no configuration cannot be sorted into model or support,
                // so it is skipped with a warning.
                if (material.Configuration == null)
                {
                    Logger.Log(LogLevel.Warning, $"No material config for material '{material.CartridgeInfo.Id}' at cartridge {material.CartridgeInfo.CartridgeIndex}");
                    continue;
                }

                if (material.Configuration.IsSupport)
                {
                    supportMaterialList.Add(material);
                }
                else
                {
                    modelMaterialList.Add(material);
                }
            }

            // Both lists are built on every call, and only the one that was asked for is returned.
            return supportMaterial ? supportMaterialList : modelMaterialList;
        }

        private IDictionary<int, IMaterialData> GetExpectedSupportMaterialList()
        {
            var supportMaterialList = new Dictionary<int, IMaterialData>();
            for (int channel = 0; channel < _channelCount; channel++)
            {
                // For each channel, the expected material ID is resolved to its material data. A
                // channel whose ID resolves to null is skipped.
                var materialData = _parameterManager.GetMaterialById(GetExpectedMaterialId(channel));
                // A channel counts toward support only if the material is a support material and
                // the channel's Usage includes the SUPPORT flag.
                if (materialData == null || !materialData.IsSupport || ((_channels[channel].Usage & ChannelType.SUPPORT) == 0))
                {
                    continue;
                }

                supportMaterialList.Add(channel, materialData);
            }

            return supportMaterialList;
        }

        private IDictionary<int, IMaterialData> GetExpectedModelMaterialList()
        {
            var modelMaterialList = new Dictionary<int, IMaterialData>();
            for (int channel = 0; channel < _channelCount; channel++)
            {
                var materialData = _parameterManager.GetMaterialById(GetExpectedMaterialId(channel));
                // A channel is left out of the model list only when its Usage is exactly SUPPORT.
                // A channel whose Usage combines SUPPORT with other flags can still hold a model
                // material.
                if (materialData == null || materialData.IsSupport || _channels[channel].Usage == ChannelType.SUPPORT)
                {
                    continue;
                }

                modelMaterialList.Add(channel, materialData);
            }

            return modelMaterialList;
        }

        private void OnMaterialCartridgeInfoPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Senders that are not ICartridgeInfo are ignored.
            if (!(sender is ICartridgeInfo info)) return;

            // Both branches raise the same event, so any property change on a cartridge info
            // raises CartridgeChanged with that cartridge's material.
            switch (e.PropertyName)
            {
                case nameof(info.Present):
                    CartridgeChanged.RaiseEvent(this, new CartridgeChangedEventArgs(GetMaterialForCartridge(info.CartridgeIndex)));
                    break;
                default:
                    CartridgeChanged.RaiseEvent(this, new CartridgeChangedEventArgs(GetMaterialForCartridge(info.CartridgeIndex)));
                    break;
            }
        }
    }
}
