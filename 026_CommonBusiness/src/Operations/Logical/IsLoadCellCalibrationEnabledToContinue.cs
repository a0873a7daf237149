/*
 * Decides which way a load-cell calibration wizard branches. Run picks one check by the configured
 * WizardStage and evaluates it against the per-cartridge and waste-container wizard data held by
 * the material and wet-waste managers, plus the material door state read from the printer. The
 * boolean result selects OkOperationIndex or NotOkOperationIndex. The physical-placement stages
 * (1, 2 and 4) first clear the error masks, then rebuild them, and PostResults copies them into
 * the shared maintenance data. The allowed waste weight delta range is read from parameters once,
 * at construction.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities.Logging;

using HWDoors = Common.Hardware.Doors;


namespace Common.Business.Operations.Logical
{
    /// <summary>
    /// Conditional wizard operation: it never fails and only routes, by setting NextOperationIndex
    /// from a single true/false rule chosen by WizardStage.
    /// </summary>
    public class IsLoadCellCalibrationEnabledToContinue : ConditionalOperation,  IIsLoadCellCalibrationEnabledToContinue
    {
        /// <summary>
        /// Fixed at construction from the configuration and never changed, so each instance always
        /// runs the same stage check.
        /// </summary>
        public IsLoadCellCalibEnabledToContinueStage WizardStage { get; }

        private readonly IMaterialManager _materialManager;
        private readonly IWetWasteManager _wetWasteManager;
        private readonly IParameterManager _parameterManager;
        private readonly IPrinter _printer;

        /// <summary>
        /// Inclusive A2D bounds for the waste load cell reading, measured relative to its empty
        /// reading, used only by stage 4; read once in the constructor, so later parameter changes
        /// are not seen by this instance.
        /// </summary>
        private int _dbTwoFullCartridgesWeightA2DMinDelta;
        private int _dbTwoFullCartridgesWeightA2DMaxDelta;

        public IsLoadCellCalibrationEnabledToContinue(
            IIsLoadCellCalibrationEnabledToContinueConfiguration configuration,
            IPrinter printer,
            IErrorHandler errorHandler,
            IParameterManager parameterManager,
            IMaterialManager materialManager,
            IWetWasteManager wetWasteManager)
            : base(OperationPrimitive.IsLoadCellCalibrationEnabledToContinue, configuration, errorHandler, parameterManager)
        {
            // The null test must come before the IsValid read, otherwise a null configuration
            // would throw NullReferenceException instead of ArgumentNullException.
            if (configuration == null) 
                throw new ArgumentNullException(nameof(configuration));

            if (!configuration.IsValid) 
                throw new ArgumentOutOfRangeException(nameof(configuration));

            if (printer == null)
                throw new ArgumentNullException(nameof(printer));

            if (parameterManager == null)
                throw new ArgumentNullException(nameof(parameterManager));

            if (materialManager == null)
                throw new ArgumentNullException(nameof(materialManager));

            if (wetWasteManager == null)
                throw new ArgumentNullException(nameof(wetWasteManager));

            _materialManager = materialManager;
            _wetWasteManager = wetWasteManager;
            _parameterManager = parameterManager;
            _printer = printer;

            // The configured stage is copied here, after validation has passed.
            WizardStage = configuration.WizardStage;

            // Both limits are fetched through _parameterManager, so that field must already be
            // assigned above.
            _dbTwoFullCartridgesWeightA2DMinDelta = _parameterManager.GetIntegerValue(ParameterIDs.DbTwoFullCartridgesWeightA2DMinDelta, false);
            _dbTwoFullCartridgesWeightA2DMaxDelta = _parameterManager.GetIntegerValue(ParameterIDs.DbTwoFullCartridgesWeightA2DMaxDelta, false);
        }

        /// <summary>
        /// Returns OperationResult(true, ...) in every case: the rule outcome only changes the next
        /// index, not the success flag.
        /// </summary>
        public override async Task<OperationResult> Run(CancellationToken cancellationToken)
        {
            Logger.Log(LogLevel.Info, "Running operation " + DisplayName);
            // With an already-cancelled token, the awaited zero delay completes as cancelled, so
            // the await throws before any check runs or any mask is touched.
            await Task.Delay(0, cancellationToken);

            // Defaults to true, so a stage value that no case matches routes to the OK index.
            var ruleResult = true;

            switch (WizardStage)
            {
                case IsLoadCellCalibEnabledToContinueStage.Stage_1_RemovingCartridgesFromLoadCell:
                    ruleResult = AreCartridgesRemovedAndDoorClosed();
                    // Only the placement stages 1, 2 and 4 publish error masks; the decision-only
                    // stages leave maintenance data unchanged.
                    PostResults();
                    break;
                case IsLoadCellCalibEnabledToContinueStage.Stage_2_FullCartridgesPlacement:
                    ruleResult = AreAllNeededCartridgesInPlaceAndFullAndDoorClosed();
                    PostResults();
                    break;
                case IsLoadCellCalibEnabledToContinueStage.Stage_3_IsWasteLoadCellSelected:
                    // True means the waste container is still pending calibration, so OK routes to
                    // the waste-specific steps.
                    ruleResult = IsWasteContainerShouldBeCalibrated();
                    break;
                case IsLoadCellCalibEnabledToContinueStage.Stage_4_PutTwoFullCartridgesOnWasteLoadCell:
                    ruleResult = IsWasteHasFullCartridgesAndDoorClosed();
                    PostResults();
                    break;
                case IsLoadCellCalibEnabledToContinueStage.Stage_5_IsAnyItemSelected:
                    // Short-circuits: the waste check runs only when no cartridge is pending.
                    ruleResult = IsAnyCartridgeSelected() || IsWasteContainerShouldBeCalibrated();
                    break;
                case IsLoadCellCalibEnabledToContinueStage.Stage_6_IsCalibrationFailed:
                    // Inverted: OK is taken when at least one item reports CalibrationFailed.
                    ruleResult = !AreAllCalibrationsSuccessful();
                    break;
                case IsLoadCellCalibEnabledToContinueStage.Stage_7_IsResetOnTimeCounterNeeded:
                    // Stricter than stage 8: an item whose wizard data is null fails here but is
                    // skipped there.
                    ruleResult = AreAllCartridgesAndWasteContainerCalibratedSuccessfully();
                    break;
                case IsLoadCellCalibEnabledToContinueStage.Stage_8_IsFinishedSuccessfully:
                    ruleResult = IsFinishedSuccessfully();
                    break;
            }

            // The stored index is both returned and kept on the instance.
            NextOperationIndex = ruleResult ? OkOperationIndex : NotOkOperationIndex;

            return new OperationResult(true, NextOperationIndex);
        }

        /// <summary>
        /// An item is pending only if its wizard data exists, it was selected in the wizard, and
        /// its status is not CalibrationSuccessful. A status of CalibrationFailed therefore still
        /// counts as pending.
        /// </summary>
        private bool IsWasteContainerShouldBeCalibrated()
        {
            if (_wetWasteManager.LoadCellCalibWizardData != null
                && _wetWasteManager.LoadCellCalibWizardData.IsItemSelectedInWizard
                && _wetWasteManager.LoadCellCalibWizardData.LoadCellCalibStatus !=
                LoadCellCalibStatus.CalibrationSuccessful)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Counts only pending cartridges, using the same rule as IsCartridgeShouldBeCalibrated;
        /// the count sizes the authentication deadline in stage 2.
        /// </summary>
        private int CountHowManyCartridgesSelected()
        {
            int count = 0;

            for (int cart = 0; cart < _materialManager.CartridgeCount; cart++)
            {
                if(IsCartridgeShouldBeCalibrated(cart))
                {
                    count++;
                }
            }

            Logger.Log(LogLevel.Trace, $"CountHowManyCartridgesSelected: {count} cartridges selected in LoadCellCalibration");
            return count;
        }

        /// <summary>
        /// Same three-part rule as the waste check, applied to one cartridge slot. The index must
        /// be below CartridgeCount, and CartridgesLoadCellCalibWizardData must hold an entry for
        /// it.
        /// </summary>
        private bool IsCartridgeShouldBeCalibrated(int cartridge)
        {
            if (_materialManager.CartridgesLoadCellCalibWizardData[cartridge].LoadCellCalibWizardData != null &&
                _materialManager.CartridgesLoadCellCalibWizardData[cartridge].LoadCellCalibWizardData.IsItemSelectedInWizard &&
                _materialManager.CartridgesLoadCellCalibWizardData[cartridge].LoadCellCalibWizardData.LoadCellCalibStatus != LoadCellCalibStatus.CalibrationSuccessful)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Stage 1 check: passes only when no pending cartridge is still on its load cell and, if
        /// any item is pending, the material door is closed. All failures are recorded rather than
        /// returning at the first one, so every offending item gets its bits.
        /// </summary>
        private bool AreCartridgesRemovedAndDoorClosed()
        {
            // Door state is sampled once, so every item in this pass sees the same reading.
            bool isMaterialsCabinetDoorOpen = IsMaterialsCabinetDoorOpen();
            bool result = true;

            for (int cart = 0; cart < _materialManager.CartridgeCount; cart++)
            {
                // The mask is cleared for every cartridge with wizard data, including unselected
                // ones, so stale bits from an earlier run do not reach PostResults.
                if(_materialManager.CartridgesLoadCellCalibWizardData[cart].LoadCellCalibWizardData != null)
                    _materialManager.CartridgesLoadCellCalibWizardData[cart].LoadCellCalibWizardData.LoadCellCalibErrorsMask = 0;

                if (IsCartridgeShouldBeCalibrated(cart))
                {
                    // Here a present cartridge is the failure, the opposite of stage 2, where a
                    // missing cartridge fails.
                    if (IsCartridgeInPlace(cart))
                    {
                        Logger.Log(LogLevel.Trace, $"AreCartridgesRemovedAndDoorClosed: Cartridge = {cart} is in place.");
                        if (_materialManager.CartridgesLoadCellCalibWizardData[cart].LoadCellCalibWizardData != null)
                            _materialManager.CartridgesLoadCellCalibWizardData[cart].LoadCellCalibWizardData.LoadCellCalibErrorsMask |= (uint)LoadCellCalibErrors.CartridgeIsInPlace;

                        result = false;
                    }

                    // An open door flags each pending cartridge and the pending waste container
                    // individually, so one open door can set MaterialDoorOpen on several items.
                    if (_materialManager.CartridgesLoadCellCalibWizardData[cart].LoadCellCalibWizardData != null)
                    {
                        /// check if one of the material drawers opened.
                        if (isMaterialsCabinetDoorOpen == true)
                        {
                            Logger.Log(LogLevel.Trace, $"AreCartridgesRemovedAndDoorClosed: Cartridge = {cart} - Materials Cabinet door is opened.");
                            _materialManager.CartridgesLoadCellCalibWizardData[cart].LoadCellCalibWizardData.LoadCellCalibErrorsMask |= (uint)LoadCellCalibErrors.MaterialDoorOpen;
                            result = false;
                        }
                    }
                }
            }

            // The waste mask is reset even when the container is not pending.
            if (_wetWasteManager.LoadCellCalibWizardData != null)
            {
                _wetWasteManager.LoadCellCalibWizardData.LoadCellCalibErrorsMask = 0;
                if (IsWasteContainerShouldBeCalibrated())
                {
                    if (isMaterialsCabinetDoorOpen == true)
                    {
                        Logger.Log(LogLevel.Trace, $"AreAllNeededCartridgesRemovedFromLoadCellAndMaterialsCabinetDoorIsClosed: for Waste - Materials Cabinet door is opened.");
                        _wetWasteManager.LoadCellCalibWizardData.LoadCellCalibErrorsMask |= (uint)LoadCellCalibErrors.MaterialDoorOpen;
                        result = false;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Reads the presence flag from the material's cartridge info; the index must be valid for
        /// Materials.
        /// </summary>
        private bool IsCartridgeInPlace(int cartridge)
        {
            return _materialManager.Materials[cartridge].CartridgeInfo.Present;
        }

        /// <summary>
        /// Checks run in a fixed order: presence, authentication (which may wait), usage group,
        /// then weight. The first failure sets its single error bit and returns, so later checks
        /// are skipped. Callers only pass pending cartridges, whose wizard data is therefore
        /// non-null.
        /// </summary>
        private bool IsCartridgeFullAndAuthenticated(int cartridge, DateTime expiredTime)
        {
            if (!IsCartridgeInPlace(cartridge))
            {
                Logger.Log(LogLevel.Trace, $"IsCartridgeFull: Cartridge = {cartridge} is not in place");
                if (_materialManager.CartridgesLoadCellCalibWizardData[cartridge].LoadCellCalibWizardData != null)
                    _materialManager.CartridgesLoadCellCalibWizardData[cartridge].LoadCellCalibWizardData.LoadCellCalibErrorsMask |= (uint)LoadCellCalibErrors.CartridgeIsNotInPlace;
                return false;
            }

            // Placed after the presence check, so the polling wait is spent only on cartridges
            // that are actually present.
            if (!IsAuthenticated(cartridge, expiredTime))
            {
                Logger.Log(LogLevel.Trace, $"Cartridge Is Not Authenticated: Cartridge = {cartridge} Not Authenticated");
                _materialManager.CartridgesLoadCellCalibWizardData[cartridge].LoadCellCalibWizardData.LoadCellCalibErrorsMask |= (uint)LoadCellCalibErrors.CartridgeIsNotAuthenticated;
                return false;
            }

            // Checked after authentication, so its bits are only judged once the cartridge has
            // authenticated.
            if (!IsUsageTypeOkForLoadCellCalibration(cartridge))
            {
                Logger.Log(LogLevel.Trace, $"Cartridge Usage Group Is Not Allowed for Load Cell Calibration: Cartridge = {cartridge} UsageGroup = {_materialManager.Materials[cartridge].CartridgeInfo.UsageGroup} Not Allowed");
                _materialManager.CartridgesLoadCellCalibWizardData[cartridge].LoadCellCalibWizardData.LoadCellCalibErrorsMask |= (uint)LoadCellCalibErrors.CartridgeUsageGroupIsWrong;
                return false;
            }

            // "Full" means exact equality, with no tolerance. Example: initial 1,000,000 mg plus
            // extra 50,000 mg requires a counter of exactly 1,050,000; a counter of 1,049,999 sets
            // CartridgeIsNotFull.
            if (_materialManager.Materials[cartridge].CartridgeInfo.WeightCounterMg !=
                _materialManager.Materials[cartridge].CartridgeInfo.InitialWeightMg + _materialManager.Materials[cartridge].CartridgeInfo.ExtraWeightMg)
            {
                Logger.Log(LogLevel.Trace, $"IsCartridgeFull: Cartridge = {cartridge} is not Full. " +
                                           $"Its WeightCounter [{_materialManager.Materials[cartridge].CartridgeInfo.WeightCounterMg}] is not equal to " +
                                           $"InitialWeight [{_materialManager.Materials[cartridge].CartridgeInfo.InitialWeightMg}] + ExtraWeight [{ _materialManager.Materials[cartridge].CartridgeInfo.ExtraWeightMg}]");
                if (_materialManager.CartridgesLoadCellCalibWizardData[cartridge].LoadCellCalibWizardData != null)
                    _materialManager.CartridgesLoadCellCalibWizardData[cartridge].LoadCellCalibWizardData.LoadCellCalibErrorsMask |= (uint)LoadCellCalibErrors.CartridgeIsNotFull;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Rejects any cartridge whose UsageGroup has bit value 4 or bit value 32 set; other bits
        /// do not matter.
        /// </summary>
        private bool IsUsageTypeOkForLoadCellCalibration(int cartridge)
        {
            return
                ((_materialManager.Materials[cartridge].CartridgeInfo.UsageGroup & 4u) == 0u) &&
                ((_materialManager.Materials[cartridge].CartridgeInfo.UsageGroup & 32u) == 0u);
        }

        /// <summary>
        /// Polls the Authenticated flag once a second, synchronously on the calling thread, until
        /// it becomes true or DateTime.Now reaches expiredTime. An already-past deadline means a
        /// single read with no wait.
        /// </summary>
        private bool IsAuthenticated(int cartridge, DateTime expiredTime)
        {
            var authenticated = _materialManager.Materials[cartridge].CartridgeInfo.Authenticated;

            // The deadline is shared across all cartridges in one stage-2 pass. Example: 3 pending
            // cartridges give 36 seconds in total; if the first waits 30 seconds, the others get
            // at most 6.
            while (DateTime.Now < expiredTime && !authenticated)
            {
                Task.Delay(1000).Wait();

                authenticated = _materialManager.Materials[cartridge].CartridgeInfo.Authenticated;
            }

            return authenticated;
        }

        /// <summary>
        /// Machines configured without a material door always report it closed. Otherwise the
        /// Safety.Doors entry at the MaterialDoor index is returned as the open state.
        /// </summary>
        private bool IsMaterialsCabinetDoorOpen()
        {
            // Comparing to true also handles a nullable flag: a null value falls through to
            // "closed".
            if (_parameterManager.MachineConfiguration.MaterialDoorPresent == true)
                return _printer.Safety.Doors[(int)HWDoors.DoorNumber.MaterialDoor];
            else
                return false;
        }

        /// <summary>
        /// Stage 2 check: every pending cartridge must be present, authenticated, of an allowed
        /// usage group and exactly full. Also, the door must be closed for any pending item. As in
        /// stage 1, every item is evaluated so that all masks are filled.
        /// </summary>
        private bool AreAllNeededCartridgesInPlaceAndFullAndDoorClosed()
        {
            // The deadline is computed once, before the loop; with zero pending cartridges it is
            // "now", so authentication is read without waiting.
            bool isMaterialsCabinetDoorOpen = IsMaterialsCabinetDoorOpen();
            //  12 seconds for each full cartridge
            var expiredTime = DateTime.Now + TimeSpan.FromSeconds(12 * CountHowManyCartridgesSelected());
            Logger.Log(LogLevel.Trace, $"AreAllNeededCartridgesInPlaceAndFullAndDoorClosed: expiredTime : {expiredTime} ");
            bool result = true;

            for(int cart = 0; cart < _materialManager.CartridgeCount; cart++)
            {
                // Cleared before evaluation so the mask reflects only this pass.
                if(_materialManager.CartridgesLoadCellCalibWizardData[cart].LoadCellCalibWizardData != null)
                    _materialManager.CartridgesLoadCellCalibWizardData[cart].LoadCellCalibWizardData.LoadCellCalibErrorsMask = 0;

                if (IsCartridgeShouldBeCalibrated(cart))
                {
                    // A cartridge can get both a content error bit and MaterialDoorOpen, since the
                    // door check below still runs after a failure here.
                    if (IsCartridgeFullAndAuthenticated(cart, expiredTime) == false)
                    {
                        result = false;
                    }

                    if (_materialManager.CartridgesLoadCellCalibWizardData[cart].LoadCellCalibWizardData != null)
                    {
                        /// check if one of the material drawers opened.
                        if (isMaterialsCabinetDoorOpen == true)
                        {
                            Logger.Log(LogLevel.Trace, $"AreAllNeededCartridgesInPlaceAndFullAndDoorClosed: Cartridge = {cart} - Materials Cabinet door is opened.");
                            _materialManager.CartridgesLoadCellCalibWizardData[cart].LoadCellCalibWizardData.LoadCellCalibErrorsMask |= (uint)LoadCellCalibErrors.MaterialDoorOpen;
                            result = false;
                        }
                    }
                }
            }

            // Waste handling in stage 2 checks only the door; the waste weight is checked in stage
            // 4.
            if (_wetWasteManager.LoadCellCalibWizardData != null)
            {
                _wetWasteManager.LoadCellCalibWizardData.LoadCellCalibErrorsMask = 0;
                if (IsWasteContainerShouldBeCalibrated())
                {
                    if (isMaterialsCabinetDoorOpen == true)
                    {
                        Logger.Log(LogLevel.Trace, $"AreAllNeededCartridgesInPlaceAndFullAndDoorClosed: for Waste - Materials Cabinet door is opened.");
                        _wetWasteManager.LoadCellCalibWizardData.LoadCellCalibErrorsMask |= (uint)LoadCellCalibErrors.MaterialDoorOpen;
                        result = false;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Stage 4 check. It returns true when the waste wizard data is null or the container is
        /// not pending. Otherwise it requires a closed door, and then a weight delta within the
        /// inclusive parameter range. Each failure returns at once with one bit set.
        /// </summary>
        private bool IsWasteHasFullCartridgesAndDoorClosed()
        {
            if (_wetWasteManager.LoadCellCalibWizardData != null) 
            {
                _wetWasteManager.LoadCellCalibWizardData.LoadCellCalibErrorsMask = 0;

                // The mask has been cleared first, so a non-pending container publishes an empty
                // mask.
                if (!IsWasteContainerShouldBeCalibrated())
                    return true;

                /// check if one of the material drawers opened.
                if (IsMaterialsCabinetDoorOpen())
                {
                    Logger.Log(LogLevel.Trace, $"IsWasteHasFullCartridgesAndDoorClosed: for Waste - Materials Cabinet door is opened.");
                    _wetWasteManager.LoadCellCalibWizardData.LoadCellCalibErrorsMask |= (uint)LoadCellCalibErrors.MaterialDoorOpen;
                    return false;
                }

				/// we check. if the weight on WasteLoadCell is in range for expected amount of cartridges.
                if (_wetWasteManager.CurrentWeightA2D - _wetWasteManager.LoadCellCalibWizardData.WeightA2DEmptyLoadCell < _dbTwoFullCartridgesWeightA2DMinDelta ||
                    _wetWasteManager.CurrentWeightA2D - _wetWasteManager.LoadCellCalibWizardData.WeightA2DEmptyLoadCell > _dbTwoFullCartridgesWeightA2DMaxDelta)
                {
                    // Delta is CurrentWeightA2D minus WeightA2DEmptyLoadCell. Example: empty 1000
                    // and current 5000 give 4000, which passes for a range of [3500, 4500] but
                    // fails for [4100, 4500].
                    Logger.Log(LogLevel.Trace, $"IsWasteHasFullCartridgesAndDoorClosed: for Waste - Full Waste weight is wrong: " +
                                               $"EmptyLoadCellA2D = {_wetWasteManager.LoadCellCalibWizardData.WeightA2DEmptyLoadCell}, FullLoadCellA2D = {_wetWasteManager.CurrentWeightA2D}, " +
                                               $"currentDeltaA2D = {_wetWasteManager.CurrentWeightA2D - _wetWasteManager.LoadCellCalibWizardData.WeightA2DEmptyLoadCell}, " +
                                               $"valid range: [{_dbTwoFullCartridgesWeightA2DMinDelta}, {_dbTwoFullCartridgesWeightA2DMaxDelta}]");

                    // This bit is only reached with the door closed, since an open door returns
                    // before the weight is compared.
                    _wetWasteManager.LoadCellCalibWizardData.LoadCellCalibErrorsMask |= (uint)LoadCellCalibErrors.FullWasteWeightIsWrongMask;
                    return false;
                }

                Logger.Log(LogLevel.Trace, $"IsWasteHasFullCartridgesAndDoorClosed: OK: currentDeltaA2D = {_wetWasteManager.CurrentWeightA2D - _wetWasteManager.LoadCellCalibWizardData.WeightA2DEmptyLoadCell}, " +
                                           $"valid range: [{_dbTwoFullCartridgesWeightA2DMinDelta}, {_dbTwoFullCartridgesWeightA2DMaxDelta}]");
            }

            return true;
        }

        /// <summary>
        /// Returns at the first pending cartridge; false when CartridgeCount is zero.
        /// </summary>
        private bool IsAnyCartridgeSelected()
        {
            for(int cart=0; cart < _materialManager.CartridgeCount; cart++)
            {
                if (IsCartridgeShouldBeCalibrated(cart))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Only an explicit CalibrationFailed status counts as failure; null data or any other
        /// status, including not yet calibrated, passes.
        /// </summary>
        private bool AreAllCalibrationsSuccessful()
        {
            for (int cart = 0; cart < _materialManager.CartridgeCount; cart++)
            {
                if (_materialManager.CartridgesLoadCellCalibWizardData[cart].LoadCellCalibWizardData != null)
                {
                    // Any single failed cartridge ends the scan; the waste container is only
                    // checked if no cartridge failed.
                    if(_materialManager.CartridgesLoadCellCalibWizardData[cart].LoadCellCalibWizardData.LoadCellCalibStatus == LoadCellCalibStatus.CalibrationFailed)
                        return false;
                }
            }

            if (_wetWasteManager.LoadCellCalibWizardData != null)
            {
                if (_wetWasteManager.LoadCellCalibWizardData.LoadCellCalibStatus == LoadCellCalibStatus.CalibrationFailed)
                    return false;
            }
            
            return true;
        }

        /// <summary>
        /// Requires every cartridge slot and the waste container to have wizard data marked
        /// CalibrationSuccessful, whether or not they were selected; any null data fails.
        /// </summary>
        private bool AreAllCartridgesAndWasteContainerCalibratedSuccessfully()
        {
            for (int cart = 0; cart < _materialManager.CartridgeCount; cart++)
            {
                if (_materialManager.CartridgesLoadCellCalibWizardData[cart].LoadCellCalibWizardData == null)
                    return false;

                if (_materialManager.CartridgesLoadCellCalibWizardData[cart].LoadCellCalibWizardData.LoadCellCalibStatus != LoadCellCalibStatus.CalibrationSuccessful)
                    return false;
            }

            if (_wetWasteManager.LoadCellCalibWizardData == null)
                return false;
            else if(
                _wetWasteManager.LoadCellCalibWizardData.LoadCellCalibStatus != LoadCellCalibStatus.CalibrationSuccessful) 
                return false;

            return true;
        }

        /// <summary>
        /// Like the method above, but items without wizard data are ignored, so only existing
        /// entries must be successful; with no data at all it returns true.
        /// </summary>
        private bool IsFinishedSuccessfully()
        {
            for(int cart = 0; cart < _materialManager.CartridgeCount; cart++)
            {
                if (_materialManager.CartridgesLoadCellCalibWizardData[cart].LoadCellCalibWizardData != null && 
                    _materialManager.CartridgesLoadCellCalibWizardData[cart].LoadCellCalibWizardData.LoadCellCalibStatus != LoadCellCalibStatus.CalibrationSuccessful)
                    return false;
            }

            if (_wetWasteManager.LoadCellCalibWizardData != null &&
                _wetWasteManager.LoadCellCalibWizardData.LoadCellCalibStatus != LoadCellCalibStatus.CalibrationSuccessful)
                return false;

            return true;
        }

        /// <summary>
        /// Copies the current error masks into the matching wizard result entries and then hands
        /// the whole maintenance data object to MaintenanceOperationData. If either container is
        /// null, only an error is logged and nothing is published.
        /// </summary>
        private void PostResults()
        {
            if (_materialManager.LoadCellCalibrationMaintenanceData == null)
            {
                Logger.Log(LogLevel.Error, "LoadCellCalibrationMaintenanceData is 'null' in Materials Manager. Cannot update Maintenance Data.");
            }
            else if(_materialManager.LoadCellCalibrationMaintenanceData.LoadCellCalibrationWizardResult == null)
            {
                Logger.Log(LogLevel.Error, "LoadCellCalibrationMaintenanceData.LoadCellCalibrationWizardResult is 'null' in Materials Manager. Cannot update Maintenance Data.");
            }
            else
            {
                // CartridgesCalibResults is indexed by cartridge number, so it must hold an entry
                // for each index up to CartridgeCount.
                for (int cart = 0; cart < _materialManager.CartridgeCount; cart++)
                {
                    // Slots lacking either a result entry or wizard data keep whatever mask they
                    // had before.
                    if (_materialManager.LoadCellCalibrationMaintenanceData.LoadCellCalibrationWizardResult.CartridgesCalibResults[cart].Result == null ||
                        _materialManager.CartridgesLoadCellCalibWizardData[cart].LoadCellCalibWizardData == null)
                        continue;

                    _materialManager.LoadCellCalibrationMaintenanceData.LoadCellCalibrationWizardResult.CartridgesCalibResults[cart].Result.LoadCellCalibErrorsMask =
                        _materialManager.CartridgesLoadCellCalibWizardData[cart].LoadCellCalibWizardData.LoadCellCalibErrorsMask;
                }

                // The waste mask is copied only when both the result entry and the waste wizard
                // data exist.
                if (_materialManager.LoadCellCalibrationMaintenanceData.LoadCellCalibrationWizardResult.WasteCalibResult != null &&
                    _wetWasteManager.LoadCellCalibWizardData != null)
                    _materialManager.LoadCellCalibrationMaintenanceData.LoadCellCalibrationWizardResult.WasteCalibResult.LoadCellCalibErrorsMask =
                            _wetWasteManager.LoadCellCalibWizardData.LoadCellCalibErrorsMask;

                // Assigned on every successful call, even when no individual mask was copied.
                MaintenanceOperationData.LoadCellCalibrationMaintenanceData = _materialManager.LoadCellCalibrationMaintenanceData;
            }
        }
    }
}
