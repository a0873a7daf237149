/*
 * Decides each cartridge's error status and whether it is enabled, and picks which cartridge feeds
 * each channel. CopyUpdatedCartridgeGmInfo copies tag data into the cartridge info and recomputes
 * load-cell weight. HandleExistingCartridgeInfo then reads those fields, such as NetWeightMg,
 * LicenseName and WeightCounterMg, in a chain of checks. RefreshActiveCartridges resets every
 * channel to Missing and fills _activeCartridgeBeforeSet in one of two ways: from a static bay
 * table indexed by a counter, or from the enabled cartridges, preferring a dirtiest cartridge in
 * transition and otherwise the lightest. In this file, every write to the per-channel flushing
 * weight counters happens under _flushingCounterUpdateLock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Wrappers;
using Common.Business.Models;
using Common.Hardware;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.Interfaces;
using Jaldetia.Common.Utilities.Events;
using Jaldetia.Common.Utilities.Helpers;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.Managers
{
    public partial class MaterialManager : ManagerBase, IMaterialManager, IChannelsManager
    {
        /// <summary>
        /// Runs the checks in a fixed order (authentication, license, expiration, material, weight,
        /// suspicion), and the first failure decides the status. The cartridge is enabled only when
        /// every check passes and the mode's cartridge table exists; LowWeightMaterial and
        /// AlmostExpired are still set on an enabled cartridge. A non-None status passed in skips
        /// all checks. The final status and enabled flag are written back to cartridgeInfo, and the
        /// flag is returned.
        /// </summary>
        private bool HandleExistingCartridgeInfo(ICartridgeInfo cartridgeInfo,
            ICartridgeGmInfo updatedCartridgeGmInfo, bool isAuthenticationJustOver, ref CartridgeErrorStatus cartridgeErrorStatus)
        {
            int cartridge = cartridgeInfo.CartridgeIndex;
            bool cartridgeEnabled = false;
            // While MRW is active, the cartridge table follows the MRW manager's intended mode
            // rather than the present working mode.
            var currentMode = IsInMrw ? _mrwManager.IntendedWorkingMode : _workingMode;
            List<List<CartridgeIndex>> listByCurrentMode = _machineConfiguration.GetCartridgeListByMode(currentMode);
            // A missing table is only logged. Execution continues, but the material check is then
            // skipped and the cartridge cannot become enabled.
            if (listByCurrentMode is null)
            {
                Logger.Log(LogLevel.Error, "_machineConfiguration.GetCartridgeListByMode for mode " + currentMode.ToString() + " is null");
            }
            if (cartridgeErrorStatus != CartridgeErrorStatus.None)
            {
                // General error occured, don't do domain checks
            }
            else
            {
                // A tag still authenticating, or authenticated with a material id below 1, has no
                // usable material. Any other authentication status that is not Authenticated
                // leaves the status unchanged and the cartridge disabled.
                if (cartridgeInfo.AuthenticationStatus == GmAuthenticationStatus.AuthenticationInProgress
                        || (cartridgeInfo.AuthenticationStatus == GmAuthenticationStatus.Authenticated && updatedCartridgeGmInfo.MaterialId < 1))
                {
                    cartridgeErrorStatus = CartridgeErrorStatus.UnknownMaterial;
                }
                else if (cartridgeInfo.AuthenticationStatus == GmAuthenticationStatus.Authenticated)
                {
                    // Check material license
                    if (!(_materialsLicenseApi?.IsMaterialLicensed(cartridgeInfo.LicenseName) ?? false))
                    {
                        Logger.Log(LogLevel.Error, "Material in " + cartridge + $" is not licensed: '{cartridgeInfo.LicenseName}'");
                        cartridgeErrorStatus = CartridgeErrorStatus.InvalidLicense;
                    }
                    else
                    {
                        // Check Expiration domain
                        // This should be done only in Initializing, Out of Order or Standby states.
                        // Otherwise the printing material is already in the channel:
                        // when you take cartridge during material print, the material shouldn't be affected.
                        var printerStatus = _printer.Status;
                        // IsExpired is recomputed only outside printing, standby printing,
                        // suspended and shutdown states, or right after authentication finishes.
                        // Otherwise the value from an earlier pass is kept, so a date rollover
                        // during printing does not stop the material.
                        if ((printerStatus != PrinterStatus.Printing &&
                            printerStatus != PrinterStatus.StandByPrinting &&
                            printerStatus != PrinterStatus.Suspended &&
                            printerStatus != PrinterStatus.Shutdown) ||
                            isAuthenticationJustOver)
                        {
                            // CompareTo is positive only when today is later than the expiration
                            // date, so a date equal to today does not count as expired.
                            cartridgeInfo.IsExpired = System.DateTime.Today.Date.CompareTo(updatedCartridgeGmInfo.ExpirationDate) > 0;
                        }
                        if (cartridgeInfo.IsExpired)
                        {
                            Logger.Log(LogLevel.Error, "Material in " + cartridge + $" is expired: '{updatedCartridgeGmInfo.ExpirationDate.ToShortDateString()}'");
                            cartridgeErrorStatus = CartridgeErrorStatus.Expired;
                        }
                        else
                        {
                            // Check Material domain
                            if (listByCurrentMode is not null)
                            {
                                // Each channel whose list for the current mode contains this
                                // cartridge must expect the cartridge's material. The first
                                // mismatch sets MaterialNotSame and stops the loop.
                                for (int x = 0; x < _channelCount; x++)
                                {
                                    // Check that the material is expected in the right cartridge.
                                    if (listByCurrentMode[x].Any(c => (int)c == cartridge))
                                    {
                                        // An MRW objective of -1 means no objective is set, and
                                        // the channel's normal expected material is used instead.
                                        int expectedMatId = IsInMrw && _channels[x].MrwStatus.MrwMaterialObjective != -1
                                            ? _channels[x].MrwStatus.MrwMaterialObjective
                                            : GetExpectedMaterialId(x);
                                        if (cartridgeInfo.Id != expectedMatId)
                                        {
                                            cartridgeErrorStatus = CartridgeErrorStatus.MaterialNotSame;
                                            break;
                                        }
                                    }
                                }
                            }
                            // Weight checks run only when the material matched. The order matters
                            // because each branch assumes the earlier ones failed.
                            if (cartridgeErrorStatus != CartridgeErrorStatus.MaterialNotSame)
                            {
                                PrintCartridgeLevelData(cartridge);
                                if (updatedCartridgeGmInfo.IsEmpty)
                                {
                                    // Whole domains FAILED.
                                    // Fictive weight, the tag has isEmpty=true (The GM SW has EMPTY it during the last refilling process).
                                    cartridgeErrorStatus = CartridgeErrorStatus.EmptyTag;
                                }
                                else if (cartridgeInfo.NetWeightMg > cartridgeInfo.WeightCounterMg)
                                {
                                    // Whole domains FAILED.
                                    // Cartridge removal & re-insertion
                                    cartridgeErrorStatus = CartridgeErrorStatus.WeightCounterExceeded;
                                }
                                else if (cartridgeInfo.NetWeightMg < cartridgeInfo.WeightCounterMg - cartridgeInfo.ExtraWeightMg
                                    - _maxDeviationBetweenTagAndLoadCellValue)
                                {
                                    // Whole domains FAILED.
                                    // ⨯ Load Cell measurement differs greatly from the tag information
                                    cartridgeErrorStatus = CartridgeErrorStatus.DeviationIsIllegal;
                                }
                                else if (cartridgeInfo.NetWeightMg <= 0 && (System.DateTime.Now - cartridgeInfo.LastLoadcellUpdate) < TimeSpan.FromSeconds(5))
                                {
                                    // Whole domains FAILED.
                                    cartridgeErrorStatus = CartridgeErrorStatus.EmptyTag;

                                    // The tag is marked empty only when it is not already empty,
                                    // its counter minus extra is below the blocking minimum, and
                                    // no cartridge handling happened within the stability timeout.
                                    if (!updatedCartridgeGmInfo.IsEmpty && cartridgeInfo.WeightCounterMg - cartridgeInfo.ExtraWeightMg < _minTagNetWeightToAllowBlocking && DateTime.Now - _lastCartridgeManipulaionOccurance > CartridgeManipulationStabilityTimeout)
                                    {
                                        Logger.Log(LogLevel.Debug, $"cartridge {cartridge} would have been {nameof(_gmApiWrapper.SetEmpty)}! LoadCellNetWeight = {cartridgeInfo.NetWeightMg}, TagWeightCounter-ExtraWeight = {cartridgeInfo.WeightCounterMg - cartridgeInfo.ExtraWeightMg}");
                                        _gmApiWrapper.SetEmpty(cartridge);
                                    }
                                }
                                else if (cartridgeInfo.IsSuspicious)
                                {
                                    Logger.Log(LogLevel.Error, "Cartridge in " + cartridge + " is suspicious");
                                    cartridgeErrorStatus = CartridgeErrorStatus.Suspicious;
                                }
                                else
                                {
                                    // Whole domains PASSED.

                                    if (listByCurrentMode is not null)
                                    {
                                        cartridgeEnabled = true;
                                    }

                                    // The threshold parameter is multiplied by 1000 to compare
                                    // with milligrams. A net weight of exactly 0 is excluded, so
                                    // only a positive but small weight gets LowWeightMaterial.
                                    if (0 < cartridgeInfo.NetWeightMg && cartridgeInfo.NetWeightMg <= (_parameterManager.GetIntegerValue(ParameterIDs.RelativeFillingThresholdGm, false) * 1000))
                                    {
                                        cartridgeErrorStatus = CartridgeErrorStatus.LowWeightMaterial;
                                    }
                                    else
                                    {
                                        // Warning: Expiration at night soon.
                                        DateTime warningChecker = System.DateTime.Now;
                                        // Example: with a threshold of 12 hours, the warning
                                        // starts once now plus 12 hours passes ExpirationDate plus
                                        // one day. That is 12 hours before the end of the
                                        // expiration date's day, when ExpirationDate is at
                                        // midnight.
                                        warningChecker = warningChecker.AddHours(_cartridgeAlmostExpiredWarningThreshold);
                                        if (warningChecker > updatedCartridgeGmInfo.ExpirationDate.AddDays(1))
                                        {
                                            cartridgeErrorStatus = CartridgeErrorStatus.AlmostExpired;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            cartridgeInfo.CartridgeStatus = cartridgeErrorStatus;
            return cartridgeInfo.Enabled = cartridgeEnabled;
        }
        /// <summary>
        /// Copies tag data into the cartridge info and sets the material configuration from the
        /// tag's material id. It then recalculates weight. A missing tag reports CartridgeMissing
        /// through the ref status.
        /// </summary>
        private void CopyUpdatedCartridgeGmInfo(ICartridgeInfo cartridgeInfo, ICartridgeGmInfo updatedCartridgeGmInfo, ref CartridgeErrorStatus cartridgeErrorStatus)
        {
            cartridgeInfo.Id = updatedCartridgeGmInfo.MaterialId;
            var cartridge = cartridgeInfo.CartridgeIndex;
            // An unknown material id falls back to the configuration stored for id -1, so
            // Configuration is set from a lookup even for unrecognised tags.
            _materials[cartridge].Configuration = MaterialParameterDataToConfiguration(_parameterManager.GetMaterialById(cartridgeInfo.Id) ?? _parameterManager.GetMaterialById(-1));
            // With no configuration, the license name becomes "Unknown", which the license check
            // in HandleExistingCartridgeInfo then evaluates like any other name.
            cartridgeInfo.LicenseName = _materials[cartridge].Configuration?.LicenseName ?? "Unknown";
            cartridgeInfo.UsageGroup = _materials[cartridge].Configuration?.UsageGroup ?? 0;
            cartridgeInfo.BatchNumber = updatedCartridgeGmInfo.BatchNumber;
            cartridgeInfo.SerialNumber = updatedCartridgeGmInfo.SerialNumber;
            cartridgeInfo.ExpirationDate = updatedCartridgeGmInfo.ExpirationDate;
            cartridgeInfo.InitialWeightMg = updatedCartridgeGmInfo.InitialWeight;
            cartridgeInfo.ExtraWeightMg = updatedCartridgeGmInfo.ExtraWeight;
            cartridgeInfo.LeftoverWeightMg = updatedCartridgeGmInfo.LeftoverWeight;
            cartridgeInfo.SelfWeightMg = updatedCartridgeGmInfo.SelfWeight;
            cartridgeInfo.WeightCounterMg = updatedCartridgeGmInfo.WeightCounter;
            cartridgeInfo.AuthenticationStatus = updatedCartridgeGmInfo.AuthenticationStatus;

            // The status is written both to the ref variable and to the cartridge, so the caller
            // sees CartridgeMissing in either place.
            if (cartridgeInfo.AuthenticationStatus == GmAuthenticationStatus.TagNotPresent)
            {
                Logger.Log(LogLevel.Debug, $"Cartridge {nameof(cartridgeInfo.AuthenticationStatus)} = {cartridgeInfo.AuthenticationStatus}, setting {nameof(CartridgeErrorStatus)} to missing");
                cartridgeErrorStatus = CartridgeErrorStatus.CartridgeMissing;
                cartridgeInfo.CartridgeStatus = cartridgeErrorStatus;
            }
            // This must follow the copies of SelfWeight and LeftoverWeight, because the net weight
            // subtracts them.
            CalculateCurrentWeight(cartridgeInfo);
            Logger.Log(LogLevel.Debug, $"cartridge {cartridge} Authen={updatedCartridgeGmInfo.AuthenticationStatus} IsEmpty={updatedCartridgeGmInfo.IsEmpty}");
            // An authenticated tag flagged empty overrides the load-cell result with 0 net weight,
            // whatever the scale reads.
            if (updatedCartridgeGmInfo.AuthenticationStatus == GmAuthenticationStatus.Authenticated && updatedCartridgeGmInfo.IsEmpty)
            {
                cartridgeInfo.NetWeightMg = 0;
            }

        }
        /// <summary>
        /// Adds up channel weights from cartridges that are both enabled and authenticated. Initial
        /// weight is scaled up to the full cartridge count so that failed cartridges do not shrink
        /// the channel's nominal capacity.
        /// </summary>
        private void CopyUpdatedChannelGmInfo(ChannelInfo channelInfo)
        {
            int totalWeightMg = 0;
            int totalInitialWeightMg = 0;
            int numOfFailedCartridges = 0;

            // In MRW the intended channel layout is summed instead of the present one.
            var cartridgesInfo = IsInMrw ? channelInfo.IntendedChannelCartridgesInfo : channelInfo.ChannelCartridgesInfo;

            var numOfCartridges = cartridgesInfo.Count;
            foreach (ICartridgeInfo ci in cartridgesInfo)
            {
                if (ci.Enabled && ci.Authenticated)
                {
                    totalInitialWeightMg += ci.InitialWeightMg;
                    totalWeightMg += ci.NetWeightMg;
                }
                else
                {
                    ++numOfFailedCartridges;
                }
            }

            // Example: 4 cartridges, 1 failed, valid initial total 3000 mg gives 3000 * 4 / 3 =
            // 4000 mg. When every cartridge failed, including a channel with no cartridges, the
            // result is 0 and no division happens.
            channelInfo.InitialWeightMg = numOfFailedCartridges == numOfCartridges ? 0 : totalInitialWeightMg * numOfCartridges / (numOfCartridges - numOfFailedCartridges);
            channelInfo.TotalWeight = totalWeightMg;
            channelInfo.ExpectedMaterial = _parameterManager.GetMaterialById(channelInfo.LastSampledExpectedMaterial).LicenseName;
        }
        /// <summary>
        /// Converts the raw load-cell reading to milligrams with a per-cartridge linear
        /// calibration. It then removes the cartridge's own weight and leftover weight to get the
        /// net material weight.
        /// </summary>
        private void CalculateCurrentWeight(ICartridgeInfo cartridgeInfo)
        {
            var cartridge = cartridgeInfo.CartridgeIndex;
            if (cartridgeInfo.IsLoadCellDisconnected)
            {
                // A disconnected load cell gives 0 for both values rather than a value derived
                // from a stale reading.
                cartridgeInfo.CalculatedWeightMg = 0;
                cartridgeInfo.NetWeightMg = 0;
            }
            else
            {
                // Slope and offset are given in g, the calculated weight is in mg
                double cartridgeSlope = _cartridgesLoadCellSlope[cartridge] * 1000;
                // Example: slope 0.01 g and offset -50 g per count become 10 and -50000. A reading
                // of 20000 then gives 200000 - 50000 = 150000 mg, truncated to int.
                int cartridgeOffset = _cartridgesLoadCellOffset[cartridge] * 1000;
                cartridgeInfo.CalculatedWeightMg = (int)(cartridgeSlope * cartridgeInfo.LoadCellAtoD + cartridgeOffset);
                cartridgeInfo.NetWeightMg = cartridgeInfo.CalculatedWeightMg - cartridgeInfo.SelfWeightMg - cartridgeInfo.LeftoverWeightMg;
            }
        }
        /// <summary>
        /// Resets the cartridge to an unknown, absent, disabled and expired state while holding the
        /// lock on its material entry. It then notifies listeners and clears its pending
        /// consumption under the separate consumption lock.
        /// </summary>
        private void HandleCartridgeRemoved(int cartridge)
        {
            lock (_materials[cartridge])
            {
                ICartridgeInfo cartridgeInfo = _materials[cartridge].CartridgeInfo;

                cartridgeInfo.Id = -1;
                cartridgeInfo.BatchNumber = "Unknown";
                cartridgeInfo.SerialNumber = "Unknown";
                cartridgeInfo.ExpirationDate = System.DateTime.MinValue;
                cartridgeInfo.InitialWeightMg = 0;
                cartridgeInfo.ExtraWeightMg = 0;
                cartridgeInfo.LeftoverWeightMg = 0;
                cartridgeInfo.SelfWeightMg = 0;
                cartridgeInfo.WeightCounterMg = 0;
                cartridgeInfo.Active = false;
                cartridgeInfo.Present = false;
                cartridgeInfo.AuthenticationStatus = GmAuthenticationStatus.None;
                cartridgeInfo.Enabled = false;
                cartridgeInfo.LicenseName = "N/A";
                cartridgeInfo.IsExpired = true;
                // Id was just set to -1, so the configuration comes from the entry for id -1.
                _materials[cartridge].Configuration = MaterialParameterDataToConfiguration(_parameterManager.GetMaterialById(cartridgeInfo.Id));
                // With self and leftover weights now 0, a connected load cell's net weight equals
                // its calibrated reading.
                CalculateCurrentWeight(cartridgeInfo);

                // The event is raised inside the material lock, so handlers see the fully reset
                // state.
                CartridgeChanged.RaiseEvent(this, new CartridgeChangedEventArgs(GetMaterialForCartridge(cartridgeInfo.CartridgeIndex)));
            }

            lock (_cartridgeConsumptionLock)
            {
                // Consumption accumulated since the last update is dropped, so it is not charged
                // to the next cartridge placed in this bay.
                _mgSinceLastUpdate[cartridge] = 0;
            }
        }
        /// <summary>
        /// An out-of-range channel is reported as not replacing rather than throwing.
        /// </summary>
        private bool IsReplacingMaterialInChannel(int channel)
        {
            if (channel < 0 || channel >= _channelCount)
            {
                return false;
            }
            return IsInMrw && _channels[channel].IsInMiddleOfMaterialReplacement;
        }
        /// <summary>
        /// Each channel starts at Missing, so DetermineActiveCartridge always takes its reselection
        /// path here instead of keeping a previous choice. Results land in
        /// _activeCartridgeBeforeSet, and SetDetermineActiveCartridges is called once after every
        /// channel has been evaluated.
        /// </summary>
        public void RefreshActiveCartridges()
        {
            for (int i = 0; i < _channelCount; i++)
            {
                _activeCartridge[i] = ActiveCartridgeInChannel.Missing;

                if (CurrentBaySelectionMode == BaySelectionMode.Static)
                    DetermineActiveCartridgeForStaticBaySelectionMode(i);
                else
                    DetermineActiveCartridge(i, false);
            }
            SetDetermineActiveCartridges();
        }
        /// <summary>
        /// Callers must set _currentStaticBaySelectionTable before this runs, because the refresh
        /// indexes into that table. isKeepIndex keeps the counter so the cycle can resume at the
        /// same bay.
        /// </summary>
        private void StartStaticBaySelectionMode(bool isKeepIndex = false)
        {
            _activeBaySelectionMode = BaySelectionMode.Static;
            if (!isKeepIndex)
            {
                _staticBaySelectionModeCounter = 0;
            }

            Logger.Log(LogLevel.Debug, $"Start {nameof(CurrentBaySelectionMode)} = {CurrentBaySelectionMode}, {nameof(_activeBaySelectionMode)} = {_activeBaySelectionMode}, {nameof(_staticBaySelectionModeCounter)} = {_staticBaySelectionModeCounter}");
            RefreshActiveCartridges();
        }
        public void StartStaticAllBaySelectionMode()
        {
            // Every cartridge of each channel takes part in the static cycle, regardless of
            // working mode.
            _currentStaticBaySelectionTable = _machineConfiguration.AllCartridgesPerChannelList;
            StartStaticBaySelectionMode();
        }
        public void StartStaticCurrentPrintBaySelectionMode(bool isKeepIndex = false)
        {
            var targetMode = IsInMrw ? _mrwManager.IntendedWorkingMode : _workingMode;
            _currentStaticBaySelectionTable = _machineConfiguration.GetCartridgeListByMode(targetMode);
            // With no table for the mode, static mode is not entered and the previous selection
            // mode stays in effect.
            if (_currentStaticBaySelectionTable is null)
            {
                Logger.Log(LogLevel.Error, "_machineConfiguration.GetCartridgeListByMode for mode " + targetMode.ToString() + " is null. Cannot StartStaticCurrentPrintBaySelectionMode.");
            }
            else
            {
                // The MRW manager is switched before the refresh, so the MRW state is already in
                // static mode when active cartridges are recalculated.
                if (IsInMrw)
                {
                    _mrwManager.StartStaticBaySelectionMode();
                }
                StartStaticBaySelectionMode(isKeepIndex);
            }
        }
        /// <summary>
        /// Only acts in static mode. Moving the counter back to 0 selects the first bay in each
        /// channel's table on refresh.
        /// </summary>
        public void ResetCounterForStaticBaySelectionMode()
        {
            if (CurrentBaySelectionMode != BaySelectionMode.Static)
            {
                Logger.Log(LogLevel.Error, $"{nameof(CurrentBaySelectionMode)} = {CurrentBaySelectionMode} is not \"{BaySelectionMode.Static}\", {nameof(_activeBaySelectionMode)} = {_activeBaySelectionMode}. Ignore reset...");
            }
            else
            {
                _staticBaySelectionModeCounter = 0;
                Logger.Log(LogLevel.Debug, $"Reset {nameof(_staticBaySelectionModeCounter)} = {_staticBaySelectionModeCounter}");
                RefreshActiveCartridges();
            }
        }
        /// <summary>
        /// Returns false and changes nothing outside static mode. Otherwise it moves every channel
        /// to its next bay and refreshes; the counter wraps per channel by modulo.
        /// </summary>
        public bool NextCounterForStaticBaySelectionMode()
        {
            if (CurrentBaySelectionMode != BaySelectionMode.Static)
            {
                Logger.Log(LogLevel.Error, $"{nameof(CurrentBaySelectionMode)} = {CurrentBaySelectionMode} is not \"{BaySelectionMode.Static}\", {nameof(_activeBaySelectionMode)} = {_activeBaySelectionMode}.  Ignore...");
                return false;
            }
            else
            {
                _staticBaySelectionModeCounter++;
                Logger.Log(LogLevel.Debug, $"Set {nameof(_staticBaySelectionModeCounter)} = {_staticBaySelectionModeCounter}");
                RefreshActiveCartridges();
                return true;
            }
        }
        /// <summary>
        /// Flushing counters are cleared in both branches. When the mode is already None, the MRW
        /// manager is still told to exit, but the table, the counter and the active cartridges are
        /// left as they are.
        /// </summary>
        public void ExitBaySelectionMode(bool isKeepIndex = false)
        {
            if (_activeBaySelectionMode == BaySelectionMode.None)
            {
                Logger.Log(LogLevel.Debug, $"{nameof(_activeBaySelectionMode)} is already {_activeBaySelectionMode}. No change done.");
                if (IsInMrw)
                {
                    lock (_flushingCounterUpdateLock)
                    {
                        for (int c = 0; c < _channelCount; c++)
                        {
                            _currentFlushingWeightCycleCounterMg[c] = 0;
                        }
                    }
                    _mrwManager.ExitBaySelectionMode();
                }
            }
            else
            {
                lock (_flushingCounterUpdateLock)
                {
                    for (int c = 0; c < _channelCount; c++)
                    {
                        _currentFlushingWeightCycleCounterMg[c] = 0;
                    }
                }

                // The table is cleared after the mode is set to None, and the refresh then picks
                // cartridges by the enabled-state rules.
                _activeBaySelectionMode = BaySelectionMode.None;
                if (IsInMrw)
                {
                    _mrwManager.ExitBaySelectionMode();
                }
                if (!isKeepIndex)
                {
                    _staticBaySelectionModeCounter = 0;
                }

                _currentStaticBaySelectionTable = null;
                Logger.Log(LogLevel.Debug, $"Change {nameof(_activeBaySelectionMode)} to {_activeBaySelectionMode}, {nameof(_staticBaySelectionModeCounter)} = {_staticBaySelectionModeCounter}");
                RefreshActiveCartridges();
            }
        }
        /// <summary>
        /// Picks the bay for one channel from the static table by the shared counter, wrapping per
        /// channel. Example: counter 5 over a channel with 2 bays gives index 1. Only
        /// _activeCartridgeBeforeSet is written.
        /// </summary>
        private void DetermineActiveCartridgeForStaticBaySelectionMode(int channel)
        {
            if (_currentStaticBaySelectionTable is null)
            {
                Logger.Log(LogLevel.Error, "Current Static bay selection table is 'null'.");
                return;
            }
            // The channel index is checked against the table's size, which may differ from
            // _channelCount.
            if (channel < 0 || channel >= _currentStaticBaySelectionTable.Count)
            {
                Logger.Log(LogLevel.Error, $"Wrong channel index: {channel}!");
                return;
            }
            var bayIndex = _staticBaySelectionModeCounter % _currentStaticBaySelectionTable[channel].Count;
            _activeCartridgeBeforeSet[channel] = (ActiveCartridgeInChannel)_currentStaticBaySelectionTable[channel][bayIndex];
        }
        /// <summary>
        /// When isCartridge is true, the argument is a cartridge index and every channel using that
        /// cartridge is re-evaluated. Otherwise it is a single channel index. In the default mode,
        /// 0 enabled cartridges give Missing, 1 is chosen directly, and among several the current
        /// one is kept while still enabled; otherwise a dirtiest cartridge in transition is chosen,
        /// then the lightest.
        /// </summary>
        private void DetermineActiveCartridge(int cartridgeOrChannel, bool isCartridge)
        {
            // Static mode is driven only by DetermineActiveCartridgeForStaticBaySelectionMode, so
            // this method does nothing there.
            if (CurrentBaySelectionMode == BaySelectionMode.Static)
                return;

            var currentMode = IsInMrw ? _mrwManager.IntendedWorkingMode : _workingMode;

            List<List<CartridgeIndex>> listByCurrentMode = _machineConfiguration.GetCartridgeListByMode(currentMode);
            List<List<int>> reverseCartToChannelListByCurrentMode = _machineConfiguration.GetCartridgeToChannelsListByMode(currentMode);
            if (listByCurrentMode is null || reverseCartToChannelListByCurrentMode is null)
            {
                Logger.Log(LogLevel.Error, "_machineConfiguration.GetCartridgeListByMode or _machineConfiguration.GetCartridgeToChannelsListByMode for mode " + currentMode.ToString() + " is null");
                // Without tables, every channel in both arrays becomes Missing, not just the one
                // asked for.
                for (int i = 0; i < _activeCartridge.Count(); i++) _activeCartridge[i] = ActiveCartridgeInChannel.Missing;
                for (int i = 0; i < _activeCartridgeBeforeSet.Count(); i++) _activeCartridgeBeforeSet[i] = ActiveCartridgeInChannel.Missing;
                if (isCartridge) _materials[cartridgeOrChannel].CartridgeInfo.Active = false;
                Logger.Log(LogLevel.Debug, "DetermineActiveCartridges final values: " + string.Join(", ", _activeCartridgeBeforeSet));
            }
            else
            {
                var channelToLoop = new List<int>();
                if (!isCartridge)
                {
                    channelToLoop.Add(cartridgeOrChannel);
                }
                else
                {
                    // The cartridge is marked inactive, and each channel it feeds is reset to
                    // Missing so the selection below starts again from scratch.
                    _materials[cartridgeOrChannel].CartridgeInfo.Active = false;

                    foreach (var c in reverseCartToChannelListByCurrentMode[cartridgeOrChannel])
                    {
                        _activeCartridge[c] = ActiveCartridgeInChannel.Missing;
                        channelToLoop.Add(c);
                    }
                }

                foreach (int channel in channelToLoop)
                {
                    int curActiveCartridge = (int)_activeCartridge[channel];
                    IList<int> curEnabledCartridge = new List<int>();
                    // A channel in the middle of MRW material replacement follows its own bay
                    // selection mode instead of the manager's.
                    var activeBaySelectionMode = IsReplacingMaterialInChannel(channel)
                        ? _channels[channel].ActiveBaySelectionMode
                        : _activeBaySelectionMode;
                    foreach (CartridgeIndex c in listByCurrentMode[channel])
                    {
                        // Cartridges count as candidates only in mode None. Any other mode leaves
                        // the list empty, and the channel becomes Missing.
                        if (activeBaySelectionMode == BaySelectionMode.None)
                        {
                            Logger.Log(LogLevel.Debug, $"Determining channel: {channel} cartridgeIndex: {c} enabled={_materials[(int)c].CartridgeInfo.Enabled}");
                            if (_materials[(int)c].CartridgeInfo.Enabled)
                            {
                                curEnabledCartridge.Add((int)c);
                            }
                        }
                    }
                    Logger.Log(LogLevel.Debug, $"channel: {channel} , enabledCartridges : {string.Join(", ", curEnabledCartridge)}");

                    if (curEnabledCartridge.Count == 0)
                    {
                        curActiveCartridge = (int)ActiveCartridgeInChannel.Missing;
                        lock (_flushingCounterUpdateLock)
                        {
                            // Outside MRW, a channel with no enabled cartridge has its flushing
                            // counter cleared. The comparison to zero uses Equals7DigitPrecision
                            // rather than ==.
                            if (!IsInMrw && !_currentFlushingWeightCycleCounterMg[channel].Equals7DigitPrecision(0))
                            {
                                _currentFlushingWeightCycleCounterMg[channel] = 0;
                                Logger.Log(LogLevel.Debug, $"Flushing: reset currentFlushingWeightCycleCounterMg for channel {channel} to {_currentFlushingWeightCycleCounterMg[channel]} mg since no enabled active cartridge {curActiveCartridge} exists");
                            }
                        }
                    }
                    else if (curEnabledCartridge.Count == 1)
                    {
                        // The previous choice is kept so the flushing counter is restarted only
                        // when the cartridge changed or the counter was at zero, and a running
                        // cycle is not restarted.
                        int preProcessor = curActiveCartridge;
                        curActiveCartridge = curEnabledCartridge.First();
                        if (!IsInMrw)
                        {
                            lock (_flushingCounterUpdateLock)
                            {
                                if (IsInTransition(channel, curActiveCartridge))
                                {
                                    // The same rule as the single-cartridge case: restart the
                                    // transition flushing amount on a new cartridge or an empty
                                    // counter, otherwise leave the counter running.
                                    if (_currentFlushingWeightCycleCounterMg[channel].Equals7DigitPrecision(0) || preProcessor != curActiveCartridge)
                                    {
                                        _currentFlushingWeightCycleCounterMg[channel] = _flushingWeightMgInTransitionPerBayCycle;
                                        Logger.Log(LogLevel.Debug, $"Flushing: reset currentFlushingWeightCycleCounterMg for channel {channel} to {_currentFlushingWeightCycleCounterMg[channel]} mg");
                                    }
                                }
                                else if (!_currentFlushingWeightCycleCounterMg[channel].Equals7DigitPrecision(0))
                                {
                                    _currentFlushingWeightCycleCounterMg[channel] = 0;
                                    Logger.Log(LogLevel.Debug, $"Flushing: reset currentFlushingWeightCycleCounterMg for channel {channel} to {_currentFlushingWeightCycleCounterMg[channel]} mg since new active cartridge {curActiveCartridge} is not in transition");
                                }
                            }
                        }
                    }
                    else
                    {
                        // A new choice is needed when the channel has no real cartridge, is set to
                        // Manual, or its current cartridge is no longer enabled.
                        if ((curActiveCartridge == (int)ActiveCartridgeInChannel.Missing
                            || curActiveCartridge == (int)ActiveCartridgeInChannel.Manual) ||
                            !curEnabledCartridge.Contains(curActiveCartridge))
                        {
                            int preProcessor = curActiveCartridge;
                            // Outside MRW, the ref argument may be replaced by a dirtiest
                            // cartridge in transition when one is found. A false result falls
                            // through to the weight-based choice.
                            if (!IsInMrw && TryToFindDirtiestCartridgeInTransition(channel, curEnabledCartridge, ref curActiveCartridge))
                            {
                                Logger.Log(LogLevel.Debug, $"channel: {channel} , update DIRTIEST cartridge: {curActiveCartridge}");

                                lock (_flushingCounterUpdateLock)
                                {
                                    if (_currentFlushingWeightCycleCounterMg[channel].Equals7DigitPrecision(0) || preProcessor != curActiveCartridge)
                                    {
                                        _currentFlushingWeightCycleCounterMg[channel] = _flushingWeightMgInTransitionPerBayCycle;
                                        Logger.Log(LogLevel.Debug, $"Flushing: reset currentFlushingWeightCycleCounterMg for channel {channel} to {_currentFlushingWeightCycleCounterMg[channel]} mg");
                                    }
                                }
                            }
                            else
                            {
                                // If it could not find the dirtiest cartridge, update to the one with the lesser weight
                                int cartridgeWithLesserWeight = curEnabledCartridge.First();
                                // Example: enabled cartridges 2 and 5 with 800000 and 300000 mg
                                // choose 5. On equal weights, the first in list order is kept
                                // because the comparison is strict.
                                int netWeightOfCartridgeWithLesserWeight = _materials[curEnabledCartridge.First()].CartridgeInfo.NetWeightMg;
                                foreach (int c in curEnabledCartridge)
                                {
                                    if (_materials[c].CartridgeInfo.NetWeightMg < netWeightOfCartridgeWithLesserWeight)
                                    {
                                        netWeightOfCartridgeWithLesserWeight = _materials[c].CartridgeInfo.NetWeightMg;
                                        cartridgeWithLesserWeight = c;
                                    }
                                }
                                curActiveCartridge = cartridgeWithLesserWeight;
                                Logger.Log(LogLevel.Debug, $"channel: {channel} , update : {curActiveCartridge}");

                                lock (_flushingCounterUpdateLock)
                                {
                                    // The lightest-cartridge choice is not a transition, so any
                                    // leftover flushing amount for the channel is cleared.
                                    if (!_currentFlushingWeightCycleCounterMg[channel].Equals7DigitPrecision(0))
                                    {
                                        _currentFlushingWeightCycleCounterMg[channel] = 0;
                                        Logger.Log(LogLevel.Debug, $"Flushing: reset currentFlushingWeightCycleCounterMg for channel {channel} to {_currentFlushingWeightCycleCounterMg[channel]} mg since new active cartridge {curActiveCartridge} is not in transition");
                                    }
                                }
                            }
                        }
                        else if (!IsInMrw && _currentFlushingWeightCycleCounterMg[channel].Equals7DigitPrecision(0))
                        {
                            // Try updating current weight in case we turned on/off the machine in the middle of a cycle and the weight is still 0
                            if (TryToFindDirtiestCartridgeInTransition(channel, curEnabledCartridge, ref curActiveCartridge))
                            {
                                Logger.Log(LogLevel.Debug, $"channel: {channel} , update DIRTIEST cartridge: {curActiveCartridge}");
                                lock (_flushingCounterUpdateLock)
                                {
                                    _currentFlushingWeightCycleCounterMg[channel] = _flushingWeightMgInTransitionPerBayCycle;
                                    Logger.Log(LogLevel.Debug, $"Flushing: reset currentFlushingWeightCycleCounterMg for channel {channel} to {_currentFlushingWeightCycleCounterMg[channel]} mg");
                                }
                            }
                        }
                    }

                    // Only the pre-set array is written here; _activeCartridge is left as it is.
                    _activeCartridgeBeforeSet[channel] = (ActiveCartridgeInChannel)curActiveCartridge;
                }
                Logger.Log(LogLevel.Debug, "DetermineActiveCartridges final values: " + string.Join(", ", _activeCartridgeBeforeSet));
            }
        }
    }
}
