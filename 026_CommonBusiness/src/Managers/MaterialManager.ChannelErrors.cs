/*
 * Keeps cartridge and channel state in step with the printer and turns cartridge status flags into
 * raised and cleared alerts. SetDetermineActiveCartridges sends pending active-cartridge choices
 * to the printer and derives per-channel fill flags. UpdateCartridgeConsumption moves milligrams
 * accumulated since the last update into the cartridge record in whole consumption units and adds
 * them to a running total. UpdateMaterialsPreconditionsMask sets or clears bits in the print
 * manager's preconditions mask from cartridge weights, cleanser presence and waste containers.
 * CheckCombinedChannelErrors maps each channel's cartridge statuses to one channel alert and
 * per-cartridge alerts, and records what it raised in the current-alert and history arrays so
 * later calls can replace or clear them.
 */
namespace Common.Business.Managers
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Xml;
    using Common.Business.Interfaces;
    using Common.Business.Interfaces.Managers;
    using Common.Business.Interfaces.Wrappers;
    using Common.Hardware;
    using Common.Hardware.Devices;
    using Common.Hardware.Interfaces.Printer;
    using Common.Services;
    using Common.Services.Errors;
    using Common.Services.Interfaces;
    using Common.UniLogger.Logging;
    using Common.Utilities.Logic;
    using Common.Utilities.Threading;
    using Jaldetia.Common.Utilities.Interfaces;
    using Jaldetia.Common.Utilities.Logging;

    using SecurityApi;
    using System.Data;
    using System.Diagnostics;
    using Jaldetia.Common.Utilities.Events;

    /// <summary>
    /// Sets all the Preconditions to print.
    /// </summary>
    public partial class MaterialManager
    {
        /// <summary>
        /// Applies _activeCartridgeBeforeSet as each channel's active cartridge. Cartridges from
        /// the machine configuration that appear in no channel's pending selection are marked
        /// inactive first. Then, for each channel whose current and pending values differ, the UI
        /// is told to clear the old cartridge and set the new one, the printer gets the new index,
        /// and _activeCartridge is updated. A channel ending with a real cartridge (not NONE or
        /// IRRELEVANT) marks that cartridge active, flags the host channel as fillable and lifts
        /// its filling restriction; any other channel gets the opposite flags.
        /// </summary>
        private void SetDetermineActiveCartridges()
        {
            bool forceAlerts = false;
            // Starts from every configured cartridge index, so after removing the ones selected in
            // any channel, only unselected cartridges remain. Example: configured {0,1,2,3} and
            // pending {1,3} leaves {0,2}. Because it is a HashSet, removing the same index twice
            // is harmless.
            HashSet<int> missingCartridges = new HashSet<int>(Array.ConvertAll(_machineConfiguration.CartridgeList, item => (int)item));
            foreach (ActiveCartridgeInChannel cartridge in _activeCartridgeBeforeSet)
            {
                missingCartridges.Remove((int)cartridge);
            }

            // Only cartridges absent from every pending selection are cleared here. The loop below
            // sets Active on the selected ones, so no cartridge is cleared and then set in the
            // same call.
            foreach (int missingCartridge in missingCartridges)
            {
                _materials[missingCartridge].CartridgeInfo.Active = false;
            }

            for (int i = 0; i < _channelCount; i++)
            {
                // A channel is touched only when its selection changes. Unchanged channels send
                // nothing to the printer and raise no events.
                if (_activeCartridge[i] != _activeCartridgeBeforeSet[i])
                {
                    // Publish message to UI for cleanning old active cartridge
                    ActiveCartridgeChanged?.RaiseEvent(this, new ChannelBayBoolEventArgs((int)_activeCartridge[i], false));

                    // Publish message to UI for setting new active cartridge
                    ActiveCartridgeChanged?.RaiseEvent(this, new ChannelBayBoolEventArgs((int)_activeCartridgeBeforeSet[i], true));

                    Jaldetia.Common.Utilities.Logging.Logger.Log(LogLevel.Info, $"Setting Active Cartridge in channel {i} to: {_activeCartridgeBeforeSet[i]}");
                    // The printer is called before _activeCartridge[i] is overwritten. This way
                    // the first event above still sees the old value and the log and printer call
                    // see the pending one.
                    _printer.SetCartridgeActive(i, (int)_activeCartridgeBeforeSet[i]);

                    //cahnge value to corrent cartridge.
                    _activeCartridge[i] = _activeCartridgeBeforeSet[i];
                    // A change in any channel leads to one combined notification after the loop,
                    // however many channels changed.
                    forceAlerts = true;
                }

                // Tests the value just assigned, so the fill flags follow the new selection.
                // Example: channel 1 switching to NONE sets _hostChannelsFillStatus[1] to false
                // and _fillingRestrictions[1] to true.
                if (_activeCartridge[i] is not ActiveCartridgeInChannel.NONE and not ActiveCartridgeInChannel.IRRELEVANT)
                {
                    // Indexes _materials by the enum's integer value, so enum values other than
                    // NONE and IRRELEVANT must line up with cartridge indices.
                    _materials[(int)_activeCartridge[i]].CartridgeInfo.Active = true;
                    _hostChannelsFillStatus[i] = true;
                    _fillingRestrictions[i] = false;
                }
                else
                {
                    _hostChannelsFillStatus[i] = false;
                    _fillingRestrictions[i] = true;
                }
            }

            // This make sure that the ui will be update whith cartridge that we know about after restart
            if (forceAlerts)
            {
                // Passes the whole _activeCartridge array under the property name
                // ActiveCartridgesPerChannel, and only when at least one channel changed in this
                // call.
                this.WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs("ActiveCartridgesPerChannel", this._activeCartridge));
            }
        }

        /// <summary>
        /// reset cartridge material consumption.
        /// </summary>
        public void ResetChannelsConsumption()
        {
            // Zeroes the per-cartridge totals that UpdateCartridgeConsumption adds to, for indices
            // 0 to _cartridgeCount - 1.
            for (int cartridge = 0; cartridge < this._cartridgeCount; cartridge++)
            {
                this._accumulatedConsumption[cartridge] = 0;
            }
        }

        /// <summary>
        /// Print the cartridges material consumption.
        /// </summary>
        public void PrintChannelsConsumption()
        {
            // Logs one line per cartridge with the milligrams added to its total since the last
            // ResetChannelsConsumption.
            for (int cartridge = 0; cartridge < this._cartridgeCount; cartridge++)
            {
                Jaldetia.Common.Utilities.Logging.Logger.Log(LogLevel.Info, $"Print job summary - Material Consumption of cartridge {cartridge}]: {this._accumulatedConsumption[cartridge]} mg");
            }
        }

        /// <summary>
        /// Pass on to UI/JobManager/ Cartridge material removed.
        /// </summary>
        /// <param name="cartridge">Which cartridge</param>
        /// <returns>material weight this cartridge.</returns>
        public double GetAccumulatedConsumption(int cartridge)
        {
            // Reads the running total without taking _cartridgeConsumptionLock. It returns
            // whatever UpdateCartridgeConsumption has added so far.
            return this._accumulatedConsumption[cartridge];
        }

        /// <summary>
        /// Moves consumption pending in _mgSinceLastUpdate into the cartridge record once a slice
        /// or milligram threshold is reached. Only whole consumption units are moved; the remainder
        /// waits for a later call.
        /// </summary>
        private void UpdateCartridgeConsumption(int cartridge)
        {
            // Check if there was any update in the printer/s timetag.
            bool updateCartridgeProperties = false;
            int materialToRemove;

            // First check if something moved in the cartridge.
            ICartridgeInfo cartridgeInfo = _materials[cartridge].CartridgeInfo;
            // Only a present and active cartridge is updated. It must also meet one of two
            // thresholds: at least UpdateIntervalNumSlices slices since the last successful
            // update, or at least UpdateIntervalMilligrams pending for this cartridge.
            if (cartridgeInfo.Present && cartridgeInfo.Active && (this._slicesSinceLastUpdate >= UpdateIntervalNumSlices || this._mgSinceLastUpdate[cartridge] >= UpdateIntervalMilligrams))
            {
                // Drops the fractional milligrams. They stay pending, because only the amount
                // actually removed is subtracted below.
                materialToRemove = (int)Math.Floor(this._mgSinceLastUpdate[cartridge]);
                // When the cartridge's calculated weight is below the pending amount, the removal
                // is capped at that weight minus EmptyTag. The result can be zero or negative, in
                // which case nothing is updated.
                if (cartridgeInfo.CalculatedWeightMg < materialToRemove)
                {
                    materialToRemove = cartridgeInfo.CalculatedWeightMg - EmptyTag;
                }

                Jaldetia.Common.Utilities.Logging.Logger.Log(LogLevel.Trace, $"Updating consumption for cartridge {cartridge} by {materialToRemove} ({this._mgSinceLastUpdate[cartridge]}) mg");
                // Integer division followed by multiplication rounds down to a multiple of the
                // consumption unit. Example: 137 mg with a 10 mg unit removes 130 mg and leaves 7
                // mg, plus the dropped fraction, pending.
                materialToRemove = (materialToRemove / this._gmApiWrapper.ConsumptionUnitMg) * this._gmApiWrapper.ConsumptionUnitMg; // Floor material to remove to update units without reminder

                // Update consumption
                if (materialToRemove > 0)
                {
                    // The counters change only if MaterialsUpdateConsumption reports success. A
                    // failed update keeps the whole amount pending for the next call.
                    updateCartridgeProperties = this.MaterialsUpdateConsumption(cartridge, materialToRemove);
                    if (updateCartridgeProperties)
                    {
                        // The decrement runs under _cartridgeConsumptionLock, so it is serialized
                        // with any other code that takes that lock.
                        lock (this._cartridgeConsumptionLock)
                        {
                            this._mgSinceLastUpdate[cartridge] -= materialToRemove;
                        }

                        // The running total is optional. When the array is null, the cartridge
                        // record is still updated but nothing is accumulated.
                        if (this._accumulatedConsumption != null)
                        {
                            this._accumulatedConsumption[cartridge] += materialToRemove;
                        }
                    }
                }
            }

            // _slicesSinceLastUpdate is a single shared counter. A successful update of any one
            // cartridge therefore restarts the slice count for every cartridge.
            if (updateCartridgeProperties)
            {
                this._slicesSinceLastUpdate = 0;
            }
        }

        /// <inheritdoc />
        public void UpdateMaterialAmountForWizard()
        {
            // Copies each enabled cartridge's net weight into NetWeightForWizardMg and zeroes it
            // for disabled cartridges. It uses the same lock that UpdateMaterialsPreconditionsMask
            // holds while summing these values.
            lock (_printingPreconditionsLock)
            {
                // go over channel to see if there is enough material in it
                for (int i = 0; i < _cartridgeCount; i++)
                {
                    ICartridgeInfo cartridgeInfo = _materials[i].CartridgeInfo;

                    if (cartridgeInfo.Enabled)
                    {
                        cartridgeInfo.NetWeightForWizardMg = cartridgeInfo.NetWeightMg;
                    }
                    else
                    {
                        cartridgeInfo.NetWeightForWizardMg = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Check if carts have enough model material
        /// </summary>
        public void UpdateMaterialsPreconditionsMask()
        {
            // The mode being prepared decides which cartridges feed each channel; while in MRW,
            // that mode comes from the MRW manager. If no list exists for the mode, the mask is
            // left unchanged.
            WorkingMode intendedWorkingMode = IsInMrw ? _mrwManager.IntendedWorkingMode : _workingMode;
            List<List<CartridgeIndex>> cartridgeList = _machineConfiguration.GetCartridgeListByMode(intendedWorkingMode);
            if (cartridgeList == null)
            {
                Logger.Log(LogLevel.Error, "_machineConfiguration.GetCartridgeListByMode for mode " + intendedWorkingMode.ToString() + " is null ");
                return;
            }

            lock (_printingPreconditionsLock)
            {
                // go over channel to see if there is enough material in it
                bool[] haveEnougModel = new bool[_channelCount];
                for (int i = 0; i < _channelCount; i++)
                {
                    // Each channel has its own cleanser bit and material bit, read from
                    // per-channel value arrays. OR with a value sets its bits, and AND with its
                    // complement clears them.
                    uint preconditionsCleanserValue = _printingPreconditionsCleanserValues[i];
                    uint preconditionsMaterialValue = _printingPreconditionsMaterialValues[i];

                    // go over cartridges
                    bool materialCleanser = false;
                    int materialAmount = 0;
                    // Sums the wizard net weights of every cartridge mapped to the channel and
                    // notes whether any of them has the license name Cleanser. Example: cartridges
                    // holding 400000 mg and 0 mg give 400000 mg.
                    cartridgeList[i].ForEach(cartridge =>
                    {
                        ICartridgeInfo cartridgeInfo = _materials[(int)cartridge].CartridgeInfo;
                        // The comparison is exact and case-sensitive.
                        materialCleanser = materialCleanser || cartridgeInfo.LicenseName == "Cleanser";
                        materialAmount += cartridgeInfo.NetWeightForWizardMg;
                    });

                    if (materialCleanser)
                    {
                        // Any cleanser cartridge in the channel sets the channel's cleanser bit.
                        this.PrintManager.UpdatePrintingPreconditionsMask(BitwiseOperator.BitwiseOr, preconditionsCleanserValue);
                    }
                    else
                    {
                        // Complementing the value makes a mask that keeps every bit except this
                        // channel's cleanser bits. Example: 0x4 becomes 0xFFFFFFFB.
                        preconditionsCleanserValue = ~preconditionsCleanserValue;
                        this.PrintManager.UpdatePrintingPreconditionsMask(BitwiseOperator.BitwiseAnd, preconditionsCleanserValue);
                    }

                    // The test is strictly greater than. A channel holding exactly
                    // NeededAmountForWizard counts as short and sets its material bit.
                    if (materialAmount > this.NeededAmountForWizard)
                    {
                        haveEnougModel[i] = true;

                        preconditionsMaterialValue = ~preconditionsMaterialValue;
                        this.PrintManager.UpdatePrintingPreconditionsMask(BitwiseOperator.BitwiseAnd, preconditionsMaterialValue);
                    }
                    else
                    {
                        haveEnougModel[i] = false;
                        this.PrintManager.UpdatePrintingPreconditionsMask(BitwiseOperator.BitwiseOr, preconditionsMaterialValue);
                    }
                }

                // True only when every channel passed. With zero channels, All returns true.
                AllChannelsNetWeightForWizard = haveEnougModel.All(x => x);

                // Check waste container
                uint preconditionsWasteValue = _printingPreconditionsWasteValues[0];
                // Index 0 of _printingPreconditionsWasteValues is used for the waste container and
                // index 1 for wet waste. Both follow the same pattern: the bit is cleared when the
                // condition is met and set otherwise.
                uint preconditionsWetWasteValue = _printingPreconditionsWasteValues[1];

                if (_printer.Maintenance.WasteContainerPresent)
                {
                    preconditionsWasteValue = ~preconditionsWasteValue;
                    this.PrintManager.UpdatePrintingPreconditionsMask(BitwiseOperator.BitwiseAnd, preconditionsWasteValue);
                }
                else
                {
                    this.PrintManager.UpdatePrintingPreconditionsMask(BitwiseOperator.BitwiseOr, preconditionsWasteValue);
                }

                // Check wet waste container
                if ((_printer.IsWasteAmountForWizard) && (!_printer.Maintenance.WetWasteContainerFull))
                {
                    // The wet-waste bit is cleared only when the printer reports a wizard waste
                    // amount and the wet-waste container is not full.
                    preconditionsWetWasteValue = ~preconditionsWetWasteValue;
                    this.PrintManager.UpdatePrintingPreconditionsMask(BitwiseOperator.BitwiseAnd, preconditionsWetWasteValue);
                }
                else
                {
                    this.PrintManager.UpdatePrintingPreconditionsMask(BitwiseOperator.BitwiseOr, preconditionsWetWasteValue);
                }
            }
        }

        /// <inheritdoc />
        public bool LoadCellCalibrationWizardRestarted { get; set; }

        /// <inheritdoc />
        public bool[] SelectedCartridgesForWizard { get; set; }

        /// <summary>
        /// Print the cartridge level data every 24 hours.
        /// </summary>
        /// <param name="cartridge"> The cartridge number</param>
        private void PrintCartridgeLevelData(int cartridge)
        {
            // The interval parameter is read in minutes on every call, so a changed value takes
            // effect at the next check. The cartridge's last log time in _logTimeSamp decides
            // whether anything is written.
            TimeSpan cartridgeLevelDataUpdateInterval = TimeSpan.FromMinutes(this._parameterManager.GetIntegerValue(ParameterIDs.CartridgeLevelDataUpdateInterval, false));
            if (DateTime.Now > this._logTimeSamp[cartridge] + cartridgeLevelDataUpdateInterval)
            {
                ICartridgeInfo cartridgeInfo = _materials[cartridge].CartridgeInfo;
                Jaldetia.Common.Utilities.Logging.Logger.Log(LogLevel.Info, $"cartridge = {cartridgeInfo.CartridgeIndex}, LoadCell = {cartridgeInfo.LoadCellAtoD}, Weight (calculated from load cell) = {cartridgeInfo.CalculatedWeightMg}, Net Weight = {cartridgeInfo.NetWeightMg}, IDT weight = {cartridgeInfo.WeightCounterMg}");
                // The time is stamped after logging, so the next line for this cartridge waits a
                // full interval.
                this._logTimeSamp[cartridge] = DateTime.Now;
            }
        }

        /// <summary>
        /// Print the cartridge level data.
        /// </summary>
        public void PrintCartridgeLevelData()
        {
            // Logs every cartridge on each call, unlike the per-cartridge overload, which is
            // throttled by the interval.
            for (int cartridge = 0; cartridge < this._cartridgeCount; cartridge++)
            {
                ICartridgeInfo cartridgeInfo = _materials[cartridge].CartridgeInfo;
                Jaldetia.Common.Utilities.Logging.Logger.Log(LogLevel.Info, $"cartridge={cartridge} Weight={cartridgeInfo.CalculatedWeightMg}, NetWeight={cartridgeInfo.NetWeightMg}, MaterialType = {cartridgeInfo.LicenseName}");
            }
        }

        /// <summary>
        /// Update cartridge data.
        /// </summary>
        /// <param name="cartridge">The cartridge number</param>
        /// <param name="updatedCartridgeGmInfo">A structure contain all the info from the GM dll.</param>
        /// <param name="cartridgeErrorStatus">the new status of the cartridge. Will be set only if there is an error and return from the function referance value.</param>
        private void UpdateCartridgeData(int cartridge, ICartridgeGmInfo updatedCartridgeGmInfo, ref CartridgeErrorStatus cartridgeErrorStatus)
        {
            // While the printer is performing an operation, or its status casts to -1, a trace
            // line is written. The update proceeds in every case.
            if (this._printer.Status == PrinterStatus.PERFORMING_OPERATION || (int)this._printer.Status == -1)
            {
                Jaldetia.Common.Utilities.Logging.Logger.Log(LogLevel.Trace, "Cartridge in  cartridge id = cartridge, powerup");
            }

            // Locks the material object itself, so the copy does not interleave with other code
            // locking the same object. cartridgeErrorStatus is passed by ref so the copy can set
            // it.
            lock (_materials[cartridge])
            {
                ICartridgeInfo cartridgeInfo = _materials[cartridge].CartridgeInfo;
                CopyUpdatedCartridgeGmInfo(cartridgeInfo, updatedCartridgeGmInfo, ref cartridgeErrorStatus);
            }
        }

        /// <summary>
        /// Update channel data.
        /// </summary>
        /// <param name="channel">The host channel number</param>
        private void UpdateChannelData(int channel)
        {
            if (this._printer.Status == PrinterStatus.PERFORMING_OPERATION || (int)this._printer.Status == -1)
            {
                Jaldetia.Common.Utilities.Logging.Logger.Log(LogLevel.Trace, $"Channel in [channel] = {channel}], {this._printer.Status}");
            }

            // Same pattern as UpdateCartridgeData: the channel object is locked while its data is
            // copied in.
            lock (_channels[channel])
            {
                this.CopyUpdatedChannelGmInfo(this._channels[channel]);
            }
        }

        /// <summary>
        /// Check if Hasp connectivity and validity
        /// </summary>
        private void CheckHaspStatus()
        {
            // An exception from the license API or the error manager is logged with its stack
            // trace and swallowed. If it is thrown before _previousHaspStatus is stored, the
            // previous status is kept.
            try
            {
                TDongleConnectionStatus currentHaspStatus = this._materialsLicenseApi.CheckPlugValidityDirectly();
                switch (currentHaspStatus)
                {
                    case TDongleConnectionStatus.HsConnected:
                        // According to HW team, the plugged connection status can change if the plug is disconnected. So if the plug is connected, there is no error.
                        this._errorCode = CycloneErrorsAlerts.None;
                        // Only a transition into the connected state clears the earlier alert and
                        // reinitializes the license API. Staying connected just keeps _errorCode
                        // at None.
                        if (currentHaspStatus != this._previousHaspStatus)
                        {
                            // if previous status was z error, it will be cleard here
                            if (this._previousHaspStatus == TDongleConnectionStatus.HsDisconnected)
                                this._errorManager?.ClearWarningAlert(CycloneErrorsAlerts.HaspDisconnectError.Code);
                            else if (this._previousHaspStatus == TDongleConnectionStatus.HsExpired)
                                this._errorManager?.ClearWarningAlert(CycloneErrorsAlerts.HaspExpiredError.Code);
                            else
                                this._errorManager?.ClearWarningAlert(CycloneErrorsAlerts.HaspInvalidError.Code);
                            // The result of Initialize replaces None. A failed reinitialization is
                            // therefore reported below like a connection error.
                            this._errorCode = this._materialsLicenseApi.Initialize();
                            Jaldetia.Common.Utilities.Logging.Logger.Log(LogLevel.Info, "Hasp was connected");
                        }

                        break;
                    case TDongleConnectionStatus.HsDisconnected:
                        this._errorCode = CycloneErrorsAlerts.HaspDisconnectError;
                        break;
                    case TDongleConnectionStatus.HsExpired:
                        this._errorCode = CycloneErrorsAlerts.HaspExpiredError;
                        break;
                    case TDongleConnectionStatus.HsInvalid:
                        this._errorCode = CycloneErrorsAlerts.HaspInvalidError;
                        break;
                    default:
                        // Any status not listed above is treated as invalid.
                        this._errorCode = CycloneErrorsAlerts.HaspInvalidError;
                        break;
                }

                // Stored after the switch so the next call compares against this status.
                // HaspStatus.Status mirrors it.
                this._previousHaspStatus = currentHaspStatus;
                HaspStatus.Status = _previousHaspStatus;
                if (this._errorCode != CycloneErrorsAlerts.None)
                {
                    Jaldetia.Common.Utilities.Logging.Logger.Log(LogLevel.Error, "Hasp Error: " + this._errorCode.Description);
                    // Raised on every call while the status is bad, not only when the status
                    // changes.
                    this.RaiseErrorEvent(this._errorCode.Code);
                }
            }
            catch (Exception ex)
            {
                Jaldetia.Common.Utilities.Logging.Logger.Log(LogLevel.Error, "Exception thrown: " + ex.Message + ")");
                Jaldetia.Common.Utilities.Logging.Logger.Log(LogLevel.Error, "Stack Trace: " + ex.StackTrace + ")");
            }
        }

        /// <summary>
        /// Send material cartridge data to Jaldetia logger.
        /// </summary>
        /// <param name="cartridge">The cartridge number</param>
        private void PrintCartridgeData(int cartridge)
        {
            // Reads the cartridge's identity fields and writes them as one info line. The
            // expiration date uses the current culture's short date format.
            ICartridgeInfo cartridgeInfo = _materials[cartridge].CartridgeInfo;
            string licenseName = cartridgeInfo.LicenseName;
            int cartridgeId = cartridgeInfo.Id;
            DateTime expirationDate = cartridgeInfo.ExpirationDate;
            string serialNumber = cartridgeInfo.SerialNumber;
            string batchNumber = cartridgeInfo.BatchNumber;
            Jaldetia.Common.Utilities.Logging.Logger.Log(LogLevel.Info, $"Cartridge {cartridge} information: materialName = {licenseName}, id = {cartridgeId}, expirationDate = {expirationDate.ToShortDateString()}, serialNumber = {serialNumber}, batchNumber = {batchNumber}");
        }

        /// <summary>
        /// Send material cartridge data to the unified logger.
        /// </summary>
        /// <param name="cartridge">The cartridge number</param>
        private void PrintMaterialData(int cartridge)
        {
            ICartridgeInfo cartridgeInfo = _materials[cartridge].CartridgeInfo;
            bool present = cartridgeInfo.Present;
            bool authenticated = cartridgeInfo.Authenticated;
            string SerialNumber = cartridgeInfo.SerialNumber;
            uint loadCellAtoD = cartridgeInfo.LoadCellAtoD;
            int cartridgeWeight = cartridgeInfo.WeightCounterMg;
            int initialWeight = cartridgeInfo.InitialWeightMg;
            int extraWeight = cartridgeInfo.ExtraWeightMg;
            DateTime expirationDate = cartridgeInfo.ExpirationDate;
            string batchNumber = cartridgeInfo.BatchNumber;
            int materialID = cartridgeInfo.Id;
            string licenseName = cartridgeInfo.LicenseName;
            int netWeight = cartridgeInfo.NetWeightMg;
            // The fraction of the initial weight still present. An initial weight of zero or less
            // gives 0 instead of a division. Example: net 250000 of initial 1000000 gives 0.25,
            // printed with the P format as a percentage.
            float capacity = initialWeight > 0 ? (float)netWeight / initialWeight : 0;

            // Written to UnifiedLogger as one multi-line entry, unlike PrintCartridgeData, which
            // uses the other logger.
            UnifiedLogger.Log(LogLevel.Info, $"Cartridge {cartridge} : \n" +
                $"\t MaterialName:        {licenseName}\n" +
                $"\t MaterialID:          {materialID}\n" +
                $"\t Present:             {present.ToString()}\n" +
                $"\t Authenticated:       {authenticated.ToString()}\n" +
                $"\t SerialNumber:        {SerialNumber}\n" +
                $"\t InitialWeight:       {initialWeight}\n" +
                $"\t ExtraWeight:         {extraWeight}\n" +
                $"\t LoadCellA2D:         {loadCellAtoD}\n" +
                $"\t CurrentWeightTag:    {cartridgeWeight}\n" +
                $"\t NetWeightLoadCell:   {netWeight} ({capacity:P})\n" +
                $"\t ExpirationDate:      {expirationDate.ToShortDateString()}\n" +
                $"\t BatchNumber:         {batchNumber}\n");
        }

        /// <summary>
        /// Check all of the cartridgees that belongs to a channel and raise an error if needed (Raise an error from one or all depending).
        /// </summary>
        /// <param name="channel">channel number that changed</param>
        private void CheckCombinedChannelErrors(int channel)
        {
            // Without an error manager nothing can be raised or cleared, so the whole check is
            // skipped.
            if (_errorManager == null)
            {
                return;
            }

            // The cartridge list comes from the mode being prepared, as in
            // UpdateMaterialsPreconditionsMask. If no list exists, or the channel is beyond its
            // end, cartridges stays null and the count is zero, so every per-cartridge loop below
            // does nothing.
            WorkingMode intendedWorkingMode = IsInMrw ? _mrwManager.IntendedWorkingMode : _workingMode;
            List<List<CartridgeIndex>> cartridgeList = _machineConfiguration.GetCartridgeListByMode(intendedWorkingMode);
            List<CartridgeIndex> cartridges = null;
            if (cartridgeList == null)
            {
                Logger.Log(LogLevel.Error, "_machineConfiguration.GetCartridgeListByMode for mode " + intendedWorkingMode.ToString() + " is null");
            }
            else
            {
                if (channel < cartridgeList.Count)
                    cartridges = cartridgeList[channel];
            }

            // These parallel arrays are indexed by position in the channel's cartridge list, not
            // by cartridge number. isToReport marks matches against a channel-scoped table.
            // isChannelLevel marks cartridges whose code will be looked up by cartridge number.
            // updatedCartridgeWarnings receives each cartridge's alert code.
            int cartridgeCount = cartridges?.Count ?? 0;
            bool[] isToReport = Enumerable.Repeat(false, cartridgeCount).ToArray();
            bool[] isChannelLevel = Enumerable.Repeat(false, cartridgeCount).ToArray();
            CartridgeErrorStatus[] cartridgeErrors = new CartridgeErrorStatus[cartridgeCount];
            uint[] updatedCartridgeWarnings = Enumerable.Repeat(0U, cartridgeCount).ToArray();
            uint newChannelError = 0;
            for (int cIdx = 0; cIdx < cartridgeCount; cIdx++)
            {
                // Takes each cartridge's status flags. The matching loops below replace an entry
                // with the single table key it matched.
                cartridgeErrors[cIdx] = this._materials[(int)cartridges[cIdx]].CartridgeInfo.CartridgeStatus;
            }

            // Channel-scoped tables are consulted only when the channel is not usable.
            bool isChannelUsable = this._channels[channel].IsChannelUsable;
            if (isChannelUsable == false)
            {
                // For the machine type tested here, matches come from _channelsErrorsTable and
                // isChannelLevel stays false, so codes are later chosen by channel number. Other
                // machine types use _cartridgesChannelLevelErrorsTable and set isChannelLevel, so
                // codes are chosen by cartridge number.
                if (_machineConfiguration.MachineType == MachineType.Sapphire)
                {
                    // Check for channel level errors. Those that are raised only if all cartridges in the channel reach the same value.
                    // Override channel and error code if needed.
                    foreach (CartridgeErrorStatus error in _channelsErrorsTable.Keys)
                    {
                        for (int cIdx = 0; cIdx < cartridgeCount; cIdx++)
                        {
                            // Each matching key marks the cartridge for reporting and replaces its
                            // stored flags with that key.
                            if (cartridgeErrors[cIdx].HasFlag(error))
                            {
                                isToReport[cIdx] = true;
                                cartridgeErrors[cIdx] = error; // just need a non -None for the check that all are of same type, so just use the last found
                            }
                        }
                    }
                }
                else
                {
                    // Check for cartridge channel level errors.
                    // Override channel and error code if needed.
                    foreach (CartridgeErrorStatus error in _cartridgesChannelLevelErrorsTable.Keys)
                    {
                        for (int cIdx = 0; cIdx < cartridgeCount; cIdx++)
                        {
                            if (cartridgeErrors[cIdx].HasFlag(error))
                            {
                                isToReport[cIdx] = true;
                                isChannelLevel[cIdx] = true;
                                cartridgeErrors[cIdx] = error; // just need a non -None for the check that all are of same type, so just use the last found
                            }
                        }
                    }
                }
            }

            // Check for cartridge level errors
            foreach (CartridgeErrorStatus error in _cartridgesErrorsTable.Keys)
            {
                for (int cIdx = 0; cIdx < cartridgeCount; cIdx++)
                {
                    // Cartridge-level keys apply only to cartridges not already marked by a
                    // channel-scoped table. They set isChannelLevel, so on this path that flag
                    // means the code is looked up in _cartridgesErrorsTable by cartridge number.
                    if (isToReport[cIdx] == false && cartridgeErrors[cIdx].HasFlag(error))
                    {
                        isChannelLevel[cIdx] = true;
                        cartridgeErrors[cIdx] = error; // Override channel and error code if needed
                    }
                }
            }

            // Check for conditions under which we shouldn't report the errors / warnings
            bool isInitialPrinterSetup = this.MaintenanceManager?.IsInitialPrinterSetupWizardInProgress ?? false;
            // If the error being processed is itself a cartridge error, new cartridge alerts may
            // replace it. Otherwise, while another error is active, only warnings get through at
            // the reporting step below.
            uint currentError = _errorManager?.CurrentErrorInProcessCode() ?? 0;
            bool noError = currentError == 0;
            bool cycloneErrorFromList = !noError && ErrorEvaluator.IsCycloneError(currentError) && IsCartridgeError(currentError);
            // Changing material or fill-ready suppresses both errors and warnings. A full
            // reservoir suppresses warnings unless the active error is a cartridge error, and so
            // does MRW mode that is not yet approved.
            bool dontShowError = _printer.Status is PrinterStatus.CHANGING_MATERIAL or PrinterStatus.FILL_READY;
            bool dontShowWarning = dontShowError || (_printer.Printheads[channel].MaterialReservoirStatus.IsFull && !cycloneErrorFromList) ||
                (IsInMrw && !this.IsMrwApproved);
            bool isOnlyOneCartInChannel = false;
            // Low urgency, meaning warning codes, is chosen only when warnings are not suppressed,
            // no initial setup wizard is running, and the printer is either not printing or in
            // maintenance. Every other case uses high urgency and error codes. Example: printing
            // outside maintenance gives HighUrgency.
            if (!(dontShowWarning || isInitialPrinterSetup) &&
                    (_printer.Status != PrinterStatus.PRINTING || this.MaintenanceManager?.InMaintenance == true))
            {
                isOnlyOneCartInChannel = true;
            }

            CartridgeErrorUrgency error_urgency = isOnlyOneCartInChannel ? CartridgeErrorUrgency.LowUrgency : CartridgeErrorUrgency.HighUrgency;

            // A copy, so the branch below can treat a channel with no matched cartridge as usable
            // for the per-cartridge pass without changing isChannelUsable.
            var tempIsChannelUsable = isChannelUsable;
            // check for empty cartridge - this error will be override all other errors
            // unless material cartridge is not in the same channel (belong to different channel is not report as warning and not come instead of other errors)
            //If the error is cartridge level - the following logic should not be reported as channel alert.
            if (!isChannelUsable)
            {
                // If ALL the cartridges has a channel level alert (i.e. if they are all empty) we should report it as channel alert
                if (isToReport.All(data => data))
                {
                    (CartridgeErrorStatus currentCartError, int minCartIdx) = GetMinErrorValue(cartridgeErrors);
                    // GetMinErrorValue treats the lowest enum value as the most urgent and returns
                    // -1 only for an empty array. With no cartridges, All is true but the index is
                    // -1, so no channel alert is produced. Example: matched values 5 and 3 choose
                    // the cartridge holding 3.
                    if (minCartIdx != -1)
                    {
                        if (isChannelLevel[minCartIdx])// cartridge channel level error
                        {
                            if (_cartridgesChannelLevelErrorsTable.TryGetValue(currentCartError, out var cartErrors))
                            {
                                if (error_urgency == CartridgeErrorUrgency.LowUrgency)
                                {
                                    // Codes from the cartridge channel-level table are chosen by
                                    // that cartridge's number, not by the channel.
                                    newChannelError = cartErrors.GetWarningCode((int)cartridges[minCartIdx]);
                                }
                                else
                                {
                                    newChannelError = cartErrors.GetErrorCode((int)cartridges[minCartIdx]);
                                }
                            }
                        }
                        else //channel error
                        {
                            if (_channelsErrorsTable.TryGetValue(currentCartError, out var channelErrors))
                            {
                                if (error_urgency == CartridgeErrorUrgency.LowUrgency)
                                {
                                    // Codes from the channel table are chosen by channel number.
                                    newChannelError = channelErrors.GetWarningCode(channel);
                                }
                                else
                                {
                                    newChannelError = channelErrors.GetErrorCode(channel);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // there are cartridge that report error and some report warning
                    // Check for channel level errors.
                    // Some error channel and some none, channel error are high error and have priority
                    bool isAllCartridgesHasSameLevel = true;
                    // check the level
                    for (int j = 0; j < cartridgeCount; j++)
                    {
                        // Compares every flag with the first. Because the All test above failed,
                        // equal flags here mean that no cartridge was matched.
                        if (isToReport[j] != isToReport[0])
                        {
                            isAllCartridgesHasSameLevel = false;
                            break;
                        }
                    }

                    if (!isAllCartridgesHasSameLevel) // otherwise all have if it is just skip this part
                    {
                        // In a mixed channel, every matched cartridge i is checked against each
                        // other cartridge j. A later pair overwrites newChannelError, so the last
                        // matching pair in loop order decides the channel alert.
                        for (int i = 0; i < cartridgeCount; i++)
                        {
                            // check for empty cartridge - later we will combain the channels
                            if (!isToReport[i])
                            {
                                continue;
                            }

                            // look for warnings to report
                            for (int j = 0; j < cartridgeCount; j++)
                            {
                                if (j == i)
                                {
                                    continue;
                                }

                                // When another cartridge j has a cartridge-keyed code, high
                                // urgency raises i's code. At any urgency, j gets its warning code
                                // from _cartridgesErrorsTable.
                                if (isChannelLevel[j])
                                {
                                    if (error_urgency == CartridgeErrorUrgency.HighUrgency)
                                    {
                                        if (isChannelLevel[i])// cartridge channel level error
                                        {
                                            if (_cartridgesChannelLevelErrorsTable.TryGetValue(cartridgeErrors[i], out var cartErrors))
                                            {
                                                newChannelError = cartErrors.GetErrorCode((int)cartridges[i]);
                                            }
                                        }
                                        else //channel error
                                        {
                                            if (_channelsErrorsTable.TryGetValue(cartridgeErrors[i], out var channelErrors))
                                            {
                                                newChannelError = channelErrors.GetErrorCode(channel);
                                            }
                                        }
                                    }

                                    if (_cartridgesErrorsTable.TryGetValue(cartridgeErrors[j], out var cartridgeWarning))
                                    {
                                        updatedCartridgeWarnings[j] = cartridgeWarning.GetWarningCode((int)cartridges[j]);
                                    }
                                }
                                else if (_bayToBaySelectionMode.TryGetValue(i, out var baySelectionMode) &&
                                         _activeBaySelectionMode == baySelectionMode &&
                                         this.IsReplacingMaterialInChannel(channel) &&
                                         _channels[channel].ActiveBaySelectionMode == baySelectionMode && error_urgency == CartridgeErrorUrgency.HighUrgency)
                                {
                                    // Reached when j has no cartridge-keyed code. The bay mode for
                                    // position i must be the active one both globally and on the
                                    // channel, material must be being replaced, and urgency must
                                    // be high; then i's code becomes the channel alert.
                                    // _bayToBaySelectionMode is looked up by position i, not by
                                    // cartridge number.
                                    if (isChannelLevel[i])// cartridge channel level error
                                    {
                                        if (_cartridgesChannelLevelErrorsTable.TryGetValue(cartridgeErrors[i], out var cartErrors))
                                        {
                                            newChannelError = cartErrors.GetErrorCode((int)cartridges[i]);
                                        }
                                    }
                                    else //channel error
                                    {
                                        if (_channelsErrorsTable.TryGetValue(cartridgeErrors[i], out var channelErrors))
                                        {
                                            newChannelError = channelErrors.GetErrorCode(channel);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // No cartridge matched a channel-scoped table, so the channel is handled
                        // like a usable one and only cartridge alerts are produced.
                        tempIsChannelUsable = true;
                    }
                }
            }

            // if channel is reported and not all the cartridges are empty then we are not reporting it here
            if (tempIsChannelUsable)
            {
                // check for error level report a warning
                for (int cIdx = 0; cIdx < cartridgeCount; cIdx++)
                {
                    // check for if error
                    if (isChannelLevel[cIdx])
                    {
                        // Uses the warning code by default. The error code is used instead when
                        // the cartridge's bay mode is active globally and on the channel during
                        // material replacement at high urgency.
                        if (_cartridgesErrorsTable.TryGetValue(cartridgeErrors[cIdx], out var cartridgeWarning))
                        {
                            updatedCartridgeWarnings[cIdx] = (_bayToBaySelectionMode.TryGetValue(cIdx, out var baySelectionMode) &&
                                _activeBaySelectionMode == baySelectionMode &&
                                this.IsReplacingMaterialInChannel(channel) &&
                                _channels[channel].ActiveBaySelectionMode == baySelectionMode && error_urgency == CartridgeErrorUrgency.HighUrgency) ?
                                    cartridgeWarning.GetErrorCode((int)cartridges[cIdx]) :
                                    cartridgeWarning.GetWarningCode((int)cartridges[cIdx]);
                        }
                    }
                }

                // Applies when every cartridge has a cartridge-keyed code, urgency is high and
                // both bays are selected. The most urgent cartridge's entry is then replaced by
                // its error code, while the others keep warnings.
                if (isChannelLevel.All(data => data) && error_urgency == CartridgeErrorUrgency.HighUrgency && _activeBaySelectionMode == BaySelectionMode.BAY1_AND_BAY2)
                {
                    (CartridgeErrorStatus currentCartError, int minCartIdx) = GetMinErrorValue(cartridgeErrors);
                    if (minCartIdx != -1)
                    {
                        if (_cartridgesErrorsTable.TryGetValue(cartridgeErrors[minCartIdx], out var cartridgeError))
                        {
                            updatedCartridgeWarnings[minCartIdx] = cartridgeError.GetErrorCode((int)cartridges[minCartIdx]);
                        }
                    }
                }
            }

            // Report error if current error is different or if no longer printing and there is an error. Give priority for channel level error
            if (newChannelError != _currentChannelAlert[channel] ||
                (noError && newChannelError != 0U && !ErrorEvaluator.IsWarning(newChannelError) && IsCartridgeError(newChannelError) == false))
            {
                // If current error is warning, and a new alert is to be rasied, clear the warning before raising the new alert
                if (ErrorEvaluator.IsWarning(_currentChannelAlert[channel]))
                {
                    // Clears a stale warning before replacing it. A current code that is not a
                    // warning is not cleared here.
                    _errorManager?.ClearWarningAlert(_currentChannelAlert[channel]);
                }

                // The stored alert changes only when it may be shown. Otherwise
                // _currentChannelAlert keeps its old value and the same comparison repeats on the
                // next call.
                if (noError || cycloneErrorFromList || ErrorEvaluator.IsWarning(newChannelError))
                {
                    _currentChannelAlert[channel] = newChannelError;
                    if (newChannelError != 0)
                    {
                        this.RaiseErrorEvent(newChannelError);
                        // Only codes that are not warnings set the history flag. That flag later
                        // drives the bulk clearing when the channel returns to no alert.
                        if (!ErrorEvaluator.IsWarning(newChannelError))
                            this._channelErrorHistory[channel] = true;
                    }
                }
            }

            for (int cIdx = 0; cIdx < cartridgeCount; cIdx++)
            {
                // Applies the same replace-and-clear rules per cartridge, with
                // _currentCartridgeAlert indexed by cartridge number.
                if (updatedCartridgeWarnings[cIdx] != _currentCartridgeAlert[(int)cartridges[cIdx]] ||
                        (noError && updatedCartridgeWarnings[cIdx] != 0U && ErrorEvaluator.IsWarning(updatedCartridgeWarnings[cIdx]) == false && IsCartridgeError(updatedCartridgeWarnings[cIdx]) == false))
                {
                    // If current error is warning, and a new alert is to be raised, clear the warning before raising the new alert
                    bool isWarning = ErrorEvaluator.IsWarning(_currentCartridgeAlert[(int)cartridges[cIdx]]);
                    if (isWarning)
                    {
                        _errorManager.ClearWarningAlert(_currentCartridgeAlert[(int)cartridges[cIdx]]);
                    }

                    // Here the third condition checks whether the previous alert was a warning, so
                    // replacing a warning is always allowed.
                    if (noError || cycloneErrorFromList || isWarning)
                    {
                        _currentCartridgeAlert[(int)cartridges[cIdx]] = updatedCartridgeWarnings[cIdx];
                        if (updatedCartridgeWarnings[cIdx] != 0)
                        {
                            this.RaiseErrorEvent(updatedCartridgeWarnings[cIdx]);
                            if (!ErrorEvaluator.IsWarning(updatedCartridgeWarnings[cIdx]))
                                this._cartridgeErrorHistory[(int)cartridges[cIdx]] = true;
                        }
                    }
                }
            }

            // Runs when a channel error was raised earlier and the channel now has no alert. It
            // clears every channel-table code for this channel and every cartridge channel-level
            // code for its cartridges, then resets the history flag.
            if ((newChannelError == 0U) && _channelErrorHistory[channel])
            {
                // remove all errors and warnings
                foreach (var chEntry in _channelsErrorsTable)
                {
                    if (chEntry.Value._errors != null && channel < chEntry.Value._errors.Length)
                        _errorManager?.ClearWarningAlert(chEntry.Value._errors[channel].Code);
                }

                for (int cIdx = 0; cIdx < cartridgeCount; cIdx++)
                {
                    foreach (var chEntry in _cartridgesChannelLevelErrorsTable)
                    {
                        if (chEntry.Value._errors != null && channel < chEntry.Value._errors.Length)
                            _errorManager?.ClearWarningAlert(chEntry.Value._errors[(int)cartridges[cIdx]].Code);
                    }
                }

                this._channelErrorHistory[channel] = false;
            }

            for (int cIdx = 0; cIdx < cartridgeCount; cIdx++)
            {
                // For a cartridge with no new alert but an error in its history, every
                // _cartridgesErrorsTable code for its cartridge number is cleared. This method
                // does not reset that history flag.
                if ((updatedCartridgeWarnings[cIdx] == 0U) && _cartridgeErrorHistory[(int)cartridges[cIdx]])
                {
                    foreach (var chEntry in _cartridgesErrorsTable)
                    {
                        _errorManager?.ClearWarningAlert(chEntry.Value._errors[(int)cartridges[cIdx]].Code);
                    }
                }
            }
        }

        /// <summary>
        /// Get the minimum error value, i.e. the most urgent, from the given array of errors.
        /// </summary>
        static private (CartridgeErrorStatus val, int idx) GetMinErrorValue(CartridgeErrorStatus[] errors)
        {
            // Null or empty input returns CARTRIDGE_OK with index -1, which the callers treat as
            // no choice.
            if (errors == null || errors.Length == 0)
                return (CartridgeErrorStatus.CARTRIDGE_OK, -1);

            CartridgeErrorStatus min = errors[0];
            int minIdx = 0;

            for (int i = 1; i < errors.Length; i++)
            {
                // The strict less-than keeps the first index on ties. Example: [5, 3, 3] returns
                // value 3 at index 1.
                if (errors[i] < min)
                {
                    min = errors[i];
                    minIdx = i;
                }
            }
            return (min, minIdx);
        }

        /// <summary>
        /// Report a material error to the send the urgency level ALERT!!!
        /// </summary>
        /// <param name="urgency">The error urgency</param>
        /// <param name="highUrgencyError">The high error code</param>
        /// <param name="lowUrgencyError">The low error code</param>
        private void ReportMaterialError(CartridgeErrorUrgency urgency, uint highUrgencyError, uint lowUrgencyError)
        {
            // Raises the code for the given urgency and clears the other code when the two differ;
            // NoError clears both. Identical codes are raised or cleared only once.
            switch (urgency)
            {
                case CartridgeErrorUrgency.LowUrgency:
                    this.RaiseErrorEvent(lowUrgencyError);
                    if (highUrgencyError != lowUrgencyError)
                    {
                        this._errorManager?.ClearWarningAlert(highUrgencyError);
                    }

                    break;
                case CartridgeErrorUrgency.HighUrgency:
                    this.RaiseErrorEvent(highUrgencyError);
                    if (highUrgencyError != lowUrgencyError)
                    {
                        this._errorManager?.ClearWarningAlert(lowUrgencyError);
                    }

                    break;
                case CartridgeErrorUrgency.NoError:
                    this._errorManager?.ClearWarningAlert(highUrgencyError);
                    if (highUrgencyError != lowUrgencyError)
                    {
                        this._errorManager?.ClearWarningAlert(lowUrgencyError);
                    }

                    break;
                default:
                    throw new InvalidOperationException("Unexpected error urgency: urgency");
            }
        }

        /// <inheritdoc />
        public IEnumerable<int> GetExpectedMaterialIds()
        {
            // Evaluated lazily, so each enumeration reads the parameters again. A missing
            // parameter manager gives -1 for every entry.
            return this._expectedMaterials.Select(parameterId => this._parameterManager?.GetIntegerValue(parameterId, false) ?? -1);
        }

        /// <inheritdoc />
        public int GetExpectedMaterialId(int channel)
        {
            // A channel below zero or at or above _channelCount returns -1.
            if (0 > channel || !(_channelCount > channel))
                return -1;
            // Outside MRW, a channel whose MRW state is SUCCEEDED, FAILED, INIT or
            // CURRENT_JOB_FAILURE has no expected material and returns -1.
            if (IsInMrw == false && (_channels[channel].MrwStatus.CurrentMrwState == MrwState.SUCCEEDED ||
                    _channels[channel].MrwStatus.CurrentMrwState == MrwState.FAILED ||
                    _channels[channel].MrwStatus.CurrentMrwState == MrwState.INIT ||
                    _channels[channel].MrwStatus.CurrentMrwState == MrwState.CURRENT_JOB_FAILURE))
                return -1;

            return this._parameterManager?.GetIntegerValue(_expectedMaterials[channel], false) ?? -1;
        }

        /// <inheritdoc />
        public string GetExpectedMaterialName(int channel)
        {
            // A -1 from GetExpectedMaterialId is passed to GetMaterialById unchanged, and the name
            // is read from whatever that lookup returns.
            return this._parameterManager.GetMaterialById(GetExpectedMaterialId(channel)).LicenseName;
        }

        /// <inheritdoc />
        public bool IsExpectedMaterialSupport(int channel)
        {
            // Uses the same lookup as GetExpectedMaterialName but reads IsSupport instead of the
            // name.
            return this._parameterManager.GetMaterialById(GetExpectedMaterialId(channel)).IsSupport;
        }
    }
}
