/*
 * Polls the printer's wet-waste readings on a background loop and turns the load-cell A2D reading
 * into a net weight in grams, using a stored slope and offset. It exposes container, fullness and
 * pump state as change-notifying properties. The constructor resolves error codes and then calls
 * Start, which loads parameters, writes derived A2D limits back through the parameter manager, and
 * launches the loop. Each pass, Update refreshes state in a fixed order, raises or clears alerts,
 * and ends with NotifyOnChange, which publishes an IWetWasteInfo snapshot through
 * WithValuePropertyChanged when a compared field changed. The calibration wizard records empty and
 * full readings, then calls LoadCellCalibrationFinished, which reloads slope and offset under the
 * shared lock and recomputes the limits. Dispose cancels the token that ends the loop.
 */
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Managers;
using Common.DataAccess.Interfaces;
using Common.Hardware;
using Common.Hardware.Devices.WasteAndMaterials;
using Common.Hardware.Interfaces.Printer;
using Common.Hardware.Printer;
using Common.Services;
using Common.Services.Errors;
using Common.Services.Interfaces;
using Common.Services.Interfaces.Errors;
using Common.Utilities;
using Jaldetia.Common.Utilities.Events;
using Jaldetia.Common.Utilities.Logging;
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;

namespace Common.Business.Managers
{
    /// <summary>
    /// Polling starts inside the constructor, so the instance is live as soon as it is built;
    /// Dispose must be called to stop the background loop.
    /// </summary>
    public class WetWasteManager : ManagerBase, IWetWasteManager
    {
        #region Fields

        /// <summary>
        /// Number of consecutive good polling passes needed before a debounced warning is cleared;
        /// with 3, the clear happens on the third good pass in a row.
        /// </summary>
        private const uint DebouncerThreshold = 3;
        /// <summary>
        /// The two simulated values are applied only in simulation, and only when the stored slope
        /// counts as zero and the stored offset is 0.
        /// </summary>
        private const float WetWasteSlopeSimulated = 7.5f;                    // As per 'cyclone_cmsimul.c -> CmSimWasteTrolleyCalibrationOffset'
        private const int WetWasteOffsetInGramsSimulated = -2000;             // As per 'cyclone_cmsimul.c -> CmSimWasteTrolleyCalibrationOffset'

        /// <summary>
        /// Net content weight in grams, with the container's own weight already subtracted; set to
        /// 0 while the load cell is disconnected or the container is absent.
        /// </summary>
        private int _wetWasteWeight;
        private bool _wetWasteDoorOpen;
        private bool _wetWasteContainerInplace;
        private bool _wetWasteContainerSync;
        private bool _wetWasteFull;
        private bool _wetWasteAlmostFull;
        /// <summary>
        /// Raw pump status and speed values copied from the printer's maintenance data on each
        /// pass.
        /// </summary>
        private int _rollerPumpInfoStatus;
        private int _serviceStationPumpInfoStatus;
        private int _serviceStationPumpSpeedStatus;
        private int _rollerPumpInnerSpeedStatus;
        private int _rollerPumpMiddleSpeedStatus;
        private int _rollerPumpOuterSpeedStatus;

        /// <summary>
        /// Delay between the end of one polling pass and the start of the next.
        /// </summary>
        private readonly TimeSpan _wetWasteInterval;
        private readonly IPrinter _printer;
        /// <summary>
        /// Not readonly because Dispose cancels, disposes and nulls it.
        /// </summary>
        private System.Threading.CancellationTokenSource _cancellationTokenSource;
        private readonly IParameterManager _parameterManager;
        private readonly IModelFactory _modelFactory;
        /// <summary>
        /// Assigned through ErrorManagerReference; while it is null, every ClearWarningAlert call
        /// in this class is skipped by the null-conditional.
        /// </summary>
        private IErrorManager _errorManager;
        /// <summary>
        /// Free space in grams that the container must exceed before the wizard waste-amount flag
        /// is set true.
        /// </summary>
        private int _neededAmountForWizard;
        /// <summary>
        /// Shared by the polling thread and LoadCellCalibrationFinished so that slope and offset
        /// are read and replaced together, never half-updated during a weight calculation.
        /// </summary>
        private readonly object _printingPreconditionsLock;

        /// <summary>
        /// Calibration values loaded once in Start; only slope and offset are reloaded later, by
        /// LoadCellCalibrationFinished.
        /// </summary>
        private int _wetWasteFullWeightInGrams;
        private float _wetWasteSlope;
        private int _wetWasteOffsetInGrams;
        private int _wetWasteContainerWeightInGrams;
        private int _wetWasteAlmostFullWeightInGrams;
        private int _wetWasteWeightGap;
        /// <summary>
        /// Parameter objects are kept, not just their values, so their Value can be changed and
        /// saved back through SetParameters.
        /// </summary>
        private IIntegerParameter _wetWasteMaxWeightInA2DParam;
        private IIntegerParameter _wetWasteMinWeightInA2DParam;
        private IIntegerParameter _wetWastLoadCellGapA2DParam;
        /// <summary>
        /// Gram value recorded as the full-container weight when the wizard captures the full
        /// reading.
        /// </summary>
        private int _dbTwoFullCartridgesWeightInGrams;

        /// <summary>
        /// Last snapshot published by NotifyOnChange; null until the first pass.
        /// </summary>
        private IWetWasteInfo _wetWasteInfoCurValues;
        /// <summary>
        /// Any raw A2D reading below this value is treated as a disconnected load cell.
        /// </summary>
        private int _loadCellDisconnectedThresholdA2D;

        // Error Codes
        private uint _notInPlaceErrorCode;
        /// <summary>
        /// Each debouncer counts consecutive good passes for its error and is reset to 0 by any bad
        /// pass.
        /// </summary>
        private uint _notInPlaceDebouncer;

        private uint _fullErrorCode;
        private uint _fullDebouncer;

        private uint _pumpTimeoutErrorCode;
        private uint _pumpTimeoutDebouncer;

        #endregion

        #region Events

        /// <summary>
        /// Raised with the name "WetWasteInfo" and the current snapshot whenever NotifyOnChange
        /// detects a change.
        /// </summary>
        public event EventHandler<PropertyChangedWithValueEventArgs> WithValuePropertyChanged;

        #endregion

        #region Constructor

        /// <summary>
        /// Throws ArgumentNullException only for a null printer or parameterManager. Because Start
        /// runs here, polling begins before ErrorManagerReference or AlertManager can be assigned.
        /// </summary>
        public WetWasteManager(IPrinter printer, IParameterManager parameterManager, TimeSpan wetWasteInterval, IErrorHandler errorHandler, bool isSimulated, IModelFactory modelFactory)
            : base(errorHandler)
        {
            if (printer is null)
                throw new ArgumentNullException(nameof(printer));

            if (parameterManager is null)
                throw new ArgumentNullException(nameof(parameterManager));

            _printer = printer;
            _parameterManager = parameterManager;
            _wetWasteInterval = wetWasteInterval;
            _wetWasteWeight = 0;
            _rollerPumpInfoStatus = 0;
            _serviceStationPumpInfoStatus = 0;
            _rollerPumpInnerSpeedStatus = 0;
            _rollerPumpMiddleSpeedStatus = 0;
            _rollerPumpOuterSpeedStatus = 0;
            _serviceStationPumpSpeedStatus = 0;
            _wetWasteDoorOpen = false;
            // Initial state assumes the container is present and synced until the first poll reads
            // the printer.
            _wetWasteContainerInplace = true;
            _wetWasteContainerSync = true;
            _wetWasteFull = false;
            _wetWasteAlmostFull = false;
            _modelFactory = modelFactory;

            _neededAmountForWizard = 0;
            _printingPreconditionsLock = new object();

            // Picks the first non-warning table entry whose description contains the text. When
            // nothing matches, the default entry's Value is null, so the code becomes 0, and the
            // not-in-place clearing logic is then skipped.
            _notInPlaceErrorCode = ErrorHeaderDecoder.ErrorTable.Where(entry => entry.Value.Description.Contains("Wet waste not in place") &&
                                                                                !ErrorEvaluator.IsWarning(entry.Key))
                                                                .FirstOrDefault().Value?.Code ?? 0;
            // A code of 0 here disables the debounced clear in UpdateWetWasteFull.
            _fullErrorCode = ErrorHeaderDecoder.ErrorTable.Where(entry => entry.Value.Description.Contains("Wet waste full") &&
                                                                          !ErrorEvaluator.IsWarning(entry.Key)).FirstOrDefault().Value?.Code ?? 0;

            // A code of 0 here makes the product in UpdatePumpError zero, so the pump status is
            // never judged good.
            _pumpTimeoutErrorCode = ErrorHeaderDecoder.ErrorTable.Where(entry => entry.Value.Description.Contains("Wet waste timeout waiting for pump") &&
                                                                                !ErrorEvaluator.IsWarning(entry.Key))
                                                                .FirstOrDefault().Value?.Code ?? 0;
            _notInPlaceDebouncer = 0;
            _fullDebouncer = 0;
            _pumpTimeoutDebouncer = 0;

            // Parameters load and the A2D limits are written during construction; registration
            // below happens only after the loop is already running.
            Start(isSimulated);

            // Makes this instance reachable through InterfaceRepository under IWetWasteManager.
            InterfaceRepository.Add(typeof(IWetWasteManager), this);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Like the other state properties, the private setter ignores equal values, so
        /// NotifyPropertyChanged fires only when a poll actually changes the value.
        /// </summary>
        public int WetWasteWeight
        {
            get => _wetWasteWeight;
            private set
            {
                if (value == _wetWasteWeight)
                    return;

                _wetWasteWeight = value;
                NotifyPropertyChanged();
            }
        }

        public bool WetWasteDoorOpen
        {
            get => _wetWasteDoorOpen;
            private set
            {
                if (value == _wetWasteDoorOpen)
                    return;

                _wetWasteDoorOpen = value;
                NotifyPropertyChanged();
            }
        }

        public bool WetWasteContainerInplace
        {
            get => _wetWasteContainerInplace;
            private set
            {
                if (value == _wetWasteContainerInplace)
                    return;

                _wetWasteContainerInplace = value;
                NotifyPropertyChanged();
            }
        }

        public bool WetWasteContainerSync
        {
            get => _wetWasteContainerSync;
            private set
            {
                if (value == _wetWasteContainerSync)
                    return;

                _wetWasteContainerSync = value;
                NotifyPropertyChanged();
            }
        }

        public bool WetWasteFull
        {
            get => _wetWasteFull;
            private set
            {
                if (value == _wetWasteFull)
                    return;

                _wetWasteFull = value;
                NotifyPropertyChanged();
            }
        }

        public bool WetWasteAlmostFull
        {
            get => _wetWasteAlmostFull;
            private set
            {
                if (value == _wetWasteAlmostFull)
                    return;

                _wetWasteAlmostFull = value;
                NotifyPropertyChanged();
            }
        }

        public int RollerPumpInfoStatus
        {
            get => _rollerPumpInfoStatus;
            private set
            {
                if (value == _rollerPumpInfoStatus)
                    return;

                _rollerPumpInfoStatus = value;
                NotifyPropertyChanged();
            }
        }

        public int ServiceStationPumpInfoStatus
        {
            get => _serviceStationPumpInfoStatus;
            private set
            {
                if (value == _serviceStationPumpInfoStatus)
                    return;

                _serviceStationPumpInfoStatus = value;
                NotifyPropertyChanged();
            }
        }

        public int RollerPumpInnerSpeedStatus
        {
            get => _rollerPumpInnerSpeedStatus;
            private set
            {
                if (value == _rollerPumpInnerSpeedStatus)
                    return;

                _rollerPumpInnerSpeedStatus = value;
                NotifyPropertyChanged();
            }
        }

        public int RollerPumpMiddleSpeedStatus
        {
            get => _rollerPumpMiddleSpeedStatus;
            private set
            {
                if (value == _rollerPumpMiddleSpeedStatus)
                    return;

                _rollerPumpMiddleSpeedStatus = value;
                NotifyPropertyChanged();
            }
        }

        public int RollerPumpOuterSpeedStatus
        {
            get => _rollerPumpOuterSpeedStatus;
            private set
            {
                if (value == _rollerPumpOuterSpeedStatus)
                    return;

                _rollerPumpOuterSpeedStatus = value;
                NotifyPropertyChanged();
            }
        }

        public int ServiceStationPumpSpeedStatus
        {
            get => _serviceStationPumpSpeedStatus;
            private set
            {
                if (value == _serviceStationPumpSpeedStatus)
                    return;

                _serviceStationPumpSpeedStatus = value;
                NotifyPropertyChanged();
            }
        }

        public IAlertManager AlertManager { get; set; }

        #endregion

        #region Manager API

        /// <summary>
        /// Slope and offset are loaded first, because the simulated defaults may replace them, and
        /// every later calculation here uses the final values.
        /// </summary>
        private void Start(bool isSimulated)
        {
            _cancellationTokenSource = new System.Threading.CancellationTokenSource();

            #region Load parameters

            _wetWasteSlope = _parameterManager.GetFloatValue(ParameterIDs.WET_WASTE_SLOPE);
            _wetWasteOffsetInGrams = _parameterManager.GetIntegerValue(ParameterIDs.WET_WASTE_OFFSET);

            // In simulation, uncalibrated stored values are replaced before any limit is derived
            // from them.
            if (isSimulated)
                InitSimulatedCalibrations();

            _wetWasteFullWeightInGrams = _parameterManager.GetIntegerValue(ParameterIDs.WET_WASTE_FULL_WEIGHT_IN_GRAMS);
            _wetWasteContainerWeightInGrams = _parameterManager.GetIntegerValue(ParameterIDs.WET_WASTE_CONTAINER_WEIGHT_IN_GRAMS);
            _wetWasteAlmostFullWeightInGrams = _parameterManager.GetIntegerValue(ParameterIDs.WET_WASTE_ALMOST_FULL_WEIGHT_IN_GRAMS);
            _wetWasteWeightGap = _parameterManager.GetIntegerValue(ParameterIDs.WET_WASTE_TOLERANCE);

            // Read with an as-cast, so the stored objects are the ones whose Value the
            // calculations overwrite and save.
            _wetWasteMaxWeightInA2DParam = _parameterManager.GetParameter(ParameterIDs.WET_WASTE_MAX_WEIGHT_IN_A2D) as IIntegerParameter;
            _wetWasteMinWeightInA2DParam = _parameterManager.GetParameter(ParameterIDs.WET_WASTE_MIN_WEIGHT_IN_A2D) as IIntegerParameter;
            _wetWastLoadCellGapA2DParam = _parameterManager.GetParameter(ParameterIDs.WET_WASTE_LOAD_CELL_GAP_A2D) as IIntegerParameter;
            _dbTwoFullCartridgesWeightInGrams = _parameterManager.GetIntegerValue(ParameterIDs.WET_WASTE_DB_TWO_FULL_CARTRIDGES_WEIGHT_IN_GRAMS);
            _loadCellDisconnectedThresholdA2D = _parameterManager.GetIntegerValue(ParameterIDs.WET_WASTE_LOAD_CELL_DISCONNECTED_THRESHOLD);

            // The printer's calibration object receives the slope and offset before the A2D limits
            // are derived.
            SetWasteSlopeAndOffsetInStatusMonitor();

            // Sync DB params with LoadCell params in FW (only upon start or upon 'Pressing Save In WinCyclone')
            CalculateToleranceA2DAndSendToFW();
            CalculateGapA2DAndSendToFW();
            // Raises the calibration-needed warning at startup when the slope counts as zero and
            // the load cell is connected.
            CheckWetWasteCalibrationIsNeeded();

            #endregion

            // This is the polling loop. Each pass runs Update and then waits _wetWasteInterval.
            // Cancellation during the delay throws, so the catch ends the loop. An exception
            // thrown from Update is logged and polling continues with the next pass.
            Task.Run(() =>
            {
                // Checked once per pass; Dispose sets cancellation, so the loop stops at the next
                // check or during the pending delay.
                while (!_cancellationTokenSource.IsCancellationRequested)
                {
                    try
                    {
                        try
                        {
                            Update();
                        }
                        catch (Exception ex)
                        {
                            Logger.Log(LogLevel.Error, $"WetWasteManager - Update failed during polling pass: {ex}");
                        }
                        // A cancelled delay makes Wait throw, which escapes the inner try and
                        // reaches the outer catch that ends the task.
                        Task.Delay(_wetWasteInterval, _cancellationTokenSource.Token).Wait();
                    }
                    catch
                    {
                        // The System is terminating (No need to handle exceptions)..
                        return;
                    }
                }
            }, _cancellationTokenSource.Token);
        }

        /// <summary>
        /// When the cell reads as disconnected, it raises the error during the printing states
        /// PrintingPreInit, Printing, ResumingPrint and PrintingPaused, and the warning in any
        /// other state, then returns true. When connected, it clears only the warning code and
        /// returns false.
        /// </summary>
        private bool ShowWasteLoadCellIsDisconnectedWarningIfNeeded()
        {
            if (IsWasteLoadCellDisconnected)
            {
                if (_printer.Status == PrinterStatus.PrintingPreInit ||
                    _printer.Status == PrinterStatus.Printing ||
                    _printer.Status == PrinterStatus.ResumingPrint ||
                    _printer.Status == PrinterStatus.PrintingPaused)
                {
                    RaiseErrorEvent(CycloneErrorsAlerts.WasteLoadCellDisconnectedError.Code);
                }
                else
                {
                    RaiseErrorEvent(CycloneErrorsAlerts.WasteLoadCellDisconnectedWarning.Code);
                }

                return true;
            }
            else
            {
                _errorManager?.ClearWarningAlert(CycloneErrorsAlerts.WasteLoadCellDisconnectedWarning.Code);
            }

            return false;
        }

        /// <summary>
        /// Compares the raw A2D reading, not grams; for example, a threshold of 100 and a reading
        /// of 40 count as disconnected.
        /// </summary>
        private bool IsWasteLoadCellDisconnected => _printer.Maintenance.WetWasteLoadcell < _loadCellDisconnectedThresholdA2D;
        /// <summary>
        /// Applies the simulated slope and offset only when the stored slope is at most 0.01 and
        /// the offset is 0, and writes them through the parameter manager. Otherwise it only logs
        /// the values it kept.
        /// </summary>
        private void InitSimulatedCalibrations() // From 'WetWasteManager()'
        {
            if (CheckSlopeZero(_wetWasteSlope) && _wetWasteOffsetInGrams == 0)
            {
                _wetWasteSlope = WetWasteSlopeSimulated;
                _wetWasteOffsetInGrams = WetWasteOffsetInGramsSimulated;

                _parameterManager.SetValue(ParameterIDs.WET_WASTE_SLOPE, WetWasteSlopeSimulated, true, false);
                _parameterManager.SetValue(ParameterIDs.WET_WASTE_OFFSET, WetWasteOffsetInGramsSimulated, true, false);

                Logger.Log(LogLevel.Debug, $"### Simulated LoadCellCalibration: Set parameter for WetWasteSlope: Slope = {WetWasteSlopeSimulated}.");
                Logger.Log(LogLevel.Debug, $"### Simulated LoadCellCalibration: Set parameter for WetWasteOffset: Offset = {WetWasteOffsetInGramsSimulated}.");
            }
            else
            {
                Logger.Log(LogLevel.Debug, $"### Ignored Simulated LoadCellCalibration: WetWasteSlope = {_wetWasteSlope}.");
                Logger.Log(LogLevel.Debug, $"### Ignored Simulated LoadCellCalibration: WetWasteOffset = {_wetWasteOffsetInGrams}.");
            }
        }

        /// <summary>
        /// Order matters. In-place status is read before the weight because the weight is forced to
        /// 0 without a container. The weight is computed before the almost-full and wizard checks
        /// that use it. NotifyOnChange runs last so its snapshot reflects this whole pass.
        /// </summary>
        private void Update()
        {
            UpdateWetWasteDoorOpen();
            UpdateWetWasteCartridgeInplace();
            UpdateWetWasteContainerSync();
            UpdateWetWasteFull();
            UpdateWetWasteWeight();
            CheckWetWasteAlmostFull();
            UpdateWasteAmountForWizard();
            UpdateWetWasteInfo();
            UpdateWetWastePumpsStatus();
            ShowWasteLoadCellIsDisconnectedWarningIfNeeded();
            CheckWetWasteCalibrationIsNeeded();

            NotifyOnChange();
        }

        /// <summary>
        /// On the first call it stores the snapshot and fires, and the comparison then sees equal
        /// values. Later calls fire only when one of the eight compared fields differs, and then
        /// replace the stored snapshot.
        /// </summary>
        private void NotifyOnChange()
        {
            bool fireChangeEvent = false;

            IWetWasteInfo newWetWasteInfoValues = GetWetWasteInfo();

            if (_wetWasteInfoCurValues == null)
            {
                _wetWasteInfoCurValues = newWetWasteInfoValues;
                fireChangeEvent = true;
            }
            
            if (_wetWasteInfoCurValues.WetWasteWeightInPercent != newWetWasteInfoValues.WetWasteWeightInPercent ||
                _wetWasteInfoCurValues.WetWasteInPlace != newWetWasteInfoValues.WetWasteInPlace ||
                _wetWasteInfoCurValues.WetWasteAlmostFull != newWetWasteInfoValues.WetWasteAlmostFull ||
                _wetWasteInfoCurValues.WetWasteFull != newWetWasteInfoValues.WetWasteFull ||
                _wetWasteInfoCurValues.LoadCellAtoD != newWetWasteInfoValues.LoadCellAtoD ||
                _wetWasteInfoCurValues.WetWasteWeight != newWetWasteInfoValues.WetWasteWeight ||
                _wetWasteInfoCurValues.RollerPumpStatus != newWetWasteInfoValues.RollerPumpStatus ||
                _wetWasteInfoCurValues.ServiceStationPumpStatus != newWetWasteInfoValues.ServiceStationPumpStatus)
            {
                _wetWasteInfoCurValues = newWetWasteInfoValues;
                fireChangeEvent = true;
            }

            if (fireChangeEvent)
            {
                WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs("WetWasteInfo", _wetWasteInfoCurValues));
            }
        }

        /// <summary>
        /// Builds a new snapshot on every call. The percent is truncated, clamped to 0..100 and
        /// rounded to the nearest 5 with integer division. For example, 3400 g of 8000 g gives
        /// 0.425, then 42, then (42+2)/5*5 = 40; a value of 43 gives 45. The full flag forces 100.
        /// </summary>
        public IWetWasteInfo GetWetWasteInfo()
        {
            float percentage = (WetWasteWeight / (float)_wetWasteFullWeightInGrams);
            int wetWasteWeightInPercent = (int)(percentage * 100.0f);

            wetWasteWeightInPercent = wetWasteWeightInPercent > 100 ? 100 : wetWasteWeightInPercent;
            wetWasteWeightInPercent = wetWasteWeightInPercent < 0 ? 0 : wetWasteWeightInPercent;

            // Make sure displayed value (in UI) will be rounded to the nearest multiple of 5
            wetWasteWeightInPercent = ((wetWasteWeightInPercent + 2) / 5) * 5;

            // override percent upon FULL
            if (WetWasteFull)
                wetWasteWeightInPercent = 100;

            // Besides the rounded percent, the snapshot carries the raw A2D reading, the gram
            // weight, both pump info statuses and the disconnected flag.
            IWetWasteInfo value = _modelFactory.CreateWetWasteInfo(wetWasteWeightInPercent, WetWasteContainerInplace, WetWasteAlmostFull, WetWasteFull, _printer.Maintenance.WetWasteLoadcell, WetWasteWeight, RollerPumpInfoStatus, ServiceStationPumpInfoStatus, IsWasteLoadCellDisconnected);

            return value;
        }

        /// <summary>
        /// Built on demand from the last polled speeds; no event publishes it.
        /// </summary>
        public IWetWastePumpsData GetWetWastePumpsData()
        {
            IWetWastePumpsData value = _modelFactory.CreateWetWastePumpsData(RollerPumpInnerSpeedStatus, RollerPumpMiddleSpeedStatus, RollerPumpOuterSpeedStatus, ServiceStationPumpSpeedStatus);

            return value;
        }

        /// <summary>
        /// The status is good only when the error code and all four pump speeds are non-zero, since
        /// any zero makes the product 0. After three consecutive good passes the timeout warning is
        /// cleared once; this method never raises it.
        /// </summary>
        private void UpdatePumpError()
        {
            bool statusIsGood = _pumpTimeoutErrorCode * RollerPumpInnerSpeedStatus * RollerPumpMiddleSpeedStatus * RollerPumpOuterSpeedStatus * ServiceStationPumpSpeedStatus != 0;

            if (IsReturnToGoodDebounced(statusIsGood, ref _pumpTimeoutDebouncer, DebouncerThreshold))
                _errorManager?.ClearWarningAlert(_pumpTimeoutErrorCode);
        }


        /// <summary>
        /// Reads the printer's maintenance flags directly instead of the cached properties, so the
        /// result reflects the printer's values at call time, not at the last poll.
        /// </summary>
        public bool IsWasteEnabled()
        {
            return !_printer.Maintenance.WetWasteDoorOpen &&
                   _printer.Maintenance.WasteContainerPresent &&
                   !_printer.Maintenance.WetWasteContainerFull;
        }

        /// <summary>
        /// Copies both pump info statuses, then writes a percent back to the printer by integer
        /// division, for example 3400*100/8000 = 42. Unlike GetWetWasteInfo, this value is neither
        /// clamped nor rounded to 5.
        /// </summary>
        private void UpdateWetWasteInfo()
        {
            RollerPumpInfoStatus = _printer.Maintenance.RollerPumpStatus;
            ServiceStationPumpInfoStatus = _printer.Maintenance.ServiceStationPumpStatus;

            // Waste container level in percent
            _printer.Maintenance.WasteContainerLevelPercent = WetWasteWeight * 100 / _wetWasteFullWeightInGrams;
        }

        /// <summary>
        /// Pump indices are resolved on each pass. An index at or past the end of the speed list
        /// yields 0 for that pump. UpdatePumpError runs only when the list is non-empty, so an
        /// empty list leaves its debouncer untouched.
        /// </summary>
        private void UpdateWetWastePumpsStatus()
        {
            // Check if there are any pumps detected
            if (_printer.Maintenance.PumpSpeeds.Count == 0)
            {
                // No pumps detected
                RollerPumpInnerSpeedStatus = 0;
                RollerPumpMiddleSpeedStatus = 0;
                RollerPumpOuterSpeedStatus = 0;
                ServiceStationPumpSpeedStatus = 0;
            }
            else
            {
                // Pumps detected
                int rollerPumpInnerIndex = (int)_printer.GetWastePumpIndexFromPumpId(WetWasteAndMaterialPumpId.ROLLER_PUMP_INNER);
                int rollerPumpMiddleIndex = (int)_printer.GetWastePumpIndexFromPumpId(WetWasteAndMaterialPumpId.ROLLER_PUMP_MIDDLE);
                int rollerPumpOuterIndex = (int)_printer.GetWastePumpIndexFromPumpId(WetWasteAndMaterialPumpId.ROLLER_PUMP_OUTER);
                int SSPumpIndex = (int)_printer.GetWastePumpIndexFromPumpId(WetWasteAndMaterialPumpId.SERVICE_STATION_PUMP);

                RollerPumpInnerSpeedStatus = _printer.Maintenance.PumpSpeeds.Count > rollerPumpInnerIndex ? _printer.Maintenance.PumpSpeeds[rollerPumpInnerIndex] : 0;
                RollerPumpMiddleSpeedStatus = _printer.Maintenance.PumpSpeeds.Count > rollerPumpMiddleIndex ? _printer.Maintenance.PumpSpeeds[rollerPumpMiddleIndex] : 0;
                RollerPumpOuterSpeedStatus = _printer.Maintenance.PumpSpeeds.Count > rollerPumpOuterIndex ? _printer.Maintenance.PumpSpeeds[rollerPumpOuterIndex] : 0;
                ServiceStationPumpSpeedStatus = _printer.Maintenance.PumpSpeeds.Count > SSPumpIndex ? _printer.Maintenance.PumpSpeeds[SSPumpIndex] : 0;

                UpdatePumpError();
            }
        }

        /// <summary>
        /// The full flag comes from the printer, not from the computed weight. The warning is
        /// cleared after three consecutive not-full passes; with a code of 0 the short-circuit
        /// skips the debouncer entirely.
        /// </summary>
        private void UpdateWetWasteFull()
        {
            WetWasteFull = _printer.Maintenance.WetWasteContainerFull;

            if (_fullErrorCode != 0 && IsReturnToGoodDebounced(!WetWasteFull, ref _fullDebouncer, DebouncerThreshold))
            {
                _errorManager?.ClearWarningAlert(_fullErrorCode);
            }
        }

        /// <summary>
        /// Mirrors the printer's sync flag; nothing in this class acts on it.
        /// </summary>
        private void UpdateWetWasteContainerSync()
        {
            WetWasteContainerSync = _printer.Maintenance.WetWasteContainerSync;
        }

        /// <summary>
        /// Returns true only on the pass where the count reaches the threshold. Three good passes
        /// move the count 0→1→2→3 and return true on the third. Further good passes keep it at 3
        /// and return false, so the caller clears once per recovery. Any bad pass resets the count
        /// to 0. A threshold of 0 never returns true.
        /// </summary>
        private bool IsReturnToGoodDebounced(bool statusIsGood, ref uint debouncer, uint goodThreshold)
        {
            if (statusIsGood)
            {
                if (debouncer < goodThreshold)
                {
                    if (goodThreshold == ++debouncer)
                    {
                        return true;
                    }
                }
            }
            else
            {
                debouncer = 0;
            }

            return false;
        }
        /// <summary>
        /// Container presence comes from the printer; the not-in-place warning is cleared after
        /// three consecutive present passes, and only when its code was found.
        /// </summary>
        private void UpdateWetWasteCartridgeInplace()
        {
            WetWasteContainerInplace = _printer.Maintenance.WasteContainerPresent;

            if (_notInPlaceErrorCode != 0 && IsReturnToGoodDebounced(WetWasteContainerInplace, ref _notInPlaceDebouncer, DebouncerThreshold))
            {
                _errorManager?.ClearWarningAlert(_notInPlaceErrorCode);
            }
        }

        private void UpdateWetWasteDoorOpen()
        {
            // Wet waste door open
            WetWasteDoorOpen = _printer.Maintenance.WetWasteDoorOpen;
        }

        /// <summary>
        /// The almost-full band is [almost-full weight, full weight) and needs the container in
        /// place. With 6000 and 8000, a weight of 7999 raises the alert, while 8000 clears it. The
        /// alert is raised again on every pass spent inside the band.
        /// </summary>
        private void CheckWetWasteAlmostFull()
        {
            if (WetWasteWeight >= _wetWasteAlmostFullWeightInGrams && WetWasteWeight < _wetWasteFullWeightInGrams && WetWasteContainerInplace)
            {
                // Waste container is almost full
                WetWasteAlmostFull = true;

                RaiseErrorEvent(CycloneErrorsAlerts.WetWasteAlmostFull.Code);
            }
            else
            {
                WetWasteAlmostFull = false;
                _errorManager?.ClearWarningAlert(CycloneErrorsAlerts.WetWasteAlmostFull.Code);
            }
        }

        /// <summary>
        /// Raised when the slope counts as zero and the load cell is connected. Otherwise it is
        /// cleared, including while disconnected, where the disconnected alert applies instead.
        /// </summary>
        private void CheckWetWasteCalibrationIsNeeded()
        {
            if (CheckSlopeZero(_wetWasteSlope) && !IsWasteLoadCellDisconnected)
            {
                RaiseErrorEvent(CycloneErrorsAlerts.WasteLoadCellCalibrationIsNeededWarning.Code);
            }
            else
            {
                _errorManager?.ClearWarningAlert(CycloneErrorsAlerts.WasteLoadCellCalibrationIsNeededWarning.Code);
            }
        }

        /// <summary>
        /// Also reports the disconnected state to the printer on each pass. With the container
        /// present, grams = slope × A2D + offset − container weight. For example, 7.5 × 2000 − 2000
        /// − 1500 = 11500, and the int cast truncates toward zero.
        /// </summary>
        private void UpdateWetWasteWeight()
        {
            if (IsWasteLoadCellDisconnected)
            {
                WetWasteWeight = 0;
                _printer.IsWasteLoadCellDisconnected = true;
            }
            else
            {
                _printer.IsWasteLoadCellDisconnected = false;
                if (!WetWasteContainerInplace)
                {
                    // Case of Change of Waste During Print/Standby: Trolley EMPTY
                    WetWasteWeight = 0;
                }
                else
                {
                    // Case of Change of Waste During Print/Standby: Trolley In Place
                    int currentATODValuePercent = _printer.Maintenance.WetWasteLoadcell;

                    // Held so that slope and offset come from the same calibration if
                    // LoadCellCalibrationFinished replaces them concurrently.
                    lock (_printingPreconditionsLock)
                    {
                        WetWasteWeight = (int)((_wetWasteSlope * currentATODValuePercent) + _wetWasteOffsetInGrams - _wetWasteContainerWeightInGrams);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Cancelling wakes the pending delay so the loop exits; the source is then disposed and
        /// nulled so a second Dispose skips it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_cancellationTokenSource != null)
                {
                    _cancellationTokenSource.Cancel();
                    _cancellationTokenSource.Dispose();
                    _cancellationTokenSource = null;
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Until this is set, alert clearing is skipped; raising still goes through
        /// RaiseErrorEvent.
        /// </summary>
        public IErrorManager ErrorManagerReference
        {
            get => _errorManager;
            set
            {
                if (value == _errorManager)
                    return;

                _errorManager = value;
            }
        }

        /// <summary>
        /// Does nothing when the printer has no calibration object; otherwise copies the current
        /// slope and offset to it.
        /// </summary>
        private void SetWasteSlopeAndOffsetInStatusMonitor()
        {
            if(_printer.WasteLoadCellCalibration == null)
                return;

            _printer.WasteLoadCellCalibration.Slope = _wetWasteSlope;
            _printer.WasteLoadCellCalibration.Offset = _wetWasteOffsetInGrams;
        }

        /// <summary>
        /// Any slope at or below 0.01 counts as uncalibrated, including negative slopes; for
        /// example, 0.005 returns true.
        /// </summary>
        private bool CheckSlopeZero(float slope)
        {
            return slope <= 0.01;
        }

        /// <summary>
        /// The flag is true only when calibrated (slope above 0.01 and offset non-zero) and the
        /// free space strictly exceeds the needed amount. With 8000 g full, 5000 g present and 3000
        /// g needed, 3000 &gt; 3000 is false. It runs on every pass and can be called directly
        /// after NeededAmountForWizard changes.
        /// </summary>
        public void UpdateWasteAmountForWizard()
        {
            lock (_printingPreconditionsLock)
            {
                // Check if the waste amount in the cartridge is enough to start printing process
                if (!CheckSlopeZero(_wetWasteSlope) && _wetWasteOffsetInGrams != 0 &&
                    _wetWasteFullWeightInGrams - WetWasteWeight > NeededAmountForWizard )
                {
                    _printer.SetIsWasteAmountForWizard(true);
                }
                else
                {
                    _printer.SetIsWasteAmountForWizard(false);
                }
            }
        }

        /// <summary>
        /// A new value takes effect the next time UpdateWasteAmountForWizard runs, either by
        /// polling or by a direct call.
        /// </summary>
        public int NeededAmountForWizard
        {
            get => _neededAmountForWizard;
            set
            {
                if (value == _neededAmountForWizard)
                    return;

                _neededAmountForWizard = value;
                NotifyPropertyChanged();
            }
        }
        #region Load Cell Calibration

        /// <summary>
        /// Both Take methods do nothing unless this is set, its item is selected, and its status is
        /// Succeeded.
        /// </summary>
        public ILoadCellCalibWizardData LoadCellCalibWizardData { get; set; }

        public bool LoadCellCalibrationWizardRestarted { get; set; }

        public bool IsWasteContainerSelectedInWizard { get; set; }

        /// <summary>
        /// Stores the raw A2D reading taken with the load cell empty.
        /// </summary>
        public void TakeWeightA2DForSelectedWasteContainerWhenLoadCellEmpty()
        {
            if (LoadCellCalibWizardData != null && LoadCellCalibWizardData.IsItemSelectedInWizard &&
                LoadCellCalibWizardData.LoadCellCalibStatus == LoadCellCalibStatus.Succeeded)
            {
                LoadCellCalibWizardData.WeightA2DEmptyLoadCell = _printer.Maintenance.WetWasteLoadcell;
                Logger.Log(LogLevel.Debug, $"Load Cell Calibration - Waste Load Cell A2D when empty: WeightA2DEmptyLoadCell = {LoadCellCalibWizardData.WeightA2DEmptyLoadCell} [A2D]");
            }
        }

        /// <summary>
        /// Stores the current raw A2D reading together with the configured two-full-cartridges
        /// weight, giving the wizard a second point in grams.
        /// </summary>
        public void TakeWeightA2DForSelectedWasteContainerWhenLoadCellFull()
        {
            if (LoadCellCalibWizardData != null && LoadCellCalibWizardData.IsItemSelectedInWizard &&
                LoadCellCalibWizardData.LoadCellCalibStatus == LoadCellCalibStatus.Succeeded)
            {
                LoadCellCalibWizardData.WeightA2DFullContainerLoadCell = CurrentWeightA2D;
                LoadCellCalibWizardData.FullContainerWeightInGrams = _dbTwoFullCartridgesWeightInGrams;
                Logger.Log(LogLevel.Debug, $"Load Cell Calibration - Waste Load Cell A2D when full: WeightA2DFullContainerLoadCell = {LoadCellCalibWizardData.WeightA2DFullContainerLoadCell} [A2D]");
            }
        }

        public int CurrentWeightA2D => _printer.Maintenance.WetWasteLoadcell;
        /// <summary>
        /// Slope and offset are reloaded together under the lock, so the polling thread never
        /// combines an old slope with a new offset. The rest repeats Start's sync sequence, then
        /// clears the not-calibrated error.
        /// </summary>
        public void LoadCellCalibrationFinished()
        {
            lock (_printingPreconditionsLock)
            {
                _wetWasteSlope = _parameterManager.GetFloatValue(ParameterIDs.WET_WASTE_SLOPE);
                _wetWasteOffsetInGrams = _parameterManager.GetIntegerValue(ParameterIDs.WET_WASTE_OFFSET);
            }

            SetWasteSlopeAndOffsetInStatusMonitor();
            CalculateToleranceA2DAndSendToFW();
            CalculateGapA2DAndSendToFW();
            CheckWetWasteCalibrationIsNeeded();
            _errorManager?.ClearWarningAlert(CycloneErrorsAlerts.WasteLoadCellIsNotCalibratedError.Code);
        }

        // Inner A2D Min + Tolerance values are calculated upon start and after 'Load Cell Calibration'
        // 'Inner A2D Tolerance' 'Gap Between Containers' Are sent to FW (from Bootup + Load Cell Calibration)
        private void CalculateToleranceA2DAndSendToFW()
        {
            // When the slope counts as zero, both limits are written as 0 rather than dividing by
            // it.
            bool slopeIsZero = CheckSlopeZero(_wetWasteSlope);

            #region Tolerance A2D Param Update

            // Inverts the weight formula at net weight equal to the full weight. For example,
            // (8000 + 1500 − (−2000)) / 7.5 = 1533.3, stored as 1533.
            float inA2DtoleranceMaxFromAppBoot = 0;
            if (!slopeIsZero)
            {
                inA2DtoleranceMaxFromAppBoot = (_wetWasteFullWeightInGrams + _wetWasteContainerWeightInGrams - _wetWasteOffsetInGrams) / _wetWasteSlope;
            }
            _wetWasteMaxWeightInA2DParam.Value = (int)inA2DtoleranceMaxFromAppBoot;

            float inA2DtoleranceMinFromAppBoot = 0;
            if (!slopeIsZero)
            {
                // A2D reading at net weight 0, meaning an empty container: (1500 + 2000) / 7.5 =
                // 466.7, stored as 466.
                inA2DtoleranceMinFromAppBoot = (_wetWasteContainerWeightInGrams - _wetWasteOffsetInGrams) / _wetWasteSlope;
            }
            _wetWasteMinWeightInA2DParam.Value = (int)inA2DtoleranceMinFromAppBoot;

            // Both limits are saved in a single call.
            _parameterManager.SetParameters(new IParameter[] { _wetWasteMaxWeightInA2DParam, _wetWasteMinWeightInA2DParam }, true, false);
            Logger.Log(LogLevel.Debug, $"Load Cell Calibration - Save in DB and send to FW => WetWasteMaxWeightInA2D = {_wetWasteMaxWeightInA2DParam.Value} [A2D], WetWasteMinWeightInA2D = {_wetWasteMinWeightInA2DParam.Value} [A2D]");

            #endregion
        }

        /// <summary>
        /// Converts the gram tolerance to A2D counts and rounds up, so the gap never covers fewer
        /// grams than the tolerance. For example, 100 / 7.5 = 13.3 gives 14, and 14 × 7.5 = 105 g.
        /// A zero slope writes 0.
        /// </summary>
        private void CalculateGapA2DAndSendToFW()
        {
            bool slopeIsZero = CheckSlopeZero(_wetWasteSlope);

            #region Gap A2D Param Update

            float loadCellGapA2D = 0;
            if (!slopeIsZero)
            {
                loadCellGapA2D = _wetWasteWeightGap / _wetWasteSlope;
            }
            _wetWastLoadCellGapA2DParam.Value = (int)(Math.Ceiling(loadCellGapA2D));

            _parameterManager.SetParameters(new IParameter[] { _wetWastLoadCellGapA2DParam }, true, false);
            Logger.Log(LogLevel.Debug, $"Load Cell Calibration - WetWasteLoadCellGapA2D: before rounding up: {loadCellGapA2D}, => Save in DB and send to FW: after rounding up: {_wetWastLoadCellGapA2DParam.Value} [A2D]");

            #endregion
        }

        /// <summary>
        /// Bypass sets both limits to their parameters' MaxValue and saves them. Turning bypass off
        /// recomputes and saves the calibrated limits instead.
        /// </summary>
        public void BypassWastePump(bool bBypass)
        {
            if (bBypass)
            {
                _wetWasteMaxWeightInA2DParam.Value = _wetWasteMaxWeightInA2DParam.MaxValue;
                _wetWasteMinWeightInA2DParam.Value = _wetWasteMinWeightInA2DParam.MaxValue;
                _parameterManager.SetParameters(new IParameter[] { _wetWasteMaxWeightInA2DParam, _wetWasteMinWeightInA2DParam }, false, false);
                Logger.Log(LogLevel.Debug, $"Load Cell Calibration - Bypass Waste Pump: save in DB and send to FW => WetWasteMaxWeightInA2D = {_wetWasteMaxWeightInA2DParam.Value}, WetWasteMinWeightInA2D = {_wetWasteMinWeightInA2DParam.Value} [A2D]");
            }
            else
                CalculateToleranceA2DAndSendToFW();
        }
        #endregion
    }
}
