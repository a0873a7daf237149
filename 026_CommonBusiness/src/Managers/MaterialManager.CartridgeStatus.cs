/*
 * Runs the background loop that copies cartridge state from the printer's materials cabinet and
 * the cartridge-data wrapper into the manager's cartridge and channel models. From that state it
 * derives channel status, active cartridges and warnings. A pass starts when
 * _refreshCartridgesEvent is set by UpdateCartridgeUpdate. Each cartridge is read under a lock on
 * its firmware object, and insertion, removal and data changes are detected. Changed cartridges
 * then raise CartridgeChanged and mark the channels they feed, after which channel work runs in a
 * fixed order: active-cartridge selection, channel data and status, active virtual channels, the
 * warning checks, and compatible materials. The last sampled bay selection mode and MRW approval
 * are kept between passes so that a change in either triggers re-selection once.
 */
using Common.Business.Configuration;
using Common.Business.Constants;
using Common.Business.Helpers;
using Common.Business.Interfaces.Configuration;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Models;
using Common.Business.Interfaces.StateMachines;
using Common.Business.Interfaces.Wrappers;
using Common.Business.ManagersArgs;
using Common.Business.Models;
using Common.Hardware;
using Common.Hardware.Interfaces.Devices;
using Common.Hardware.Interfaces.MainBoard;
using Common.Hardware.Interfaces.Printer;
using Common.Hardware.Simulation.Interfaces;
using Common.Services;
using Common.Services.Errors;
using Common.Services.Interfaces;
using Common.UniLogger.Logging;
using Jaldetia.Common.Utilities.Events;
using Jaldetia.Common.Utilities.Interfaces;
using Jaldetia.Common.Utilities.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using IServiceProvider = Common.Services.Interfaces.IServiceProvider;

namespace Common.Business.Managers
{
    public partial class MaterialManager : ManagerBase,
        IMaterialManager
    {
        /// <summary>
        /// Inner thread function.
        /// Update the material manager private members using the printer private members.
        /// </summary>
        private void CartridgeStatusLoop()
        {
            // The outer loop wraps the try block. After an exception is caught and logged, the
            // inner loop starts again, as long as _cancellationTokenSource is non-null and not
            // cancelled. A failing pass therefore ends that pass but not the thread.
            while (_cancellationTokenSource != null && !_cancellationTokenSource.IsCancellationRequested)
            try
            {
                while (_cancellationTokenSource != null && !_cancellationTokenSource.IsCancellationRequested)
                {
                    // Blocks until UpdateCartridgeUpdate sets the event. Cancellation is checked
                    // again after waking, so no pass runs if cancellation was requested while
                    // waiting.
                    _refreshCartridgesEvent.WaitOne();
                    if (_cancellationTokenSource.IsCancellationRequested)
                        break;
                    // Sampled once per pass. While in MRW, the MRW manager's values replace the
                    // manager's own, here and for the working mode below. These are compared with
                    // _lastSampledBaySelectionMode and _lastSampledMrwSelectionApproved later in
                    // the pass.
                    BaySelectionMode currentBaySelectionMode = IsInMrw ? _mrwManager.ActiveBaySelectionMode : _activeBaySelectionMode;
                    bool isMrwApproved = IsMrwApproved;


                    // Set when a cartridge's authentication status moves out of None or
                    // NotAuthenticated, or when any channel's expected material changes. It
                    // decides whether UpdateCompatibleMaterials runs at the end of the pass.
                    bool isChangeCartridgeReflectOnChannels = false;

                    // Per-channel sum of the net weights of enabled cartridges mapped to that
                    // channel. It is rebuilt from zero on every pass and handed to
                    // DetermineActiveChannels.
                    float[] channelNetWeightMg = Enumerable.Repeat(element: 0.0f, count: _channelCount).ToArray();

                    var workingMode = IsInMrw ? _mrwManager.IntendedWorkingMode : _workingMode;
                    // Maps each cartridge index to the list of channels it feeds in this working
                    // mode. When it is null the pass still runs: expected material names become
                    // Unknown, and each step that needs the map is skipped.
                    var cartridgeToChannelsListByMode = _machineConfiguration.GetCartridgeToChannelsListByMode(workingMode);
                    if (cartridgeToChannelsListByMode == null)
                    {
                        Logger.Log(LogLevel.Error, $"_machineConfiguration.GetCartridgeToChannelsListByMode for mode {workingMode} is null");
                    }
                    // Array to hold the information which channels changed due to cartridge inserted/removed
                    bool[] wasChangeChannel = Enumerable.Repeat(element: false, count: _channelCount).ToArray();

                    // Array to hold the information which materials are present in the
                    // cartridge, whose fields were changed (to notify about the inserted
                    // material).
                    bool[] didCartridgeInfoChanged = Enumerable.Repeat(element: false, count: _cartridgeCount).ToArray();

                    #region update expected material information
                    // Expected material ids are computed for every channel before the cartridge
                    // loop, so that loop can see which channels changed since the last pass.
                    // LastSampledExpectedMaterial is only updated after the cartridge loop has
                    // finished.
                    int[] newExpectedMaterialIds = new int[_channelCount];

                    bool[] expectedMaterialsChangedChannel = new bool[_channelCount];

                    for (int channel = 0; channel < _channelCount; channel++)
                    {
                        newExpectedMaterialIds[channel] = GetExpectedMaterialId(channel);
                        expectedMaterialsChangedChannel[channel] = _channels[channel].LastSampledExpectedMaterial != newExpectedMaterialIds[channel];
                    }

                    #endregion
                    #region update cartridges status information

                    for (int cartridge = 0; cartridge < _cartridgeCount; cartridge++)
                    {
                        // Read before the lock is taken. The wrapper is read again for
                        // HandleExistingCartridgeInfo after the lock is released.
                        var gmCartridgeData = _gmApiWrapper.CartridgeLevelData(cartridge);
                        var localCartridge = _materials[cartridge].CartridgeInfo;
                        var cartridgeErrorStatus = CartridgeErrorStatus.None;

                        var fwCartridge = _printer.MaterialsCabinet[cartridge];
                        bool isCartridgeRemoved = false;
                        bool isCartridgeInserted = false;


                        lock (fwCartridge)      // lock is needed, because we fetch multiple field that we don't want other
                                                // threads will update while we get them one by one
                        {
                            localCartridge.CartridgeIndex = fwCartridge.CartridgeIndex;
                            localCartridge.LastLoadcellUpdate = fwCartridge.LastUpdate;

                            // If the current value is outside the range around the firmware value,
                            // take the firmware value.
                            var fwCartridgeLoadCellAtoD = fwCartridge.LoadCellAtoD;
                            // Rounds the firmware reading down to a multiple of 4 and accepts
                            // local values from there up to 4 above it, inclusive. Example:
                            // firmware 1001 gives the range 1000..1004, so a local 1003 is kept,
                            // while 998 or 1005 is replaced by 1001 and marks the cartridge
                            // changed. Differences inside that band do not trigger a refresh.
                            uint fwCartridgeLoadCellAtoDLowRange = (fwCartridgeLoadCellAtoD / 4) * 4;
                            uint fwCartridgeLoadCellAtoDHighRange = ((fwCartridgeLoadCellAtoD / 4) + 1) * 4;
                            bool isLoadCellValueInvalid = (localCartridge.LoadCellAtoD < fwCartridgeLoadCellAtoDLowRange) ||
                                                          (localCartridge.LoadCellAtoD > fwCartridgeLoadCellAtoDHighRange);
                            if (isLoadCellValueInvalid)
                            {
                                Logger.Log(LogLevel.Debug, $"cartridgeIndex:{cartridge}: Enabled={localCartridge.Enabled} localCartridge.LoadCellAtoD = {localCartridge.LoadCellAtoD}, updatedFwCartridge.LoadCellAtoD = {fwCartridge.LoadCellAtoD}");
                                localCartridge.LoadCellAtoD = fwCartridge.LoadCellAtoD;

                                didCartridgeInfoChanged[cartridge] = true;
                            }

                            // The calibration check runs only when the load cell is connected, so
                            // a disconnected cartridge gets LoadCellDisconnected but not
                            // InvalidSlope on this pass. Both helpers disable the cartridge on
                            // failure; neither re-enables it.
                            if (!IsCartridgeLoadCellDisconnected(cartridge, ref cartridgeErrorStatus))
                                CheckCartridgeCalibration(cartridge, ref cartridgeErrorStatus);

                            if (cartridgeToChannelsListByMode == null)
                            {
                                Logger.Log(LogLevel.Error, $"No channel index found for cartridge {cartridge}. Use 'Unknown' expected material name.");
                                // Without a mapping the name can't be taken from a channel, so
                                // every cartridge gets Unknown on this pass.
                                localCartridge.ExpectedMaterial = "Unknown";
                            }
                            else
                            {
                                // NOTE:  'cartridgeToChannelsListByMode' can has more than one channel in a channel list.
                                //        each channel in a channel list has the same expected material (because each
                                //        expected material is defined as function of cartridge - indpendetly of the
                                //        channel).
                                //        We can take the first channel in the channels list
                                //        to get the expected material name.
                                int firstChannel = cartridgeToChannelsListByMode[cartridge].First();
                                // Rejects a mapping that points outside the channel range. The
                                // list itself must be non-empty, since First() throws on an empty
                                // list, and the catch would then end the pass.
                                if (firstChannel < 0 || firstChannel >= newExpectedMaterialIds.Length)
                                {
                                    Logger.Log(LogLevel.Error, $"Wrong channel index {firstChannel} for cartridge {cartridge}. Use 'Unknown' expected material name.");
                                    localCartridge.ExpectedMaterial = "Unknown";
                                }
                                else
                                    localCartridge.ExpectedMaterial = _parameterManager.GetMaterialById(newExpectedMaterialIds[firstChannel]).LicenseName;
                            }

                            // checks removed cartridge events
                            if (fwCartridge.InPlace == false)
                            {
                                // NotInPlace is recorded only when no load-cell or slope error was
                                // found on this pass, so those errors take precedence in the
                                // stored status.
                                if (cartridgeErrorStatus == CartridgeErrorStatus.None)
                                {
                                    cartridgeErrorStatus = CartridgeErrorStatus.NotInPlace;
                                    localCartridge.CartridgeStatus = cartridgeErrorStatus;
                                }
                                // Clears the wrapper's data for this slot whenever the cartridge
                                // is out but still has a non-None authentication status locally.
                                if (localCartridge.AuthenticationStatus != GmAuthenticationStatus.None)
                                    _gmApiWrapper.ClearCartridge(cartridge);

                                // Present still true means the cartridge was there on the last
                                // pass, so this is the removal transition. It is handled once,
                                // because Present is set to false right after.
                                if (localCartridge.Present)
                                {
                                    _lastCartridgeManipulaionOccurance = DateTime.Now;
                                    Logger.Log(LogLevel.Info, $"Cartridge removed from cartridge = {cartridge}");
                                    UnifiedLogger.Log(LogLevel.Info, $"Cartridge removed from cartridge {cartridge}]");
                                    _maintenanceDataManager.AddCartridgeRecord(MaintenanceDbStatus.CartridgeRemoved, localCartridge);
                                    HandleCartridgeRemoved(cartridge); // it also clears channel
                                    didCartridgeInfoChanged[cartridge] = true;
                                }

                                // Update "present" property.
                                localCartridge.Present = fwCartridge.InPlace;
                            }
                            else // cartridge present
                            {

                                // Authentication is requested while the wrapper reports None for
                                // this slot, so the request can repeat on each pass until that
                                // status changes.
                                if (gmCartridgeData.AuthenticationStatus == GmAuthenticationStatus.None)
                                    MaterialsGetCartridgeAuthenticate(cartridge);

                                // Insertion transition: Present was false on the last pass.
                                // isCartridgeInserted forces a data refresh below even when the
                                // wrapper data matches the local copy.
                                if (!localCartridge.Present)
                                {
                                    _lastCartridgeManipulaionOccurance = DateTime.Now;
                                    Logger.Log(LogLevel.Info, $"Cartridge inserted in cartridge = {cartridge}");
                                    isCartridgeInserted = true;
                                }

                                // True when the local status was None or NotAuthenticated and the
                                // wrapper now reports any other status. In that case, after the
                                // refresh, the cartridge gets a CartridgeInserted maintenance
                                // record and its cartridge and material data are printed.
                                isCartridgeRemoved = ((localCartridge.AuthenticationStatus == GmAuthenticationStatus.None ||
                                                     localCartridge.AuthenticationStatus == GmAuthenticationStatus.NotAuthenticated) &&
                                                     (gmCartridgeData.AuthenticationStatus != GmAuthenticationStatus.None &&
                                                      gmCartridgeData.AuthenticationStatus != GmAuthenticationStatus.NotAuthenticated));
                                
                                // Present becomes true here, so the insertion branch above fires
                                // only on the first pass after insertion.
                                localCartridge.Present = fwCartridge.InPlace;
                                // Accumulated across all cartridges of the pass, so a single
                                // transition is enough to run UpdateCompatibleMaterials.
                                isChangeCartridgeReflectOnChannels |= isCartridgeRemoved;  //if state was not none then it will change the status of the channel   

                                //check if local cartridge information needs to be updated
                                var updateCartridgeInfo = false;
                                if (cartridgeToChannelsListByMode != null)
                                {
                                    // A cartridge is refreshed when any channel it feeds got a new
                                    // expected material. UpdateCartridgeData then runs for it even
                                    // if the wrapper data is unchanged.
                                    if (cartridgeToChannelsListByMode[cartridge].Any(channel => expectedMaterialsChangedChannel[channel]))
                                    {
                                        updateCartridgeInfo = true;
                                    }
                                }
                                // Refreshes when forced (expected material changed, just inserted,
                                // or just calibrated) or when any wrapper field differs from the
                                // local copy. An out-of-band load-cell value found above also
                                // counts as a difference.
                                if (gmCartridgeData != null && ((updateCartridgeInfo || isCartridgeInserted || _cartridgeJustCalibrated[cartridge]) ||
                                    (gmCartridgeData.AuthenticationStatus != localCartridge.AuthenticationStatus || isLoadCellValueInvalid ||
                                    gmCartridgeData.WeightCounter != localCartridge.WeightCounterMg || gmCartridgeData.MaterialId != localCartridge.Id ||
                                    gmCartridgeData.BatchNumber != localCartridge.BatchNumber || gmCartridgeData.SerialNumber != localCartridge.SerialNumber ||
                                    gmCartridgeData.ExpirationDate != localCartridge.ExpirationDate || gmCartridgeData.InitialWeight != localCartridge.InitialWeightMg ||
                                    gmCartridgeData.ExtraWeight != localCartridge.ExtraWeightMg || gmCartridgeData.LeftoverWeight != localCartridge.LeftoverWeightMg ||
                                    gmCartridgeData.SelfWeight != localCartridge.SelfWeightMg)))
                                {

                                    // The status is passed by ref, so changes made here carry into
                                    // HandleExistingCartridgeInfo after the lock.
                                    UpdateCartridgeData(cartridge, gmCartridgeData, ref cartridgeErrorStatus);
                                    if (isCartridgeRemoved)
                                    {
                                        _maintenanceDataManager.AddCartridgeRecord(MaintenanceDbStatus.CartridgeInserted, localCartridge);
                                        PrintCartridgeData(cartridge);
                                        PrintMaterialData(cartridge);
                                    }
                                    didCartridgeInfoChanged[cartridge] = true;
                                    // The calibration flag is cleared once the forced refresh has
                                    // run, so it does not force another refresh on later passes.
                                    _cartridgeJustCalibrated[cartridge] = false;
                                }
                            }
                        }
                        // Runs for every cartridge, present or not, outside the lock. It uses a
                        // fresh read of the wrapper data and the isCartridgeRemoved result from
                        // above.
                        HandleExistingCartridgeInfo(_materials[cartridge].CartridgeInfo, _gmApiWrapper.CartridgeLevelData(cartridge), isCartridgeRemoved, ref cartridgeErrorStatus);
                        #region cartridge refill timeout
                        // FillingTimeoutDetected acts as a one-shot signal: the cartridge is
                        // marked suspicious, given status Disabled and disabled. The flag is then
                        // reset, so this handling is not repeated on the next pass.
                        if (_materials[cartridge].CartridgeInfo.FillingTimeoutDetected)
                        {
                            Logger.Log(LogLevel.Info, $"Cartridge {cartridge} is suspicious, CartridgeStatus - Disabled!");
                            _materials[cartridge].CartridgeInfo.IsSuspicious = true;
                            cartridgeErrorStatus = CartridgeErrorStatus.Disabled;
                            _materials[cartridge].CartridgeInfo.CartridgeStatus = cartridgeErrorStatus;
                            _materials[cartridge].CartridgeInfo.Enabled = false;
                            _materials[cartridge].CartridgeInfo.FillingTimeoutDetected = false;
                            
                            didCartridgeInfoChanged[cartridge] = true;
                        }
                        #endregion
                        // Consumption is not updated while firmware is loading or the printer is
                        // in error. The same printer-status gate applies to the combined channel
                        // error checks further down.
                        if (_printer.Status != PrinterStatus.LoadingFirmware && _printer.Status != PrinterStatus.Error)
                        {
                            UpdateCartridgeConsumption(cartridge);
                        }

                        // Only enabled cartridges add weight. A cartridge mapped to several
                        // channels adds its full net weight to each one. Example: 500000 mg mapped
                        // to channels 2 and 3 adds 500000 to both sums.
                        if (cartridgeToChannelsListByMode != null &&localCartridge.Enabled)
                        {
                            cartridgeToChannelsListByMode[cartridge].ForEach(channel =>
                            {
                                channelNetWeightMg[channel] += _materials[cartridge].CartridgeInfo.NetWeightMg;
                            });
                        }
                    }
                    #endregion
                    // Events are raised only after all cartridges are processed, so handlers see
                    // the whole cabinet as updated by this pass.
                    for (int cartridge = 0; cartridge < _cartridgeCount; cartridge++)
                    {
                        if (didCartridgeInfoChanged[cartridge])
                        {
                            CartridgeChanged.RaiseEvent(this, new CartridgeChangedEventArgs(GetMaterialForCartridge(cartridge)));

                            if (cartridgeToChannelsListByMode != null)
                            {
                                cartridgeToChannelsListByMode[cartridge].ForEach(channel =>
                                {
                                    wasChangeChannel[channel] = true;
                                });
                            }
                        }

                    }

                    // A channel gets a new active cartridge when one of these changed since the
                    // last pass: a cartridge that feeds it, the bay selection mode, or MRW
                    // approval. A pending recalculation request does the same.
                    for (int channel = 0; channel < _channelCount; channel++)
                    {
                        // Expected-material changes are folded in here, because the cartridge loop
                        // only accumulated authentication transitions.
                        isChangeCartridgeReflectOnChannels |= expectedMaterialsChangedChannel[channel];
                        if (expectedMaterialsChangedChannel[channel])//we can store it without try because only one thread stores for each channel
                            _channels[channel].LastSampledExpectedMaterial = newExpectedMaterialIds[channel];

                        // Because of short-circuit evaluation, the recalculation event is polled
                        // without blocking only when the other conditions are false. A pending
                        // request can therefore stay set for a later pass. The Undefined test uses
                        // the CurrentBaySelectionMode property, not the sampled local.
                        if ((wasChangeChannel[channel] ||                                                  // case of cartridge information changed
                            _lastSampledBaySelectionMode != currentBaySelectionMode ||                    // case of selection mode changed
                            isMrwApproved != _lastSampledMrwSelectionApproved ||
                            _recalculateActiveCartridgeNeededEvent[channel].WaitOne(0))                   // case of recalculation requested
                            && CurrentBaySelectionMode != BaySelectionMode.Undefined)
                        {
                            DetermineActiveCartridge(channel, false);
                        }

                    }
                    // Runs on every pass while the mode is defined, whether or not any channel was
                    // re-evaluated above.
                    if (CurrentBaySelectionMode!= BaySelectionMode.Undefined)
                        SetDetermineActiveCartridges();


                    //update channel status
                    for (int channel = 0; channel < _channelCount; channel++)
                    {
                        if (_printer.Status != PrinterStatus.LoadingFirmware && _printer.Status != PrinterStatus.Error)
                        {
                            CheckCombinedChannelErrors(channel);
                        }

                        // Channel data is rebuilt only for channels fed by a changed cartridge,
                        // and before UpdateChannelStatus reads that channel's cartridge lists.
                        if (wasChangeChannel[channel])
                        {
                            UpdateChannelData(channel);
                        }

                        UpdateChannelStatus(channel);
                    }

                    // Stored after the channel loop, so a mode or approval change triggers
                    // re-selection on this pass only.
                    _lastSampledBaySelectionMode = currentBaySelectionMode;
                    _lastSampledMrwSelectionApproved = isMrwApproved;

                    var channelInTransitionCounterMg = GetChannelInTransitionCounterMgForEnabledCartridgesPerChannel();
                    // Returns whether the set of active channels changed; only then are the
                    // cartridges' ActiveChannel flags recomputed.
                    bool isActiveChanelChanged = _virtualChannelConfiguration.DetermineActiveChannels(channelNetWeightMg, channelInTransitionCounterMg, GetChannelsStatuses());

                    //if anything changed in channels all virtual partners should update their active state
                    if (isActiveChanelChanged) 
                        UpdateActiveChannelInCartridges();

                    // These checks run on every pass regardless of what changed, and after channel
                    // statuses are current.
                    CheckUndefinedChannels();
                    UpdateAllChannelInTransitionWarnings();
                    CheckAllExpectedMaterialCleanser();
                    CheckAlmostExpiredCartridgesWarning();
                    UpdateMaterialAmountForWizard();
                    UpdateMaterialsPreconditionsMask();

                    // The request flag is cleared before updating, so a request set during
                    // UpdateCompatibleMaterials stays pending for the next pass.
                    if (isChangeCartridgeReflectOnChannels || IsUpdateCompatibleMaterialsNeeded)
                    {
                        IsUpdateCompatibleMaterialsNeeded = false;
                        UpdateCompatibleMaterials();
                    }
                }
            }
            catch (Exception e)
            {
                // Only the message and stack trace are logged. The outer loop then waits for the
                // next refresh.
                Logger.Log(LogLevel.Error, "Exception thrown: " + e.Message + ")");
                Logger.Log(LogLevel.Error, "Stack Trace: " + e.StackTrace + ")");
            }
        }

        /// <summary>
        /// Snapshot of each channel's CurrentChannelStatus, indexed by channel, for
        /// DetermineActiveChannels.
        /// </summary>
        private ChannelErrorStatus[] GetChannelsStatuses()
        {
            ChannelErrorStatus[] channelsErrors = new ChannelErrorStatus[_channelCount];
            for (int channel = 0; channel < _channelCount; channel++)
            {
                channelsErrors[channel] = _channels[channel].CurrentChannelStatus;
            }
            return channelsErrors;
        }

        /// <summary>
        /// Sets a cartridge's ActiveChannel to true when any channel it feeds is active. The map is
        /// read again for the current working mode; if it is null, every material's flag is
        /// cleared.
        /// </summary>
        private void UpdateActiveChannelInCartridges()
        {
            var workingMode = IsInMrw ? _mrwManager.IntendedWorkingMode : _workingMode;
            var cartridgeToChannelsListByMode = _machineConfiguration.GetCartridgeToChannelsListByMode(workingMode);

            if (cartridgeToChannelsListByMode == null)
            {
                Logger.Log(LogLevel.Error, $"_machineConfiguration.GetCartridgeToChannelsListByMode for mode {workingMode} is null");
                for (int i = 0; i < _materials.Count(); i++)
                {
                    _materials[i].CartridgeInfo.ActiveChannel = false;
                }
            }
            else
            {
                var activeChannels = GetActiveChannels();
                for (int cartridge = 0; cartridge < _cartridgeCount; cartridge++)
                {
                    if (cartridgeToChannelsListByMode[cartridge].Any(channel => activeChannels[channel]))
                    {
                        _materials[cartridge].CartridgeInfo.ActiveChannel = true;
                    }
                    else
                    {
                        _materials[cartridge].CartridgeInfo.ActiveChannel = false;
                    }
                }
            }
        }

        /// <summary>
        /// Raises an undefined-channels alert for the first channel whose MRW state is MrwDisabled,
        /// NoMrwPossible, UnapprovedMrw or DjMode, and returns without clearing. The warning is
        /// cleared when no channel matches or while in MRW.
        /// </summary>
        private void CheckUndefinedChannels()
        {
            if (!IsInMrw)
            {
                for (int channel = 0; channel < _channelCount; channel++)
                {
                    if ((_channels[channel].MrwStatus.CurrentMrwState == MrwState.MrwDisabled ||
                         _channels[channel].MrwStatus.CurrentMrwState == MrwState.NoMrwPossible ||
                         _channels[channel].MrwStatus.CurrentMrwState == MrwState.UnapprovedMrw) || _channels[channel].MrwStatus.CurrentMrwState == MrwState.DjMode)
                    {
                        // The error code is used only when two things hold: the printer status is
                        // none of Ready, Standby, Error or LoadingFirmware, and the application is
                        // in neither Maintenance nor Printing. Otherwise the warning code is
                        // raised. This method clears only the warning code.
                        var code = _printer.Status != PrinterStatus.Ready && _printer.Status != PrinterStatus.Standby &&
                                   _printer.Status != PrinterStatus.Error && _printer.Status != PrinterStatus.LoadingFirmware &&
                                   StateMachine?.State != ApplicationState.Maintenance && StateMachine?.State != ApplicationState.Printing
                            ? CycloneErrorsAlerts.UndefinedChannelsInSystem.Code
                            : CycloneErrorsAlerts.UndefinedChannelsInSystemWarning.Code;
                        RaiseErrorEvent(code);
                        return;
                    }
                }
            }

            _errorManager?.ClearWarningAlert(CycloneErrorsAlerts.UndefinedChannelsInSystemWarning.Code);
        }

        /// <summary>
        /// Raises the warning while AllExpectedCleansers is true and clears it otherwise, on every
        /// pass.
        /// </summary>
        private void CheckAllExpectedMaterialCleanser()
        {
            if (AllExpectedCleansers)
            {
                RaiseErrorEvent(CycloneErrorsAlerts.AllExpectedMaterialsCleanserWarning.Code);
            }
            else
                _errorManager?.ClearWarningAlert(CycloneErrorsAlerts.AllExpectedMaterialsCleanserWarning.Code);
        }

        /// <summary>
        /// For each cartridge: warns when an authenticated cartridge not already flagged Expired or
        /// InvalidLeftoverWeight is close to expiry; otherwise clears that cartridge's warning. The
        /// test is whether now plus the threshold in hours is later than the expiration date plus
        /// one day. Example: a threshold of 48 and an ExpirationDate of midnight on day D warn from
        /// midnight on day D-1.
        /// </summary>
        private void CheckAlmostExpiredCartridgesWarning()
        {
            for (int cartridge = 0; cartridge < _cartridgeCount; cartridge++)
            {
                if (_materials[cartridge].CartridgeInfo.AuthenticationStatus == GmAuthenticationStatus.Authenticated &&
                    !_materials[cartridge].CartridgeInfo.CartridgeStatus.HasFlag(CartridgeErrorStatus.Expired) &&
                    !_materials[cartridge].CartridgeInfo.CartridgeStatus.HasFlag(CartridgeErrorStatus.InvalidLeftoverWeight) &&
                    DateTime.Now.AddHours(_cartridgeAlmostExpiredWarningThreshold).CompareTo(_materials[cartridge].CartridgeInfo.ExpirationDate.AddDays(1)) > 0)
                    RaiseErrorEvent(_machineConfiguration.CartridgeAlmostExpiredWarning[cartridge].Code);
                else
                    _errorManager?.ClearWarningAlert(_machineConfiguration.CartridgeAlmostExpiredWarning[cartridge].Code);
            }
        }

        /// <summary>
        /// Channel status is the lowest ChannelErrorStatus value among its cartridges, starting
        /// from the first one. A channel with no cartridges gets NoCartridgesMount. In MRW the
        /// intended cartridge list is used instead of the current one.
        /// </summary>
        private void UpdateChannelStatus(int channel)
        {
            var cartridges = IsInMrw ? _channels[channel].IntendedChannelCartridgesInfo : _channels[channel].ChannelCartridgesInfo;
            if (cartridges.Count > 0)
                _channels[channel].CurrentChannelStatus = StatusHelper.GetChannelErrorStatus(cartridges[0].CartridgeStatus);
            else
                _channels[channel].CurrentChannelStatus = ChannelErrorStatus.NoCartridgesMount;

            // Afterwards, a Warning status is lowered to None when TotalWeight exceeds the
            // minimum-weight parameter times 1000. Example: a parameter of 200 gives 200000.
            foreach (ICartridgeInfo cartridgeInfo in cartridges)
            {
                if (StatusHelper.GetChannelErrorStatus(cartridgeInfo.CartridgeStatus) < _channels[channel].CurrentChannelStatus)
                    _channels[channel].CurrentChannelStatus = StatusHelper.GetChannelErrorStatus(cartridgeInfo.CartridgeStatus);
            }
            // clear the warning if total weight in channel is above the minimum weight (in a case of Firmware has reported weights are ok).
            if (_channels[channel].CurrentChannelStatus == ChannelErrorStatus.Warning &&
                _channels[channel].TotalWeight > (_parameterManager.GetIntegerValue(ParameterIDs.CHANNEL_MINIMUM_WEIGHT_IN_GRAMS) * 1000))
                _channels[channel].CurrentChannelStatus = ChannelErrorStatus.None;
        }

        /// <summary>
        /// Wakes CartridgeStatusLoop from its wait at the top of a pass.
        /// </summary>
        public override void UpdateCartridgeUpdate()
        {
            _refreshCartridgesEvent.Set();
        }

        /// <summary>
        /// Queues OnUpdateIsMaterialsCabinetInitialized on the manager's executor instead of
        /// running it on the caller's thread.
        /// </summary>
        public override void UpdateOnHeadboardInfo()
        {
            _managerExecuter.AddEventToQueue(0,
                ManagerArgsBase.NoArgs,
                args => OnUpdateIsMaterialsCabinetInitialized(args));
        }
        /// <summary>
        /// Logs a dump of each cartridge's wrapper-reported data. It runs only when both simulation
        /// flags are true, and only once, because _materialsWrapperTested stays true afterwards.
        /// </summary>
        private void OnUpdateIsMaterialsCabinetInitialized(ManagerArgsBase args) {
            if (SimulatedApiWrapper && _gmApiWrapper.IsSimulated && !_materialsWrapperTested) {
                for (int cartridge = 0; cartridge < _cartridgeCount; cartridge++) {
                    bool present = IsCartridgePresent(cartridge);
                    GmAuthenticationStatus authenticationStatus = MaterialsGetAuthenticationStatus(cartridge);
                    string serialNumber = MaterialsGetSerialNumber(cartridge);
                    uint loadCellAtoDValue = MaterialsGetLoadCellAtoDValue(cartridge);
                    double currWt1 = MaterialsGetCurrentWeightMilligrams(cartridge);
                    int initWt = MaterialsGetInitialWeightMilligrams(cartridge);
                    int extraWt = MaterialsGetExtraWeightMilligrams(cartridge);
                    DateTime expiration = MaterialsGetExpirationDate(cartridge);
                    string batch = MaterialsGetBatchNumber(cartridge);
                    int matID = MaterialsGetMaterialId(cartridge);

                    Logger.Log(LogLevel.Info,
                    $"Cartridge (in cartridge: {cartridge}):\n" +
                         $"   Present:             {present.ToString()}\n" +
                         $"   Authenticated:       {authenticationStatus.ToString()}\n" +
                         $"   SerialNumber:        {serialNumber}\n" +
                         $"   InitialWeight:       {initWt}\n" +
                         $"   ExtraWeight:         {extraWt}\n" +
                         $"   LoadCellA2D:         {loadCellAtoDValue}\n" +
                         $"   CurrentWeight1:      {currWt1}\n" +
                         $"   ExpirationDate:      {expiration.ToShortDateString()}\n" +
                         $"   BatchNumber:         {batch}\n" +
                         $"   MaterialID:          {matID}\n"
                    );
                }
                _materialsWrapperTested = true;
            }
        }
        /// <summary>
        /// Below the threshold, the cartridge gets LoadCellDisconnected in both the caller's status
        /// and the stored status, and is disabled. Otherwise only the caller's status bit and
        /// IsLoadCellDisconnected are cleared; the stored status and Enabled are left unchanged.
        /// </summary>
        private bool IsCartridgeLoadCellDisconnected(int cartridgeIndex, ref CartridgeErrorStatus cartridgeErrorStatus)
        {
            if (_materials[cartridgeIndex].CartridgeInfo.LoadCellAtoD < _loadCellDisconnectedThresholdA2D)
            {
                Logger.Log(LogLevel.Debug, $"Cartridge Load Cell Disconnected: cartridgeIndex:{cartridgeIndex}: LoadCellAtoD = {_materials[cartridgeIndex].CartridgeInfo.LoadCellAtoD} < threshold = {_loadCellDisconnectedThresholdA2D}.");
                cartridgeErrorStatus |= CartridgeErrorStatus.LoadCellDisconnected;
                _materials[cartridgeIndex].CartridgeInfo.CartridgeStatus = cartridgeErrorStatus;
                _materials[cartridgeIndex].CartridgeInfo.IsLoadCellDisconnected = true;
                _materials[cartridgeIndex].CartridgeInfo.Enabled = false;
                return true;
            }
            else
            {
                cartridgeErrorStatus &= ~CartridgeErrorStatus.LoadCellDisconnected;
                _materials[cartridgeIndex].CartridgeInfo.IsLoadCellDisconnected = false;
                return false;
            }
        }
        /// <summary>
        /// The slope must lie strictly between this cartridge's min and max, so a value equal to
        /// either bound is invalid. On failure the cartridge is marked uncalibrated and disabled.
        /// On success the InvalidSlope bit is cleared only in the caller's status.
        /// </summary>
        private void CheckCartridgeCalibration(int cartridgeIndex, ref CartridgeErrorStatus cartridgeErrorStatus)
        {
            var localCartridge = _materials[cartridgeIndex].CartridgeInfo;
            if (_cartridgesLoadCellSlope[cartridgeIndex] > _cartridgesLoadCellSlopeMin[cartridgeIndex] &&
                _cartridgesLoadCellSlope[cartridgeIndex] < _cartridgesLoadCellSlopeMax[cartridgeIndex])
            {
                cartridgeErrorStatus &= ~CartridgeErrorStatus.InvalidSlope;
                localCartridge.IsCalibrated = true;
            }
            else
            {
                cartridgeErrorStatus |= CartridgeErrorStatus.InvalidSlope;
                localCartridge.CartridgeStatus = cartridgeErrorStatus;
                localCartridge.IsCalibrated = false;
                localCartridge.Enabled = false;
            }
        }
        /// <summary>
        /// SimulatedApiWrapper tracks whether the main board device is a simulated one. The
        /// property-changed event is raised only when that value changes.
        /// </summary>
        public override void PrinterUpdateMainBoard()
        {
            bool prevWrapperIsSimulated = SimulatedApiWrapper;
            SimulatedApiWrapper = _printer.MainBoard.MainBoardDevice is ISimulatedMainBoardDevice;
            if(prevWrapperIsSimulated != SimulatedApiWrapper)
                WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs(nameof(SimulatedApiWrapper), SimulatedApiWrapper));
        }
        /// <summary>
        /// Copies material parameter data into a new MaterialConfiguration. The cartridge
        /// level-sense fields map to LevelSenseSlope, LevelSenseOffset and
        /// LevelSenseEmptyThreshold.
        /// </summary>
        private IMaterialConfiguration MaterialParameterDataToConfiguration(IMaterialData paramData)
        {
            var config = new MaterialConfiguration
            {
                UserFriendlyName = paramData.UserFriendlyName,
                LicenseName = paramData.LicenseName,
                Id = paramData.MaterialId,
                SupportGridPriority = paramData.SupportGridPriority,
                Family = paramData.Family,
                CureFactor = paramData.CureFactor,
                Density = paramData.Density,
                IsSupport = paramData.IsSupport,
                LevelSenseSlope = paramData.CartridgeLevelSenseMaterialSlope,
                LevelSenseOffset = paramData.CartridgeLevelSenseMaterialOffset,
                LevelSenseEmptyThreshold = paramData.CartridgeEmptyThreshold,
                UsageGroup = paramData.UsageGroup
            };

            return config;
        }
    }
}
