/*
 * Runs one step of a per-channel printhead calibration that tunes each channel's Vpp until the
 * summed weight of fired drops matches a target. Each instance is bound to one WetHOWStage, and
 * DoWork sends that stage to a single private method on a worker thread. All progress is kept in
 * the print manager's WetHOWData (counters, weights, voltages, channel statuses) and WetHOWStatus
 * (flags), so each step relies on earlier steps having filled that data. Scale readings come
 * through the material manager, and every Vpp or drop-weight change is written back to the
 * parameter manager's calibration data. Results go to a maintenance record that Init opens,
 * SaveResults updates and Finalize closes.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Threading.Tasks.Sources;
using Common.Business.Interfaces;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Models;
using Common.Business.Interfaces.Operations;
using Common.Business.Managers;
using Common.Business.Models;
using Common.DataAccess.Models.Channels;
using Common.DataAccess.Models.Present;
using Common.Hardware.Interfaces.Printer;
using Common.Hardware.Models;
using Common.Hardware.VppControl;
using Common.Services;
using Common.Services.Errors;
using Common.Services.Interfaces;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.Operations.Primitives
{
    /// <summary>
    /// Keeps almost no calibration progress in its own fields. Per-channel values live in
    /// _printManager.WetHOWData, so one stage's outcome reaches another stage only through that
    /// shared data.
    /// </summary>
    public class WetHOWMain : Primitive, IWetHOWMain
    {
        #region Data Members

        /// <summary>
        /// Receives entries from MaintenanceOperationDataAndPostResults only while it holds fewer
        /// than _numChannels items. It is what gets written into the maintenance sequence record.
        /// </summary>
        private readonly IList<HowCalibrationResult> _calibrationResults;

        /// <summary>
        /// Created by Initialize and assigned to MaintenanceOperationData on every results post, so
        /// Initialize has to run before any stage that posts results.
        /// </summary>
        private HowMainMaintenanceData _calibrationDataAndInput;
        /// <summary>
        /// Sequence identity stored by Initialize. It is used only when AddNewRecord opens the
        /// sequence record.
        /// </summary>
        private string _sequenceName;
        private Guid _guid;
        
        // Primitive parameters

        private readonly WetHOWStage _currentHowStage;

        /// <summary>
        /// _maintenanceDataManager adds, updates and looks up the sequence record.
        /// _maintenanceManager is used only to close that record at Finalize.
        /// </summary>
        private readonly IMaintenanceManager _maintenanceManager;
        private readonly IMaintenanceDataManager _maintenanceDataManager;

        /// <summary>
        /// Owner of WetHOWData and WetHOWStatus, the state that every stage method reads and
        /// writes.
        /// </summary>
        private readonly IPrintManager _printManager;

        /// <summary>
        /// Supplies the scale wrapper, each channel's expected material and the maintenance print
        /// mode name used to look up calibration and material data.
        /// </summary>
        private readonly IMaterialManager _materialManager;

        // Global parameters
        private readonly IMachineConfiguration _machineConfiguration;
        /// <summary>
        /// The three constants are fixed in the constructor. _constA feeds the pixel area in
        /// CalculateLayerHeight, _constB scales the one-step correction in CheckCurrentCalibration,
        /// and _constC (10^9) scales between per-drop weights and summed scale weights.
        /// </summary>
        private readonly double _constA;
        private readonly double _constB;
        private readonly double _constC;
        /// <summary>
        /// These counts and limits are read once in the constructor from machine configuration and
        /// ParameterManager, so a parameter changed later is not seen by an existing instance.
        /// </summary>
        private readonly int _numChannels;
        private readonly int _missingNozzlesMaxAllowed;
        private readonly float _noiseLevelError;
        private readonly int _maxPurgesNum;
        private readonly int _numNozzles;
        private readonly int _maxCalibrationIteration;
        private readonly float _bathWeight;
        private readonly float _gainVoltageDelta;
        private readonly float _rollerFactor;
        private readonly float _vppValueMax;
        private readonly float _vppValueMin;
        private readonly int _patternTestPrintMaxCount;
        private readonly int _patternTestTweakMaxCount;
        private readonly float _patternTestTweakValue;
        private readonly int _retryScaleMaxCount;
        private readonly float _scaleRes;
        private readonly float _deltaUpperLimit;
        private readonly float _deltaLowerLimit;
        /// <summary>
        /// Fire counts per cycle and in total are derived from the repeat parameters in the
        /// constructor. The total is the per-nozzle drop count used by every weight formula here.
        /// </summary>
        private readonly int _numOfFiresPerCycle;
        private readonly int _numOfFiresPerRepeat;
        private readonly int _numOfRepeats;
        private readonly int _numOfFiresCycles;
        private readonly int _numOfFiresTotal;
        private readonly float _isCalibratedFactor;
        private readonly float _needsAdjusmentFactor;
        private readonly float _compareValidFactor;
        /// <summary>
        /// Bounds for the fitted gain in CheckGainInRange. _maxGain is also the fixed gain used by
        /// the one-step correction in CheckCurrentCalibration.
        /// </summary>
        private readonly float _maxGain;
        private readonly float _minGain;
        /// <summary>
        /// Tangential and radial resolutions of the standard maintenance print mode. They give the
        /// pixel area in CalculateLayerHeight.
        /// </summary>
        private readonly int _resX;
        private readonly int _resY;
        #endregion

        #region Operation Methods

        /// <summary>
        /// Selects what MaintenanceOperationDataAndPostResults does with the sequence record.
        /// AddNewRecord opens and fills it (Init), Update refreshes its results (SaveResults), and
        /// CloseRecord closes the pending record (Finalize).
        /// </summary>
        private enum MaintenanceDataAction
        {
            AddNewRecord,
            Update,
            CloseRecord
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Validates the configuration, print manager and machine configuration, then caches every
        /// parameter the stages need. Nothing is stored if a check throws.
        /// </summary>
        public WetHOWMain
        (
            IWetHOWMainConfiguration configuration,
            IPrinter printer,
            IErrorHandler errorHandler,
            IParameterManager parameterManager,
            IPrintManager printManager,
            IMaterialManager materialManager,
            IMaintenanceDataManager maintenanceDataManager,
            IMaintenanceManager maintenanceManager,
            IMachineConfiguration machineConfiguration
        )
            : base(OperationPrimitive.WetHOWMain, configuration, printer, errorHandler, parameterManager)
        {
            if (configuration == null)
            {
                throw new ArgumentNullException(nameof(configuration));
            }

            // A configuration that reports itself invalid is rejected with
            // ArgumentOutOfRangeException rather than a null exception.
            if (configuration.IsValid == false)
            {
                throw new ArgumentOutOfRangeException(nameof(configuration));
            }

            if (printManager == null)
            {
                throw new ArgumentNullException(nameof(printManager));
            }

            if (machineConfiguration == null)
            {
                throw new ArgumentNullException(nameof(machineConfiguration));
            }

            _printManager = printManager;
            _materialManager = materialManager;
            _maintenanceDataManager = maintenanceDataManager;
            _maintenanceManager = maintenanceManager;
            _machineConfiguration = machineConfiguration;
            
            // The stage is fixed for the instance's lifetime, so DoWork runs the same single step
            // each time it is called.
            _currentHowStage = configuration.WetHowStage;

            _calibrationResults = new List<HowCalibrationResult>();

            // _constA is 2.54 squared, which is 6.4516.
            _constA = Math.Pow(2.54,2);
            _constB = 0.75;
            _constC = Math.Pow(10, 9);
            
            _numChannels = _machineConfiguration.NumberOfChannels;
            _numNozzles = _machineConfiguration.NumberOfNozzles;
            _maxCalibrationIteration = ParameterManager.GetIntegerValue(ParameterIDs.MaxHowIterationAllowed);
            _noiseLevelError = ParameterManager.GetFloatValue(ParameterIDs.MaxScaleStableWeightDiff);
            _maxPurgesNum = ParameterManager.GetIntegerValue(ParameterIDs.NumThresholdPurgesHow);
            _missingNozzlesMaxAllowed = ParameterManager.GetIntegerValue(ParameterIDs.NumThresholdMissingNozzles);
            _bathWeight = ParameterManager.GetFloatValue(ParameterIDs.MaxBathWeightHow);
            _gainVoltageDelta = ParameterManager.GetFloatValue(ParameterIDs.HowDeltaV);
            _rollerFactor = ParameterManager.GetFloatValue(ParameterIDs.HowRollerFactor);
            _vppValueMax = ParameterManager.GetFloatValue(ParameterIDs.MaxHowVpp);
            _vppValueMin = ParameterManager.GetFloatValue(ParameterIDs.MinHowVpp);
            _patternTestPrintMaxCount = ParameterManager.GetIntegerValue(ParameterIDs.HowPatternTestMaxRetryCount);
            _patternTestTweakMaxCount = ParameterManager.GetIntegerValue(ParameterIDs.HowPatternTestTweakMaxRetryCount);
            _patternTestTweakValue = ParameterManager.GetFloatValue(ParameterIDs.HowPatternTestTweakMaxValue);
            _retryScaleMaxCount = ParameterManager.GetIntegerValue(ParameterIDs.NumRetryAttempts);
            _scaleRes = ParameterManager.GetFloatValue(ParameterIDs.ScaleCalibrationAccuracy);
            _deltaUpperLimit = ParameterManager.GetFloatValue(ParameterIDs.HowDeltaInitial);
            _deltaLowerLimit = ParameterManager.GetFloatValue(ParameterIDs.HowDeltaFinal);
            _numOfRepeats = ParameterManager.GetIntegerValue(ParameterIDs.WetHOW_FireTestNumber);
            _numOfFiresPerRepeat = ParameterManager.GetIntegerValue(ParameterIDs.NumFiresPerRepeatHow);
            // Worked example: 10 fires per repeat and 5 repeats give 50 fires per cycle; with 3
            // cycles, _numOfFiresTotal is 150.
            _numOfFiresPerCycle = _numOfFiresPerRepeat * _numOfRepeats;
            _numOfFiresCycles = ParameterManager.GetIntegerValue(ParameterIDs.NumCyclesHow);
            _numOfFiresTotal = _numOfFiresPerCycle * _numOfFiresCycles;
            _isCalibratedFactor = ParameterManager.GetFloatValue(ParameterIDs.WetHOW_IsCalibratedFactor);
            _needsAdjusmentFactor = ParameterManager.GetFloatValue(ParameterIDs.WetHOW_NeedsAdjustmentFactor);
            _compareValidFactor = ParameterManager.GetFloatValue(ParameterIDs.HOW_CompareValidFactor);
            // The gain bounds scale the degradation parameters by the drop count of all nozzles,
            // missing ones included, and divide by _constC. For example, 150 fires × 1000 nozzles
            // = 150000 drops, and a parameter of 2 gives 2 × 150000 / 1e9 = 0.0003.
            var maxGainDropWeightDegradation = ParameterManager.GetFloatValue(ParameterIDs.MaxGainDropWeightDegradation);
            var minGainDropWeightDegradation = ParameterManager.GetFloatValue(ParameterIDs.MinGainDropWeightDegradation);
            var totalDrops = _numOfFiresTotal * _numNozzles;
            _maxGain = (float)(maxGainDropWeightDegradation * totalDrops / _constC);
            _minGain = (float)(minGainDropWeightDegradation * totalDrops / _constC);
            // The print mode is looked up by the material manager's maintenance mode name, so
            // _materialManager has to be available by this point.
            var printMode = ParameterManager.GetPrintMode(_materialManager.StandardMaintenancePrintModeName);
            _resX = printMode.TangentialDPI;
            _resY = printMode.RadialDPI;
        }

        #endregion

        /// <summary>
        /// Finds the calibration data for the channel's expected material in the standard
        /// maintenance print mode. It returns null when the mode/material entry or its waveform
        /// data is absent. The object holds per-channel arrays, so callers change one slot and
        /// write the whole object back.
        /// </summary>
        private ICalibrationData LoadCalibration(int channelId)
        {
            var materialName = _materialManager.GetExpectedMaterialName(channelId);
            var modeMaterialData = ParameterManager.GetModeMaterial(_materialManager.StandardMaintenancePrintModeName, materialName);
            return modeMaterialData?.WaveformData?.CalibrationData;
        }

        /// <summary>
        /// Copies up to _numChannels Vpp values into a new array, so edits do not reach calib until
        /// UpdateVppsInDb copies them back. A shorter stored array leaves the trailing slots at 0.
        /// calib must not be null.
        /// </summary>
        private float[] ExtractVpps(ICalibrationData calib)
        {
            var vpps = new float[_numChannels];
            Array.Copy(calib.PrintHeadVppArr, vpps, Math.Min(_numChannels, calib.PrintHeadVppArr.Length));
            return vpps;
        }

        /// <summary>
        /// Same copying rule as ExtractVpps, applied to drop weights. Used by SetDropWeight and the
        /// compare summary log.
        /// </summary>
        private float[] ExtractDropWeights(ICalibrationData calib)
        {
            var dropWeights = new float[_numChannels];
            Array.Copy(calib.PrintheadDropWeightArr, dropWeights, Math.Min(_numChannels, calib.PrintheadDropWeightArr.Length));
            return dropWeights;
        }

        /// <summary>
        /// Must run before DoWork. It stores the sequence identity and creates the maintenance data
        /// object that later results posts fill.
        /// </summary>
        public override void Initialize(string sequenceName, Guid guid, CancellationToken cancellationToken,
            IMaintenanceOperationData maintenanceOperationData, IErrorStatus errorStatus = null)
        {
            base.Initialize(sequenceName, guid, cancellationToken, maintenanceOperationData);

            _sequenceName = sequenceName;
            _guid = guid;

            // The printer's print time and on time are captured at this moment, not when results
            // are posted.
            _calibrationDataAndInput = new HowMainMaintenanceData(sequenceName, guid, Printer.PrintTime, Printer.OnTime);
        }

        /// <summary>
        /// Runs the configured stage synchronously on a thread-pool thread and returns true
        /// whenever the stage completes. Failures surface only as exceptions rethrown by the await:
        /// ArithmeticException, ArgumentException, or ArgumentOutOfRangeException for an unknown
        /// stage.
        /// </summary>
        protected override async Task<bool> DoWork(CancellationToken cancellationToken)
        {
            Logger.Log(LogLevel.Info, $"WetHOW; Running operation {DisplayName} with " +
                                         $"stage = {_currentHowStage}");

            // The token is given to Task.Run, so a token cancelled before the step starts stops
            // it. No stage method checks the token once running.
            await Task.Run(() =>
            {
                switch (_currentHowStage)
                {
                    case WetHOWStage.Init:
                        Init();
                        break;

                    case WetHOWStage.CurrentChannelReset:
                        CurrentChannelReset();
                        break;
                    
                    case WetHOWStage.CurrentChannelSetNext:
                        CurrentChannelSetNext();
                        break;
                    
                        case WetHOWStage.SaveResults:
                        SaveResults();
                        break;

                    // Pattern test at the beginning of the how flow
                    case WetHOWStage.P1_IncrementPatternTestCounter:
                        IncrementPatternTestCounter();
                        break;

                    case WetHOWStage.P1_UpdateMissingNozzlesStatuses:
                        UpdateMissingNozzlesStatuses();
                        break;

                    case WetHOWStage.P1_PatternTestTweak:
                        PatternTestTweak();
                        break;

                    case WetHOWStage.P1_ConnectScale:
                        ConnectScale();
                        break;

                    case WetHOWStage.P1_MeasureBathWeight:
                        MeasureBathWeight();
                        break;
                    
                        
                    // Flow of fire all dots of the head, measure weight and check the calibration status
                    case WetHOWStage.P2_CalculateTargetWeight:
                        CalculateTargetWeight();
                        break;

                    case WetHOWStage.P2_ResetFireAllCounter:
                        ResetFireAllCounter();
                        break;

                    case WetHOWStage.P2_ZeroScale:
                        ZeroScale();
                        break;

                    case WetHOWStage.P2_ReadWeightMeasurement:
                        ReadWeightMeasurement();
                        break;

                    case WetHOWStage.P2_CompareWeights:
                        CompareWeights();
                        break;
                    
                    case WetHOWStage.P2_IncrementFireAllCounter:
                        IncrementFireAllCounter();
                        break;

                    case WetHOWStage.P2_CheckCurrentCalibration:
                        CheckCurrentCalibration();
                        break;
                    
                    case WetHOWStage.P2_SetWeightTooLow:
                        SetWeightTooLow();
                        break;

                    case WetHOWStage.P2_ResetNoiseCounter:
                        ResetNoiseCounter();
                        break;

                    case WetHOWStage.P2_IncrementNoiseCounter:
                        IncrementNoiseCounter();
                        break;
                    
                    
                    // Check voltage value of the head until calibration is done
                    // Do the first 2 iterations - calculate gain
                    case WetHOWStage.P3_1_CalculateGainVoltages_N1_N2:
                        CalculateGainVoltages_N1_N2();
                        break;

                    case WetHOWStage.P3_1_SetVinput_N1:
                        SetVinput_N1();
                        break;

                    case WetHOWStage.P3_1_SetVinput_N2:
                        SetVinput_N2();
                        break;

                    case WetHOWStage.P3_1_SaveWeightSum_N1:
                        SaveWeightSum_N1();
                        break;

                    case WetHOWStage.P3_1_SaveWeightSum_N2:
                        SaveWeightSum_N2();
                        break;

                    case WetHOWStage.P3_1_CalculateGain:
                        CalculateGain();
                        break;

                    case WetHOWStage.P3_1_CheckGainInRange:
                        CheckGainInRange();
                        break;

                    case WetHOWStage.P3_1_ResetPurgeGainCounter:
                        ResetPurgeGainCounter();
                        break;

                    case WetHOWStage.P3_1_IncrementPurgeGainCounter:
                        IncrementPurgeGainCounter();
                        break;

                    case WetHOWStage.P3_1_BackupCurrentVpp:
                        BackupCurrentVpp();
                        break;

                    case WetHOWStage.P3_1_RestoreVppFromBackup:
                        RestoreVppFromBackup();
                        break;

                    // Do iteration N3 - calculate weight max
                    case WetHOWStage.P3_2_CalculateWeightMax:
                        CalculateWeightMax();
                        break;

                    case WetHOWStage.P3_2_CheckWeightMaxGreaterThanTargetWeight:
                        CheckWeightMaxGreaterThanTargetWeight();
                        break;

                    // Do iteration N3 - calculate delta weight
                    case WetHOWStage.P3_3_SetVinput_N3:
                        SetVinput_N3();
                        break;

                    case WetHOWStage.P3_3_SaveWeightSum_N3:
                        SaveWeightSum_N3();
                        break;

                    case WetHOWStage.P3_3_CalculateDeltaW_N3:
                        CalculateDeltaW_N3();
                        break;
                    
                    // Do iterations N4 and N5 - search dAdwell until settle to a final dAdwell
                    case WetHOWStage.P3_4_CalculateDeltaW_N4_N5_PrevIter:
                        CalculateDeltaW_N4_N5_PrevIter();
                        break;

                    case WetHOWStage.P3_4_SetVinput_N4_N5:
                        SetVinput_N4_N5();
                        break;

                    case WetHOWStage.P3_4_SaveWeightSum_N4_N5:
                        SaveWeightSum_N4_N5();
                        break;

                    case WetHOWStage.P3_4_CalculateDeltaW_N4_N5:
                        CalculateDeltaW_N4_N5();
                        break;

                    case WetHOWStage.P3_4_CompareAndCheckSignDeltaW:
                        CompareAndCheckSignDeltaW();
                        break;

                    case WetHOWStage.P3_4_CheckFinalVoltage:
                        CheckFinalVoltage();
                        break;

                    case WetHOWStage.P3_4_ResetPurgeCounter_N4_N5:
                        ResetPurgeCounter_N4_N5();
                        break;

                    case WetHOWStage.P3_4_IncrementPurgeCounter_N4_N5:
                        IncrementPurgeCounter_N4_N5();
                        break;

                    case WetHOWStage.P3_4_CalibrationIterationReset:
                        CalibrationIterationReset();
                        break;    
                        
                    case WetHOWStage.P3_4_IncrementCalibrationIteration:
                        IncrementCalibrationIteration();
                        break;

                    
                    // Error handling and disconnect scale
                    case WetHOWStage.P4_DisconnectScale:
                        DisconnectScale();
                        break;

                    case WetHOWStage.P4_MissingNozzlesVoltageCorrection:
                        MissingNozzlesVoltageCorrection();
                        break;

                    case WetHOWStage.Finalize:
                        FinalizeCalibration();
                        break;

                    // A stage value with no case here throws, so adding a WetHOWStage member also
                    // needs a case.
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }, cancellationToken);

            return true;
        }

        /// <summary>
        /// A print-job cancel only logs and keeps all calibration state. Any other cancel disposes
        /// the scale and clears every flag, counter and per-channel value through ResetFlags,
        /// leaving every channel in HeadInitializeState. The token and the other flags are not
        /// consulted.
        /// </summary>
        public override void Cancel(CancellationToken token, bool userCancel, 
            bool runPrintJobCancel = false, bool timeoutCancel = false)
        {
            if (runPrintJobCancel)
            {
                Logger.Log(LogLevel.Info, "WetHOW; cancel operation - runPrintJobCancel");
            }
            else 
            {
                // Disposes the scale wrapper whether or not a connection was ever made during this
                // run.
                DisconnectScale();

                Logger.Log(LogLevel.Info, "WetHOW; cancel operation - reset parameters");
                ResetFlags();
            }
        }
        
        /// <summary>
        /// Starts a run. The settings summary is logged and shared state reset first, then the
        /// starting Vpps are captured, then the maintenance record is opened with the starting
        /// per-channel results.
        /// </summary>
        private void Init()
        {
            Logger.Log(LogLevel.Info, "WetHOW; initializing parameters");
            // Has to come before StoreInitialVpp, because ResetFlags zeroes InitialVpp; reversing
            // the order would leave every channel's restore value at 0.
            ResetFlags(true);
            StoreInitialVpp();

            MaintenanceOperationDataAndPostResults(MaintenanceDataAction.AddNewRecord);
        }

        /// <summary>
        /// Moves the per-channel pass to channel 0 and copies that channel's stored status into
        /// WetHOWStatus.CurrentChannelStatus. WeightMeasurementIndex is reset so
        /// ReadWeightMeasurement fills the channel's row from slot 0.
        /// </summary>
        private void CurrentChannelReset()
        {
            _printManager.WetHOWData.CurrentChannel = 0;
            _printManager.WetHOWData.WeightMeasurementIndex = 0;

            var currentChannel = _printManager.WetHOWData.CurrentChannel;
            var currentChannelStatus = _printManager.WetHOWData.ChannelStatus[currentChannel];
            
            Logger.Log(LogLevel.Info, $"WetHOW; CurrentChannelReset; " +
                                         $"CurrentHead = {currentChannel}, " +
                                         $"status = {currentChannelStatus}");
            
            UpdateChannelStatusFlag(currentChannelStatus);
        }

        /// <summary>
        /// Advances to the next channel and wraps around. With 4 channels, channel 3 becomes (3 +
        /// 1) % 4 = 0, so reaching the end of the channels is not signalled by this method.
        /// </summary>
        private void CurrentChannelSetNext()
        {
            _printManager.WetHOWData.CurrentChannel += 1;
            _printManager.WetHOWData.CurrentChannel %= _numChannels;
            _printManager.WetHOWData.WeightMeasurementIndex = 0;
            var currentChannel = _printManager.WetHOWData.CurrentChannel;
            var currentChannelStatus = _printManager.WetHOWData.ChannelStatus[currentChannel];
            
            Logger.Log(LogLevel.Info, $"WetHOW; CurrentChannelSetNext; " +
                                         $"CurrentHead = {currentChannel}, " +
                                         $"status = {currentChannelStatus}");
            
            UpdateChannelStatusFlag(currentChannelStatus);
        }

        
        
        /// <summary>
        /// Decides per channel whether the Vpp reached by calibration stays. Failure-like statuses
        /// and HeadInitializeState get InitialVpp written back; IsCalibrated and VppTweakCalibrated
        /// keep their current value; any other status is only logged as unmatched. The overall
        /// level, the record and the calibration cache are then updated.
        /// </summary>
        private void SaveResults()
        {
            // Restore original Vpp for channels with invalid values
            // Save calibrated new Vpp for valid calibrated channels
            
            for (var i = 0; i < _numChannels; i++)
            {
                var channelStatus = _printManager.WetHOWData.ChannelStatus[i];
                
                Logger.Log(LogLevel.Info, $"WetHOW; SaveResults - start; " +
                                             $"CurrentHead = {i}, " +
                                             $"status = {channelStatus}");
                if (channelStatus == HOWChannelStatus.HeadInitializeState ||
                    channelStatus == HOWChannelStatus.Failed ||
                    channelStatus == HOWChannelStatus.MaxCalibrationIteration ||
                    channelStatus == HOWChannelStatus.MaxPurgeAllowedReached ||
                    channelStatus == HOWChannelStatus.MissingNozzlesMaxExceeded ||
                    channelStatus == HOWChannelStatus.WeightTooLowForMissingNozzles)
                {
                    // Restore the original vpp values the printhead was operating with at the beginning
                    var vppToRestore = _printManager.WetHOWData.InitialVpp[i];

                    Logger.Log(LogLevel.Info, $"WetHOW; restore initial vpp value of CH{i} = {vppToRestore}V");

                    // Goes through SetVinput, so the restored value is still clamped to the
                    // current Vpp limits.
                    SetVinput(i, vppToRestore);
                }
                else if (channelStatus == HOWChannelStatus.IsCalibrated ||
                    channelStatus == HOWChannelStatus.VppTweakCalibrated)
                {
                    // Keep valid vpp value
                    Logger.Log(LogLevel.Info, $"WetHOW; keep vpp value of CH{i}");
                }
                else
                {
                    Logger.Log(LogLevel.Error, $"WetHOW; status of CH{i} was not matched");
                }
            }
            
            PrintToLogCurrentVppValues();
            
            // A non-final update does not lower a stored fail level (2) to 1; see
            // UpdateCalibrationStatus.
            UpdateCalibrationStatus(false);
            MaintenanceOperationDataAndPostResults(MaintenanceDataAction.Update);
            ParameterManager.CommitCacheCalibrationsTable();
            
        }

    
        /// <summary>
        /// Counts pattern test prints and sets the exceeded flag once the count passes the limit.
        /// With a limit of 3, the 1st to 3rd increments leave the flag false and the 4th sets it
        /// true.
        /// </summary>
        private void IncrementPatternTestCounter()
        {
            var patternTestCount = _printManager.WetHOWData.PrintPatternTestCount;
            Logger.Log(LogLevel.Info, $"WetHOW; PatternTestCount = {patternTestCount}");
            
            _printManager.WetHOWData.PrintPatternTestCount += 1;

            // PatternTestTweak can also force this flag true and set the count to the limit, so
            // the next increment here also exceeds it.
            if (_printManager.WetHOWData.PrintPatternTestCount > _patternTestPrintMaxCount)
            {
                Logger.Log(LogLevel.Info, "WetHOW; PT counter max exceeded");
                _printManager.WetHOWStatus.PrintPatternTestMaxCountExceeded = true;
            }
            else
            {
                Logger.Log(LogLevel.Info, "WetHOW; PT counter valid");
                _printManager.WetHOWStatus.PrintPatternTestMaxCountExceeded = false;
            }
        }

        /// <summary>
        /// Sets every channel's status from its missing-nozzle count, overwriting any earlier
        /// status. More than the allowed maximum gives MissingNozzlesMaxExceeded, otherwise
        /// HeadInitializeState. With a limit of 5, 5 missing nozzles pass and 6 fail.
        /// </summary>
        private void UpdateMissingNozzlesStatuses()
        {
            Logger.Log(LogLevel.Info, $"WetHOW; UpdateMissingNozzlesStatuses - start");
            
            for (int i = 0; i < _numChannels; i++)
            {
                if (_printManager.WetHOWData.MissingNozzles[i] > _missingNozzlesMaxAllowed)
                {
                    Logger.Log(LogLevel.Info, $"WetHOW; missing nozzles max exceeded found for CH{i}");
                    UpdateChannelStatus(i, HOWChannelStatus.MissingNozzlesMaxExceeded);
                }
                else
                {
                    Logger.Log(LogLevel.Info, $"WetHOW; missing nozzles not found for CH{i}");
                    UpdateChannelStatus(i, HOWChannelStatus.HeadInitializeState);
                }
            }
        }

        /// <summary>
        /// Raises Vpp by _patternTestTweakValue for each channel that has too many missing nozzles
        /// and tweaks left. The result is clamped and recorded in VppAfterPatternTestTweak, which
        /// CalculateGainVoltages_N1_N2 later starts from. Nothing changes when every channel has
        /// used up its tweaks.
        /// </summary>
        private void PatternTestTweak()
        {
            Logger.Log(LogLevel.Info, "WetHOW; PatternTestTweak - start");

            // Becomes true when at least one channel is under its tweak limit, whether or not that
            // channel has missing nozzles.
            bool tweakValid = false;
            for (int i = 0; i < _numChannels; i++)
            {
                int patternTestTweakCount = _printManager.WetHOWData.PatternTestTweakCount[i];
                
                if (patternTestTweakCount < _patternTestTweakMaxCount)
                    tweakValid = true;
                
                Logger.Log(LogLevel.Info, $"WetHOW; PatternTestTweak Count CH{i} = {patternTestTweakCount}");
            }

            if (!tweakValid)
            {
                Logger.Log(LogLevel.Info, $"WetHOW; max iterations reached of PatternTestTweak for all channels, skip");
            }
            else
            {
                // Every channel's Vpp is read from and written back to the calibration found for
                // channel 0's material.
                var calib = LoadCalibration(0);
                var vpps = ExtractVpps(calib);
                for (int ch = 0; ch < vpps.Length; ch++) 
                {
                    Logger.Log(LogLevel.Info, $"WetHOW; Initial Vpp value from DB for CH{ch}: {vpps[ch]}");
                }

                Logger.Log(LogLevel.Info, $"WetHOW; Try to add value of {_patternTestTweakValue}V to each channel with more than max missing nozzles allowed");
                
                for (int i = 0; i < vpps.Length; i++)
                {
                    if (_printManager.WetHOWData.MissingNozzles[i] > _missingNozzlesMaxAllowed)
                    {
                        if (_printManager.WetHOWData.PatternTestTweakCount[i] < _patternTestTweakMaxCount)
                        {
                            Logger.Log(LogLevel.Info, $"WetHOW; channel: {i} , vpps[channel] = {vpps[i]} , _vppValueMax= {_vppValueMax}");
                            // A channel already exactly at the maximum cannot be raised. The
                            // pattern-test count is forced to its limit, the exceeded flag is set
                            // and the loop stops. Later channels are skipped this time, while
                            // tweaks already made to earlier channels are still saved below.
                            if (vpps[i].Equals(_vppValueMax))
                            {
                                _printManager.WetHOWStatus.PrintPatternTestMaxCountExceeded = true;
                                _printManager.WetHOWData.PrintPatternTestCount = _patternTestPrintMaxCount;
                                Logger.Log(LogLevel.Info, $"WetHOW; PrintPatternTestMaxCountExceeded status is: {_printManager.WetHOWStatus.PrintPatternTestMaxCountExceeded}");
                                break;
                            }
                            // Example: 27.5 V plus a 0.5 V tweak gives 28.0 V, or _vppValueMax if
                            // that is lower. The tweak count grows only when a tweak is actually
                            // applied.
                            var modifiedVpp = vpps[i] + _patternTestTweakValue;
                            _printManager.WetHOWData.VppAfterPatternTestTweak[i] = vpps[i] = CheckVoltageLimits(modifiedVpp);
                            Logger.Log(LogLevel.Info, $"WetHOW; missing nozzles found & tweak count valid; updated Vpp value for CH{i}: {vpps[i]}");
                            _printManager.WetHOWData.PatternTestTweakCount[i]++;
                        }
                        else
                            Logger.Log(LogLevel.Info, $"WetHOW; missing nozzles found & tweak count invalid; unchanged Vpp value for CH{i}: {vpps[i]}");
                    }
                    else
                        Logger.Log(LogLevel.Info, $"WetHOW; missing nozzles not found; unchanged Vpp value for CH{i}: {vpps[i]}");
                }
                UpdateVppsInDb(calib, vpps);
            }
        }

        /// <summary>
        /// Tries to connect to the scale and decides whether another attempt is allowed. Success
        /// returns at once and leaves the exceeded flag and ScaleError as they were.
        /// </summary>
        private void ConnectScale()
        {
            var connectScaleCount = _printManager.WetHOWData.ConnectScaleCount;
            Logger.Log(LogLevel.Info, $"WetHOW; ConnectScale - start; ConnectScaleCount = {connectScaleCount}");

            // Counted before the attempt, so the count includes the current try.
            _printManager.WetHOWData.ConnectScaleCount += 1;
            Logger.Log(LogLevel.Info, "WetHOW; try connect to scale"); 
            var connectionSuccess = _materialManager.ScaleWrapper.Connect();
            Logger.Log(LogLevel.Info, connectionSuccess
                ? "WetHOW; connect to scale - success"
                : "WetHOW; connect to scale - failure");

            if (connectionSuccess)
            {
                return;
            }

            // With a limit of 3, the 3rd failed attempt sets the exceeded flag and the
            // NotConnectedToScale error; earlier failures clear the flag so another attempt is
            // allowed.
            if (_printManager.WetHOWData.ConnectScaleCount >= _retryScaleMaxCount)
            {
                Logger.Log(LogLevel.Info, $"WetHOW; ConnectScale counter max exceeded. " +
                                             $"ConnectScaleCount: {_printManager.WetHOWData.ConnectScaleCount} ; " +
                                             $"_retryScaleMaxCount: {_retryScaleMaxCount}");
                _printManager.WetHOWStatus.ConnectScaleMaxCountExceeded = true;
                _printManager.WetHOWStatus.ScaleError = ScaleErrors.NotConnectedToScale;
            }
            else
            {
                Logger.Log(LogLevel.Info, $"WetHOW; ConnectScale counter valid");
                _printManager.WetHOWStatus.ConnectScaleMaxCountExceeded = false;
            }
        }

        /// <summary>
        /// Reads the scale with retries. On failure only ScaleError is set, to NotConnectedToScale
        /// or NotReadingData depending on the wrapper's connection state, and BathWeightValid keeps
        /// its previous value.
        /// </summary>
        private void MeasureBathWeight()
        {
            float bathWeight = 0;
            Logger.Log(LogLevel.Info, $"WetHOW; MeasureBathWeight - start; bathWeight = {_bathWeight}");

            Logger.Log(LogLevel.Info, "WetHOW; try read weight from scale");
            var readSuccess = ScaleReadByRetries(ref bathWeight);
            
            if (!readSuccess)
            {
                Logger.Log(LogLevel.Error, "WetHOW; read weight from scale - failure");
                if (!_materialManager.ScaleWrapper.IsConnected)
                    _printManager.WetHOWStatus.ScaleError = ScaleErrors.NotConnectedToScale;
                else
                    _printManager.WetHOWStatus.ScaleError = ScaleErrors.NotReadingData;
            }
            else
            {
                Logger.Log(LogLevel.Info, $"WetHOW; read weight from scale - success; " +
                                             $"weight = {bathWeight}");

                _printManager.WetHOWData.TotalAccumulatedWeight = bathWeight;
                // The reading also becomes the TotalAccumulatedWeight baseline. The bath is valid
                // when the reading is at most _bathWeight, so a reading equal to the limit passes.
                if (bathWeight <= _bathWeight)
                {
                    Logger.Log(LogLevel.Info, "WetHOW; bath weight valid");
                    _printManager.WetHOWStatus.BathWeightValid = true;
                }
                else
                {
                    Logger.Log(LogLevel.Info, "WetHOW; bath weight invalid");
                    _printManager.WetHOWStatus.BathWeightValid = false;
                }
            }
        }

        /// <summary>
        /// Computes the current channel's target summed weight: expected per-drop weight × drops
        /// fired by working nozzles / _constC. Example: 150 × (1000 − 2) = 149700 drops, and a
        /// target drop weight of 36 gives 149700 × 36 / 1e9 ≈ 0.00539.
        /// </summary>
        private void CalculateTargetWeight()
        {
            var currentChannel = _printManager.WetHOWData.CurrentChannel;
            var missingNozzles = _printManager.WetHOWData.MissingNozzles[currentChannel];
            var targetDropWeight = GetTargetDropWeightForWetHow(currentChannel);

            Logger.Log(LogLevel.Error, $"WetHOW; CalculateTargetWeight; " +
                                          $"missingNozzles = {missingNozzles}, " +
                                          $"targetDropWeight(ng)= {targetDropWeight}");

            var numOfDrops = _numOfFiresTotal * (_numNozzles - missingNozzles);
            Logger.Log(LogLevel.Info, $"WetHOW; " +
                                         $"numOfDrops " +
                                         $"= _numOfFiresTotal * (_numNozzles - missingNozzles) " +
                                         $"= {_numOfFiresTotal} * ({_numNozzles} - {missingNozzles})" +
                                         $"= {numOfDrops}");

            // A NaN or infinite result throws ArithmeticException instead of being stored as the
            // channel's target.
            var targetWeight = numOfDrops * (float)(targetDropWeight / _constC);
            Logger.Log(LogLevel.Info, $"WetHOW; " +
                                         $"targetWeight " +
                                         $"= numOfDrops * targetDropWeight " +
                                         $"= {numOfDrops} * {targetDropWeight} " +
                                         $"= {targetWeight}");

            if (IsInfinite(targetWeight))
                throw new ArithmeticException();

            _printManager.WetHOWData.TargetWeight[currentChannel] = targetWeight;
        }

        /// <summary>
        /// Increments first, then compares with &gt;=. With _maxPurgesNum 3, the 3rd increment sets
        /// FireAllCounterMaxCountExceeded and marks the channel MaxPurgeAllowedReached. Both purge
        /// counters use &gt; instead, so they trip one increment later.
        /// </summary>
        private void IncrementFireAllCounter()
        {
            var currentChannel = _printManager.WetHOWData.CurrentChannel;
            
            _printManager.WetHOWData.FireAllCounter += 1;
            var fireAllCounter = _printManager.WetHOWData.FireAllCounter;

            Logger.Log(LogLevel.Info, $"WetHOW; IncrementFireAllCounter - start; " +
                                         $"CurrentHead = {currentChannel}, " +
                                         $"FireAllCounter = {fireAllCounter}, " +
                                         $"MaxPurgesAllowed = {_maxPurgesNum}");

            if (_printManager.WetHOWData.FireAllCounter >= _maxPurgesNum)
            {
                Logger.Log(LogLevel.Info, "WetHOW; Fire all counter max exceeded");
                _printManager.WetHOWStatus.FireAllCounterMaxCountExceeded = true;
                UpdateChannelStatus(currentChannel, HOWChannelStatus.MaxPurgeAllowedReached);
            }
            else
            {
                Logger.Log(LogLevel.Info, "WetHOW; Fire all counter valid");
                _printManager.WetHOWStatus.FireAllCounterMaxCountExceeded = false;
            }
        }

        /// <summary>
        /// Clears the counter and its flag only; a MaxPurgeAllowedReached status set by an earlier
        /// trip stays.
        /// </summary>
        private void ResetFireAllCounter()
        {
            var currentChannel = _printManager.WetHOWData.CurrentChannel;
            _printManager.WetHOWData.FireAllCounter = 0;
            _printManager.WetHOWStatus.FireAllCounterMaxCountExceeded = false;

            Logger.Log(LogLevel.Info, $"WetHOW; ResetFireAllCounter; CurrentChannel = {currentChannel}");
        }
        
        /// <summary>
        /// Does not tare the scale. It reads the current weight and stores it as the baseline that
        /// ReadWeightMeasurement subtracts next. On a failed read the baseline is left unchanged.
        /// </summary>
        private void ZeroScale()
        {
            float currentWeight = 0;
            
            Logger.Log(LogLevel.Info, $"WetHOW; ZeroScale - start;");

            Logger.Log(LogLevel.Info, "WetHOW; try read weight from scale"); 
            var readSuccess = ScaleReadByRetries(ref currentWeight);
            
            if (!readSuccess)
            {
                Logger.Log(LogLevel.Error, "WetHOW; read weight from scale - failure");
                if (!_materialManager.ScaleWrapper.IsConnected)
                    _printManager.WetHOWStatus.ScaleError = ScaleErrors.NotConnectedToScale;
                else
                    _printManager.WetHOWStatus.ScaleError = ScaleErrors.NotReadingData;
            }
            else
            {
                // This is the weight after fire all dots and before measured it
                // It will use in the next stage to calculated the difference from
                // the new measured weight
                
                Logger.Log(LogLevel.Info, $"WetHOW; read weight from scale - success; " +
                                             $"weight = {currentWeight}");
                _printManager.WetHOWData.TotalAccumulatedWeight = currentWeight;
            }
        }

        /// <summary>
        /// Computes the weight added since the baseline and stores it for the current channel if it
        /// rises above the noise level. Scale failures are reported the same way as in ZeroScale,
        /// without touching the baseline or the stored measurements.
        /// </summary>
        private void ReadWeightMeasurement()
        {
            int currentChannel = _printManager.WetHOWData.CurrentChannel;
            float newWeight = 0;

            Logger.Log(LogLevel.Info, $"WetHOW; ReadWeightMeasurement - start; " +
                                         $"noiseLevel = {_noiseLevelError}; " +
                                         $"CurrentChannel = {currentChannel}");

            Logger.Log(LogLevel.Info, "WetHOW; try read weight from scale"); 
            var readSuccess = ScaleReadByRetries(ref newWeight);
            
            if (!readSuccess)
            {
                Logger.Log(LogLevel.Error, "WetHOW; read weight from scale - failure");
                if (!_materialManager.ScaleWrapper.IsConnected)
                    _printManager.WetHOWStatus.ScaleError = ScaleErrors.NotConnectedToScale;
                else
                    _printManager.WetHOWStatus.ScaleError = ScaleErrors.NotReadingData;
            }
            else
            {
                Logger.Log(LogLevel.Info, $"WetHOW; read weight from scale - success; " +
                                             $"weight = {newWeight}");

                float lastWeight = _printManager.WetHOWData.TotalAccumulatedWeight;
                    
                Logger.Log(LogLevel.Info, $"WetHOW; " +
                                             $"TotalAccumulatedWeight (before add) = {lastWeight}");

                // Adding this difference makes the baseline equal to the new reading. Example:
                // baseline 12.3400 and reading 12.3454 give a difference of 0.0054 and a new
                // baseline of 12.3454.
                var diffWeight = newWeight - lastWeight;
                
                Logger.Log(LogLevel.Info, $"WetHOW; " +
                                             $"difference = weight - TotalAccumulatedWeight = " +
                                             $"{newWeight} - {lastWeight} = {diffWeight}");

                _printManager.WetHOWData.TotalAccumulatedWeight += diffWeight;
                    
                var totalAccumulatedWeight = _printManager.WetHOWData.TotalAccumulatedWeight;

                Logger.Log(LogLevel.Info, $"WetHOW; TotalAccumulatedWeight (after add) = {totalAccumulatedWeight}");

                // A difference below _noiseLevelError, including a negative one, is not stored and
                // only clears the noise flag. A difference at or above the level goes into the
                // channel's next WeightMeasurement slot.
                if (diffWeight < _noiseLevelError)
                {
                    Logger.Log(LogLevel.Info, "WetHOW; weight is less than noise level");
                    _printManager.WetHOWStatus.WeightMeasurementBiggerThanNoiseLevel = false;
                }
                else
                {
                    Logger.Log(LogLevel.Info, "WetHOW; weight is more than noise level");
                    _printManager.WetHOWStatus.WeightMeasurementBiggerThanNoiseLevel = true;

                    var weightMeasureIndex = _printManager.WetHOWData.WeightMeasurementIndex;
                    Logger.Log(LogLevel.Info, $"WetHOW; save weight {diffWeight} for channel {currentChannel} , weight index {weightMeasureIndex}");
                    _printManager.WetHOWData.WeightMeasurement[currentChannel, weightMeasureIndex] = diffWeight;

                    // The slot index wraps modulo _numOfFiresCycles. With 3 cycles, the 4th stored
                    // reading overwrites slot 0.
                    _printManager.WetHOWData.WeightMeasurementIndex += 1;
                    _printManager.WetHOWData.WeightMeasurementIndex %= _numOfFiresCycles;
                }
            }
        }

        /// <summary>
        /// Checks that neighbouring readings in the channel's row agree, walking from the last slot
        /// back to slot 1 and stopping at the first bad pair. Only when every pair passes is
        /// WeightSum set to the sum of all slots; otherwise WeightSum is 0, and later steps copy
        /// that 0.
        /// </summary>
        private void CompareWeights()
        {
            var currentChannel = _printManager.WetHOWData.CurrentChannel;
            Logger.Log(LogLevel.Info, $"WetHOW; CompareWeights - start; " +
                                         $"CurrentChannel = {currentChannel}, " +
                                         $"Lower Limit = {_deltaLowerLimit}, " +
                                         $"Upper Limit = {_deltaUpperLimit}");
            var isWeightsCompareValid = false;
            // Highest slot index of the row. With a single slot the loop never runs and the
            // comparison stays invalid.
            var weightMeasurementsCount = _printManager.WetHOWData.WeightMeasurement.GetLength(1) - 1;
            for (int i = weightMeasurementsCount; i > 0; i--)
            {
                var secondWeight = _printManager.WetHOWData.WeightMeasurement[currentChannel, i];
                var firstWeight = _printManager.WetHOWData.WeightMeasurement[currentChannel, i - 1];
                // A later reading passes when first − _deltaLowerLimit ≤ second < first +
                // _deltaUpperLimit. For example, first 0.0050, lower limit 0.0002 and upper limit
                // 0.0003 accept 0.0048 up to just under 0.0053.
                var isValidBigger = secondWeight >= firstWeight - _deltaLowerLimit;
                var isValidSmaller = secondWeight < firstWeight + _deltaUpperLimit;

                // Print to log the summary about the two weights
                PrintToLogCompareWeightSummary(currentChannel, firstWeight, secondWeight);
                
                Logger.Log(LogLevel.Info, $"WetHOW; indexes = ({i},{i - 1}); " +
                                             $"isValidBigger = [secondWeight >= firstWeight - _deltaLowerLimit] " +
                                             $"= [{secondWeight} >= {firstWeight} - {_deltaLowerLimit}] " +
                                             $"= [{secondWeight} >= {firstWeight - _deltaLowerLimit}] " +
                                             $"= {isValidBigger}");
                
                Logger.Log(LogLevel.Info, $"WetHOW; indexes = ({i},{i - 1}); " +
                                             $"isValidSmaller = [secondWeight < firstWeight + _deltaUpperLimit] " +
                                             $"= [{secondWeight} < {firstWeight} + {_deltaUpperLimit}] " +
                                             $"= [{secondWeight} < {firstWeight + _deltaUpperLimit}] " +
                                             $"= {isValidSmaller}");
                
                isWeightsCompareValid = isValidBigger && isValidSmaller;
                
                Logger.Log(LogLevel.Info, $"WetHOW; isValid = " +
                                             $"isValidBigger && isValidSmaller = " +
                                             $"{isValidBigger} && {isValidSmaller} = " +
                                             $"{isWeightsCompareValid}");

                if (!isWeightsCompareValid)
                {
                    break;
                }
            }

            if (isWeightsCompareValid)
            {
                _printManager.WetHOWData.WeightSum[currentChannel] = 0;
                var stringWeights = string.Empty;
                for (int i = 0; i < _printManager.WetHOWData.WeightMeasurement.GetLength(1); i++)
                {
                    var weight = _printManager.WetHOWData.WeightMeasurement[currentChannel, i];
                    stringWeights += $"Weight{i} = {weight}; ";
                    _printManager.WetHOWData.WeightSum[currentChannel] += weight;
                }
                
                Logger.Log(LogLevel.Info, $"WetHOW; {stringWeights} WeightSum = {_printManager.WetHOWData.WeightSum[currentChannel]}");
            }
            else
            {
                _printManager.WetHOWData.WeightSum[currentChannel] = 0;
            }

            _printManager.WetHOWStatus.WeightsCompareValid = isWeightsCompareValid;
        }

        /// <summary>
        /// Classifies the current channel by |target − WeightSum| in multiples of the scale
        /// resolution. Below _scaleRes × _isCalibratedFactor the channel is already calibrated;
        /// below _scaleRes × _needsAdjusmentFactor it gets one fixed-gain correction; anything
        /// larger returns it to HeadInitializeState. With resolution 0.0001 and factors 2 and 10,
        /// the bands are below 0.0002 and below 0.001.
        /// </summary>
        private void CheckCurrentCalibration()
        {
            var currentChannel = _printManager.WetHOWData.CurrentChannel;
            
            Logger.Log(LogLevel.Info, $"WetHOW; CheckCurrentCalibration - start; " +
                                         $"CurrentChannel = {currentChannel}");

            var targetWeight = _printManager.WetHOWData.TargetWeight[currentChannel];
            var weightSum = _printManager.WetHOWData.WeightSum[currentChannel];
            var dW = targetWeight - weightSum;
            
            Logger.Log(LogLevel.Info, $"WetHOW; " +
                                         $"dW " +
                                         $"= targetWeight - weightSum " +
                                         $"= {targetWeight} - {weightSum} " +
                                         $"= {dW}");

            Logger.Log(LogLevel.Info, $"WetHOW; " +
                                         $"Abs(dW) = {Math.Abs(dW)}; " +
                                         $"_scaleRes = {_scaleRes}; " +
                                         $"_needsAdjusmentFactor = {_needsAdjusmentFactor}; " +
                                         $"_isCalibratedFactor = {_isCalibratedFactor}; " +
                                         $"_scaleRes * _needsAdjusmentFactor = {_scaleRes * _needsAdjusmentFactor}; " +
                                         $"_scaleRes * _isCalibratedFactor = {_scaleRes * _isCalibratedFactor};"
            );

            if (Math.Abs(dW) < _scaleRes * _needsAdjusmentFactor)
            {
                Logger.Log(LogLevel.Info, $"WetHOW; Abs(dW) < _scaleRes * _needsAdjusmentFactor");

                if (Math.Abs(dW) < _scaleRes * _isCalibratedFactor)
                {
                    Logger.Log(LogLevel.Info, $"WetHOW; Abs(dW) < _scaleRes * _isCalibratedFactor");

                    UpdateChannelStatus(currentChannel, HOWChannelStatus.IsCalibrated);
                    Logger.Log(LogLevel.Info, $"WetHOW; CH{currentChannel} is calibrated");

                    // For a calibrated channel, the measured per-drop weight and the layer height
                    // are written back, both computed from the same WeightSum.
                    SetDropWeight(currentChannel);
                    CalculateLayerHeight(currentChannel);
                }
                else
                {
                    Logger.Log(LogLevel.Info, $"WetHOW; Abs(dW) >= _scaleRes * _isCalibratedFactor");
                    var calib = LoadCalibration(currentChannel);
                    var vpps = ExtractVpps(calib);
                    
                    // The one-step correction is taken only at or below a fixed 28 V; above that,
                    // the channel returns to HeadInitializeState.
                    if (vpps[currentChannel] <= 28f)
                    {
                        Logger.Log(LogLevel.Info, $"WetHOW; vpp of CH{currentChannel} is {vpps[currentChannel]}V; Vpp <= 28V");

                        Logger.Log(LogLevel.Info, $"WetHOW; set last used gain of CH{currentChannel} = {_maxGain}");
                        _printManager.WetHOWData.LastUsedGain[currentChannel] = _maxGain;
                        // Uses _maxGain, which is also stored as LastUsedGain for
                        // MissingNozzlesVoltageCorrection. Example: dW 0.0004, _constB 0.75 and
                        // _maxGain 0.0003 give 0.0003 / 0.0003 = 1.0 V, so 27.0 V becomes 28.0 V
                        // before clamping.
                        var dV = (float)(dW * _constB) / _maxGain;
                        Logger.Log(LogLevel.Info, $"WetHOW; " +
                                                     $"dV " +
                                                     $"= ({dW} * {_constB}) / {_maxGain} " +
                                                     $"= ({dW * _constB}) / {_maxGain} " +
                                                     $"= {dV}");

                        if (IsInfinite(dV))
                            throw new ArithmeticException();

                        var prevVpp = vpps[currentChannel];

                        var newVpp = vpps[currentChannel] + dV;
                        vpps[currentChannel] = CheckVoltageLimits(newVpp);
                            
                        Logger.Log(LogLevel.Info, $"WetHOW; prev Vpp of CH{currentChannel} = {prevVpp}; " +
                                                     $"new Vpp of CH{currentChannel} = {vpps[currentChannel]};");
                        
                        UpdateVppsInDb(calib, vpps);
                        
                        // The channel is marked IsCalibrated right after the voltage change, with
                        // no new weighing at the new Vpp.
                        UpdateChannelStatus(currentChannel, HOWChannelStatus.IsCalibrated);
                        Logger.Log(LogLevel.Info, $"WetHOW; CH{currentChannel} is calibrated, voltage tweak done");
                        
                        SetDropWeight(currentChannel);
                        CalculateLayerHeight(currentChannel);
                    }
                    else
                    {
                        Logger.Log(LogLevel.Info, $"WetHOW; vpp of CH{currentChannel} is {vpps[currentChannel]}V; Vpp > 28V");
                        UpdateChannelStatus(currentChannel, HOWChannelStatus.HeadInitializeState);
                    }
                }
            }
            else
            {
                Logger.Log(LogLevel.Info, $"WetHOW; Abs(dW) >= _scaleRes * _needsAdjusmentFactor");
                UpdateChannelStatus(currentChannel, HOWChannelStatus.HeadInitializeState);
            }
        }
        
        
        /// <summary>
        /// Marks the current channel WeightTooLowForMissingNozzles. UpdateChannelStatus turns this
        /// into AnyChannelStatusInvalid, and UpdateCalibrationStatus counts it as a failure.
        /// </summary>
        private void SetWeightTooLow()
        {
            var currentChannel = _printManager.WetHOWData.CurrentChannel;
            
            Logger.Log(LogLevel.Info, $"WetHOW; SetWeightTooLow - start; " +
                                         $"CurrentChannel = {currentChannel}");

            UpdateChannelStatus(currentChannel, HOWChannelStatus.WeightTooLowForMissingNozzles);
        }

        private void ResetNoiseCounter()
        {
            var currentChannel = _printManager.WetHOWData.CurrentChannel;
            _printManager.WetHOWStatus.NoiseRetryCounter = 0;
            
            Logger.Log(LogLevel.Info, $"WetHOW; ResetNoiseCounter; CurrentChannel = {currentChannel}");
        }

        /// <summary>
        /// Only counts. No limit is checked here and no channel status changes.
        /// </summary>
        private void IncrementNoiseCounter()
        {
            var currentChannel = _printManager.WetHOWData.CurrentChannel;
            _printManager.WetHOWStatus.NoiseRetryCounter++;
            
            Logger.Log(LogLevel.Info, $"WetHOW; IncrementNoiseCounter - start; " +
                                         $"CurrentHead = {currentChannel}, " +
                                         $"NoiseRetryCounter = {_printManager.WetHOWStatus.NoiseRetryCounter}");
        }

        /// <summary>
        /// Picks the two voltages used to fit the gain. V_N2 is the channel's current Vpp, or the
        /// PatternTestTweak result, which is also applied now. V_N1 is _gainVoltageDelta above
        /// V_N2.
        /// </summary>
        private void CalculateGainVoltages_N1_N2()
        {
            var currentChannel = _printManager.WetHOWData.CurrentChannel;
            Logger.Log(LogLevel.Info, $"WetHOW; CalculateGainVoltages_N1_N2 - start; " +
                                         $"CurrentChannel = {currentChannel}, " +
                                         $"gainVoltageDelta = {_gainVoltageDelta}");

            var calib = LoadCalibration(currentChannel);
            var vpps = ExtractVpps(calib);
            
            float vppAfterPatternTestTweak = _printManager.WetHOWData.VppAfterPatternTestTweak[currentChannel];
            // A stored 0 means no tweak has been recorded since ResetFlags zeroed the array.
            if (!vppAfterPatternTestTweak.Equals(0))
            {
                Logger.Log(LogLevel.Info, $"WetHOW; found vppAfterPatternTestTweak of CH{currentChannel} = {vppAfterPatternTestTweak}");
                vpps[currentChannel] = vppAfterPatternTestTweak;
                SetVinput(currentChannel, vppAfterPatternTestTweak);
            }
            
            _printManager.WetHOWData.V_N1[currentChannel] = vpps[currentChannel] + _gainVoltageDelta;
            var v_N1 = _printManager.WetHOWData.V_N1[currentChannel];
            _printManager.WetHOWData.V_N2[currentChannel] = vpps[currentChannel];
            var v_N2 = _printManager.WetHOWData.V_N2[currentChannel];

            // If V_N1 would pass the maximum, both voltages slide down and keep their spacing.
            // Example: Vpp 29.5, delta 1.0 and maximum 30 give V_N1 = 30 and V_N2 = 29, instead of
            // 30.5 and 29.5.
            if (v_N1 > _vppValueMax)
            {
                _printManager.WetHOWData.V_N1[currentChannel] = _vppValueMax;
                v_N1 = _printManager.WetHOWData.V_N1[currentChannel];
                _printManager.WetHOWData.V_N2[currentChannel] = _vppValueMax - _gainVoltageDelta;
                v_N2 = _printManager.WetHOWData.V_N2[currentChannel];
            }

            Logger.Log(LogLevel.Info, $"WetHOW; CurrentChannel = {currentChannel}, " +
                                         $"V_N1 = {v_N1}, V_N2 = {v_N2}");
        }

        private void SetVinput_N1()
        {
            var currentChannel = _printManager.WetHOWData.CurrentChannel;
            
            Logger.Log(LogLevel.Info, $"WetHOW; SetVinput_N1 - start; " +
                                         $"CurrentChannel = {currentChannel}");

            var v_N1 = _printManager.WetHOWData.V_N1[currentChannel];

            SetVinput(currentChannel, v_N1);
        }

        private void SetVinput_N2()
        {
            var currentChannel = _printManager.WetHOWData.CurrentChannel;
            
            Logger.Log(LogLevel.Info, $"WetHOW; SetVinput_N2 - start; " +
                                         $"CurrentChannel = {currentChannel}");

            var v_N2 = _printManager.WetHOWData.V_N2[currentChannel];
            
            SetVinput(currentChannel, v_N2);
        }

        /// <summary>
        /// Copies whatever CompareWeights last left in WeightSum, so it has to follow the weighing
        /// done at V_N1; a failed comparison leaves 0 here.
        /// </summary>
        private void SaveWeightSum_N1()
        {
            var currentChannel = _printManager.WetHOWData.CurrentChannel;
            var weightSum = _printManager.WetHOWData.WeightSum[currentChannel];
            
            Logger.Log(LogLevel.Info, $"WetHOW; SaveWeightSum_N1 - start; " +
                                         $"CurrentChannel = {currentChannel}, " +
                                         $"WeightSum = {weightSum}");

            _printManager.WetHOWData.WeightSum_N1[currentChannel] = weightSum;
        }

        /// <summary>
        /// Same as SaveWeightSum_N1, for the weighing done at V_N2.
        /// </summary>
        private void SaveWeightSum_N2()
        {
            var currentChannel = _printManager.WetHOWData.CurrentChannel;
            var weightSum = _printManager.WetHOWData.WeightSum[currentChannel];
            
            Logger.Log(LogLevel.Info, $"WetHOW; SaveWeightSum_N2 - start; " +
                                         $"CurrentChannel = {currentChannel}, " +
                                         $"WeightSum = {weightSum}");

            _printManager.WetHOWData.WeightSum_N2[currentChannel] = weightSum;
        }

        /// <summary>
        /// Computes the slope of summed weight against voltage through the N1 and N2 points.
        /// Example: sums of 0.0060 at 28 V and 0.0057 at 27 V give (0.0060 − 0.0057) / (28 − 27) =
        /// 0.0003.
        /// </summary>
        private void CalculateGain()
        {
            var currentChannel = _printManager.WetHOWData.CurrentChannel;
            
            Logger.Log(LogLevel.Info, $"WetHOW; CalculateGain - start; " +
                                         $"CurrentChannel = {currentChannel}");

            var weightSum_N1 = _printManager.WetHOWData.WeightSum_N1[currentChannel];
            var weightSum_N2 = _printManager.WetHOWData.WeightSum_N2[currentChannel];
            var v_N1 = _printManager.WetHOWData.V_N1[currentChannel];
            var v_N2 = _printManager.WetHOWData.V_N2[currentChannel];
            var gain = (weightSum_N1 - weightSum_N2) / (v_N1 - v_N2);
            
            Logger.Log(LogLevel.Info, $"WetHOW; " +
                                         $"gain " +
                                         $"= (weightSum_N1 - weightSum_N2) / (vpp_N1 - vpp_N2) " +
                                         $"= ({weightSum_N1} - {weightSum_N2}) / ({v_N1} - {v_N2}) " +
                                         $"= ({weightSum_N1 - weightSum_N2}) / ({v_N1 - v_N2}) " +
                                         $"= {gain}");

            // Equal N1 and N2 voltages make the division non-finite (infinity, or NaN when the
            // sums are also equal), so the step throws instead of storing it.
            if (IsInfinite(gain)) 
                throw new ArithmeticException();
            
            _printManager.WetHOWData.Gain[currentChannel] = gain;
            _printManager.WetHOWStatus.GainPositive = gain > 0;
        }

        /// <summary>
        /// Clamps the fitted gain into [_minGain, _maxGain] in place and records the value actually
        /// used as LastUsedGain. A gain exactly on a bound is kept as it is, and a non-positive
        /// gain is raised to _minGain.
        /// </summary>
        private void CheckGainInRange()
        {
            var currentChannel = _printManager.WetHOWData.CurrentChannel;
            
            Logger.Log(LogLevel.Info, $"WetHOW; CheckGainInRange - start; " +
                                         $"CurrentChannel = {currentChannel}");

            var gain = _printManager.WetHOWData.Gain[currentChannel];
            
            Logger.Log(LogLevel.Info, $"WetHOW; gain = {gain}, " +
                                         $"_minGain = {_minGain}, " +
                                         $"_maxGain = {_maxGain}");
            
            if (gain < _minGain)
            {
                Logger.Log(LogLevel.Info, $"WetHOW; gain < _minGain; set gain to {_minGain}" );
                gain = _printManager.WetHOWData.Gain[currentChannel] = _minGain;
            }
            else if (gain > _maxGain)
            {
                Logger.Log(LogLevel.Info, $"WetHOW; gain > _maxGain; set gain to {_maxGain}");
                gain = _printManager.WetHOWData.Gain[currentChannel] = _maxGain;
            }
            else
            {
                Logger.Log(LogLevel.Info, $"WetHOW; _minGain < gain < _maxGain");
            }
            
            Logger.Log(LogLevel.Info, $"WetHOW; set last used gain of CH{currentChannel} = {gain}");
            _printManager.WetHOWData.LastUsedGain[currentChannel] = gain;
        }

        /// <summary>
        /// Compares with a strict &gt;. With _maxPurgesNum 3, the 4th increment sets the flag and
        /// fails the channel with status Failed.
        /// </summary>
        private void IncrementPurgeGainCounter()
        {
            var currentChannel = _printManager.WetHOWData.CurrentChannel;
            
            _printManager.WetHOWData.PurgeGainCounter += 1;
            var purgeGainCounter = _printManager.WetHOWData.PurgeGainCounter;
            
            Logger.Log(LogLevel.Info, $"WetHOW; IncrementPurgeGainCounter - start; " +
                                         $"CurrentChannel = {currentChannel}, " +
                                         $"PurgeGainCounter = {purgeGainCounter}, " +
                                         $"MaxPurgesAllowed = {_maxPurgesNum}");

            if (_printManager.WetHOWData.PurgeGainCounter > _maxPurgesNum)
            {
                Logger.Log(LogLevel.Info, "WetHOW; Purge gain counter max exceeded");
                _printManager.WetHOWStatus.PurgeGainCounterMaxCountExceeded = true;
                UpdateChannelStatus(currentChannel, HOWChannelStatus.Failed);
            }
            else
            {
                Logger.Log(LogLevel.Info, "WetHOW; Purge gain counter valid");
                _printManager.WetHOWStatus.PurgeGainCounterMaxCountExceeded = false;
            }
        }

        /// <summary>
        /// Clears the counter and its flag but leaves any Failed status set by an earlier trip.
        /// </summary>
        private void ResetPurgeGainCounter()
        {
            var currentChannel = _printManager.WetHOWData.CurrentChannel;
            _printManager.WetHOWData.PurgeGainCounter = 0;
            _printManager.WetHOWStatus.PurgeGainCounterMaxCountExceeded = false;
            
            Logger.Log(LogLevel.Info, $"WetHOW; ResetPurgeGainCounter; CurrentChannel = {currentChannel}");
        }

        /// <summary>
        /// Saves the channel's stored Vpp into VppBackup for RestoreVppFromBackup. The log lists
        /// every channel of the calibration loaded for this channel's material.
        /// </summary>
        private void BackupCurrentVpp()
        {
            var currentChannel = _printManager.WetHOWData.CurrentChannel;
            
            Logger.Log(LogLevel.Info, $"WetHOW; BackupCurrentVpp; CurrentChannel = {currentChannel}");

            var calib = LoadCalibration(currentChannel);
            var vpps = ExtractVpps(calib);
            
            for (int ch = 0; ch < vpps.Length; ch++)
                Logger.Log(LogLevel.Info, $"WetHOW; Vpp value from DB for CH{ch}: {vpps[ch]}");
            
            Logger.Log(LogLevel.Info, $"WetHOW; Backup Vpp value for CH{currentChannel}: {vpps[currentChannel]}");
            _printManager.WetHOWData.VppBackup[currentChannel] = vpps[currentChannel];
        }

        /// <summary>
        /// Writes VppBackup back into the calibration data. It calls UpdateVppsInDb directly, so
        /// _vppValueMin and _vppValueMax are not applied here, unlike SetVinput.
        /// </summary>
        private void RestoreVppFromBackup()
        {
            var currentChannel = _printManager.WetHOWData.CurrentChannel;
            
            Logger.Log(LogLevel.Info, $"WetHOW; BackupCurrentVpp; CurrentChannel = {currentChannel}");

            var calib = LoadCalibration(currentChannel);
            var vpps = ExtractVpps(calib);

            for (int ch = 0; ch < vpps.Length; ch++)
                Logger.Log(LogLevel.Info, $"WetHOW; Vpp value from DB for CH{ch}: {vpps[ch]}");

            var vpp0 = _printManager.WetHOWData.VppBackup[currentChannel];
            Logger.Log(LogLevel.Info, $"WetHOW; Restore Vpp value from backup for CH{currentChannel}: {vpp0}");

            // The restored value is capped at a fixed 28 V; for example, a backup of 29.2 V is
            // restored as 28.0 V.
            if (vpp0 > 28.0)
            {
                Logger.Log(LogLevel.Info, $"WetHOW; Restore Vpp value from backup > 28V; set Vpp to 28V");
                vpp0 = 28.0f;
            }
            else
            {
                Logger.Log(LogLevel.Info, $"WetHOW; Restore Vpp value from backup <= 28V; Vpp unchanged");
            }
            
            vpps[currentChannel] = vpp0;
            UpdateVppsInDb(calib, vpps);
        }

        /// <summary>
        /// Extrapolates along the fitted line from the N1 point to _vppValueMax to predict the
        /// largest reachable summed weight. Example: gain 0.0003, V_N1 28, maximum 30 and N1 sum
        /// 0.0060 give 0.0003 × 2 + 0.0060 = 0.0066.
        /// </summary>
        private void CalculateWeightMax()
        {
            var currentChannel = _printManager.WetHOWData.CurrentChannel;
            
            Logger.Log(LogLevel.Info, $"WetHOW; CalculateWeightMax - start; " +
                                         $"CurrentChannel = {currentChannel}");

            var gain = _printManager.WetHOWData.Gain[currentChannel];
            var v_N1 = _printManager.WetHOWData.V_N1[currentChannel];
            var weightSum_N1 = _printManager.WetHOWData.WeightSum_N1[currentChannel];
            var weightMax = gain * (_vppValueMax - v_N1) + weightSum_N1;
            
            Logger.Log(LogLevel.Info, $"WetHOW; " +
                                         $"weightMax " +
                                         $"= gain * (_vppValueMax - vpp_N1) + weightSum_N1 " +
                                         $"= {gain} * ({_vppValueMax} - {v_N1}) + {weightSum_N1} " +
                                         $"= {weightMax}");

            _printManager.WetHOWData.WeightMaxVpp[currentChannel] = weightMax;
        }

        /// <summary>
        /// When the target lies above that prediction the channel is marked
        /// MaxCalibrationIteration; otherwise its status is left unchanged.
        /// </summary>
        private void CheckWeightMaxGreaterThanTargetWeight()
        {
            var currentChannel = _printManager.WetHOWData.CurrentChannel;
            
            Logger.Log(LogLevel.Info, $"WetHOW; CheckWeightMaxGreaterThanTargetWeight - start; " +
                                         $"CurrentChannel = {currentChannel}");

            var weightMax = _printManager.WetHOWData.WeightMaxVpp[currentChannel];
            var targetWeight = _printManager.WetHOWData.TargetWeight[currentChannel];
            var isValid = weightMax >= targetWeight;
            
            Logger.Log(LogLevel.Info, $"WetHOW; isValid = " +
                                         $"[weightMax >= targetWeight] = [{weightMax} >= {targetWeight}]" +
                                         $" = {isValid}");

            // isValid true --> Didn't fail the channel and will see if its calibrated in the next operation
            // isValid false --> Will stop the calibration and guide the user to manual calibration
            if (!isValid) UpdateChannelStatus(currentChannel, HOWChannelStatus.MaxCalibrationIteration);
        }

        /// <summary>
        /// First search step. It solves the fitted line for the voltage expected to give the
        /// target: vN3 = (target − N1 sum) / Gain + V_N1. Example: target 0.0054, N1 sum 0.0060 and
        /// gain 0.0003 give −2.0 + 28 = 26 V.
        /// </summary>
        private void SetVinput_N3()
        {
            var currentChannel = _printManager.WetHOWData.CurrentChannel;
            
            Logger.Log(LogLevel.Info, $"WetHOW; SetVinput_N3 - start; " +
                                         $"CurrentChannel = {currentChannel}");

            var v_N1 = _printManager.WetHOWData.V_N1[currentChannel];
            var weightSum_N1 = _printManager.WetHOWData.WeightSum_N1[currentChannel];
            var targetWeight = _printManager.WetHOWData.TargetWeight[currentChannel];
            var lastUsedGain = _printManager.WetHOWData.Gain[currentChannel];
            var vN3_Temp = (targetWeight - weightSum_N1) / lastUsedGain;
            
            Logger.Log(LogLevel.Info, $"WetHOW; " +
                                         $"vN3_Temp " +
                                         $"= (targetWeight - weightSum_N1) / gain " +
                                         $"= ({targetWeight} - {weightSum_N1}) / {lastUsedGain} " +
                                         $"= ({targetWeight - weightSum_N1}) / {lastUsedGain} " +
                                         $"= {vN3_Temp}");

            if (IsInfinite(vN3_Temp)) 
                throw new ArithmeticException();
            
            var vN3 = vN3_Temp + v_N1;
            Logger.Log(LogLevel.Info, $"WetHOW; " +
                                         $"vN3 " +
                                         $"= vN3_Temp + vpp_N1 " +
                                         $"= {vN3_Temp} + {v_N1} " +
                                         $"= {vN3}");

            // Clamping happens before both the set and the store, so V_N3 always matches the
            // voltage actually applied.
            vN3 = CheckVoltageLimits(vN3);

            SetVinput(currentChannel, vN3);
            _printManager.WetHOWData.V_N3[currentChannel] = vN3;
        }

        private void SaveWeightSum_N3()
        {
            var currentChannel = _printManager.WetHOWData.CurrentChannel;
            var weightSum = _printManager.WetHOWData.WeightSum[currentChannel];
            
            Logger.Log(LogLevel.Info, $"WetHOW; SaveWeightSum_N3 - start; " +
                                         $"CurrentChannel = {currentChannel}, " +
                                         $"WeightSum = {weightSum}");

            _printManager.WetHOWData.WeightSum_N3[currentChannel] = weightSum;
        }

        /// <summary>
        /// Stores target minus the N3 sum. CalculateDeltaW may already mark the channel calibrated
        /// and set DeltaWValidScaleRes.
        /// </summary>
        private void CalculateDeltaW_N3()
        {
            var currentChannel = _printManager.WetHOWData.CurrentChannel;
            
            Logger.Log(LogLevel.Info, $"WetHOW; CalculateDeltaW_N3 - start; " +
                                         $"CurrentChannel = {currentChannel}");

            var weightSum = _printManager.WetHOWData.WeightSum_N3[currentChannel];
            var deltaW = CalculateDeltaW(currentChannel, weightSum);
            _printManager.WetHOWData.DeltaW_N3[currentChannel] = deltaW;
        }

        /// <summary>
        /// Builds the previous step's error for iterations 4 and 5 as target minus a sum: the N3
        /// sum for iteration 4, the N4 sum for iteration 5. Any other CurrentIteration throws
        /// ArgumentException, so CalibrationIterationReset has to set 4 first.
        /// </summary>
        private void CalculateDeltaW_N4_N5_PrevIter()
        {
            var currentChannel = _printManager.WetHOWData.CurrentChannel;
            var currentIteration = _printManager.WetHOWData.CurrentIteration;
            
            Logger.Log(LogLevel.Info, $"WetHOW; CalculateDeltaW_N4_N5_PrevIter - start; " +
                                         $"CurrentChannel = {currentChannel}, Iteration = {currentIteration}");

            if (!IsValidCalibrationIteration(currentIteration))
                throw new ArgumentException();
            
            var targetWeight = _printManager.WetHOWData.TargetWeight[currentChannel];
            var weightSumPrevIter = currentIteration == 4
                ? _printManager.WetHOWData.WeightSum_N3[currentChannel]
                : _printManager.WetHOWData.WeightSum_N4[currentChannel];
            var deltaW_N_Prev = targetWeight - weightSumPrevIter;
            
            Logger.Log(LogLevel.Info, $"WetHOW; " +
                                            $"dW_{currentIteration} " +
                                            $"= targetWeight - weightSumPrevIter " +
                                            $"= {targetWeight} - {weightSumPrevIter} " +
                                            $"= {deltaW_N_Prev}");

            if (currentIteration == 4)
                _printManager.WetHOWData.DeltaW_N4_Prev[currentChannel] = deltaW_N_Prev;
            else
                _printManager.WetHOWData.DeltaW_N5_Prev[currentChannel] = deltaW_N_Prev;
        }
      
        /// <summary>
        /// Correction step from the previous voltage: vn = previous error / Gain + previous
        /// voltage, where the previous voltage is V_N3 for iteration 4 and V_N4 for iteration 5.
        /// Example: error 0.0003 and gain 0.0003 move 26 V to 27 V.
        /// </summary>
        private void SetVinput_N4_N5()
        {
            var currentChannel = _printManager.WetHOWData.CurrentChannel;
            var currentIteration = _printManager.WetHOWData.CurrentIteration;
            
            Logger.Log(LogLevel.Info, $"WetHOW; SetVinput_N4_N5 - start; " +
                                         $"CurrentChannel = {currentChannel}, Iteration = {currentIteration}");

            if (!IsValidCalibrationIteration(currentIteration))
                throw new ArgumentException();
            
            var gain = _printManager.WetHOWData.Gain[currentChannel];
            var deltaWPrev = currentIteration == 4
                ? _printManager.WetHOWData.DeltaW_N4_Prev[currentChannel]
                : _printManager.WetHOWData.DeltaW_N5_Prev[currentChannel];
            var vn_minus1 = currentIteration == 4
                ? _printManager.WetHOWData.V_N3[currentChannel]
                : _printManager.WetHOWData.V_N4[currentChannel];
            var vn_Temp = deltaWPrev / gain;
            
            Logger.Log(LogLevel.Info, $"WetHOW; " +
                                        $"v{currentIteration}_Temp " +
                                         $"= dW_{currentIteration} / gain " +
                                         $"= {deltaWPrev} / {gain} " +
                                         $"= {vn_Temp}");

            if (IsInfinite(vn_Temp)) 
                throw new ArithmeticException();
            
            var vn = vn_Temp + vn_minus1;
            Logger.Log(LogLevel.Info, $"WetHOW; " +
                                       $"v{currentIteration} " +
                                       $"= v{currentIteration}_Temp + v{currentIteration - 1} " +
                                       $"= {vn_Temp} + {vn_minus1} " +
                                       $"= {vn}");

            // The clamped value is both applied and stored as V_N4 or V_N5, which
            // CheckFinalVoltage then inspects.
            vn = CheckVoltageLimits(vn);

            SetVinput(currentChannel, vn);
            if (currentIteration == 4)
                _printManager.WetHOWData.V_N4[currentChannel] = vn;
            else
                _printManager.WetHOWData.V_N5[currentChannel] = vn;
        }

        /// <summary>
        /// Copies the WeightSum from the weighing just made into the N4 or N5 slot chosen by
        /// CurrentIteration.
        /// </summary>
        private void SaveWeightSum_N4_N5()
        {
            var currentChannel = _printManager.WetHOWData.CurrentChannel;
            var weightSum = _printManager.WetHOWData.WeightSum[currentChannel];
            var currentIteration = _printManager.WetHOWData.CurrentIteration;
            
            Logger.Log(LogLevel.Info, $"WetHOW; SaveWeightSum_N4_N5 - start; " +
                                         $"CurrentChannel = {currentChannel}, " +
                                         $"WeightSum = {weightSum}, " +
                                         $"Iteration = {currentIteration}");

            if (!IsValidCalibrationIteration(currentIteration))
                throw new ArgumentException();
            
            if (currentIteration == 4)
                _printManager.WetHOWData.WeightSum_N4[currentChannel] = weightSum;
            else
                _printManager.WetHOWData.WeightSum_N5[currentChannel] = weightSum;
        }
        
        /// <summary>
        /// Applies the same test as CalculateDeltaW_N3 to the N4 or N5 sum. The result is the new
        /// error that CompareAndCheckSignDeltaW compares with the previous one.
        /// </summary>
        private void CalculateDeltaW_N4_N5()
        {
            var currentChannel = _printManager.WetHOWData.CurrentChannel;
            var currentIteration = _printManager.WetHOWData.CurrentIteration;
            
            Logger.Log(LogLevel.Info, $"WetHOW; CalculateDeltaW_N4_N5 - start; " +
                                         $"CurrentChannel = {currentChannel}, " +
                                         $"Iteration = {currentIteration}");

            if (!IsValidCalibrationIteration(currentIteration))
                throw new ArgumentException();
            
            var weightSum = currentIteration == 4
                ? _printManager.WetHOWData.WeightSum_N4[currentChannel]
                : _printManager.WetHOWData.WeightSum_N5[currentChannel];
            var deltaW = CalculateDeltaW(currentChannel, weightSum);
            
            if (currentIteration == 4)
                _printManager.WetHOWData.DeltaW_N4[currentChannel] = deltaW;
            else
                _printManager.WetHOWData.DeltaW_N5[currentChannel] = deltaW;
        }

        /// <summary>
        /// Sets two convergence flags. DeltaWValidCompare is true when the new error is smaller
        /// than the previous one times _compareValidFactor. Example: factor 0.5, previous 0.0004
        /// and current 0.0001 give 0.0001 &lt; 0.0002, which passes.
        /// </summary>
        private void CompareAndCheckSignDeltaW()
        {
            var currentChannel = _printManager.WetHOWData.CurrentChannel;
            var currentIteration = _printManager.WetHOWData.CurrentIteration;
            
            Logger.Log(LogLevel.Info, $"WetHOW; CompareAndCheckSignDeltaW - start; " +
                                         $"CurrentChannel = {currentChannel}, " +
                                         $"Iteration = {currentIteration}");

            if (!IsValidCalibrationIteration(currentIteration))
                throw new ArgumentException();
            
            var deltaW = currentIteration == 4
                ? _printManager.WetHOWData.DeltaW_N4[currentChannel]
                : _printManager.WetHOWData.DeltaW_N5[currentChannel];
            var deltaWPrev = currentIteration == 4
                ? _printManager.WetHOWData.DeltaW_N4_Prev[currentChannel]
                : _printManager.WetHOWData.DeltaW_N5_Prev[currentChannel];
            bool isDeltaWValidCompare = Math.Abs(deltaW) < Math.Abs(deltaWPrev) * _compareValidFactor;
            
            Logger.Log(LogLevel.Info, $"WetHOW: _compareValidityFactor = {_compareValidFactor}");
            Logger.Log(LogLevel.Info, $"WetHOW; isValidCompare = " +
                                         $"[Abs(currDeltaW) < Abs(prevDeltaW) * _compareValidFactor] " +
                                         $"= [{Math.Abs(deltaW)} < {Math.Abs(deltaWPrev)} * {_compareValidFactor}]" +
                                         $" = [{Math.Abs(deltaW)} < {Math.Abs(deltaWPrev) * _compareValidFactor}]" +
                                         $" = {isDeltaWValidCompare}");

            // Math.Sign returns −1, 0 or 1, so a current error of −0.0001 against a previous
            // 0.0004 fails here, and a zero error matches only another zero.
            bool isDeltaWValidSign = Math.Sign(deltaW) == Math.Sign(deltaWPrev);
            Logger.Log(LogLevel.Info, $"WetHOW; isValidSign = (Sign(currDeltaW) == Sign(prevDeltaW)) " +
                                         $"= ({Math.Sign(deltaW)} == {Math.Sign(deltaWPrev)}) " +
                                         $"= {isDeltaWValidSign}");

            _printManager.WetHOWStatus.DeltaWValidCompare = isDeltaWValidCompare;
            _printManager.WetHOWStatus.DeltaWValidSign = isDeltaWValidSign;
        }

        /// <summary>
        /// Set voltages are clamped to _vppValueMax, so a step that hit the limit stores exactly
        /// the maximum and counts as reaching it here, which gives MaxCalibrationIteration.
        /// Anything lower becomes VppTweakCalibrated, overwriting any earlier status, including
        /// IsCalibrated.
        /// </summary>
        private void CheckFinalVoltage()
        {
            var currentChannel = _printManager.WetHOWData.CurrentChannel;
            var currentIteration = _printManager.WetHOWData.CurrentIteration;
            
            Logger.Log(LogLevel.Info, $"WetHOW; CheckFinalVoltage - start; " +
                                         $"CurrentChannel = {currentChannel}, " +
                                         $"Iteration = {currentIteration}");

            if (!IsValidCalibrationIteration(currentIteration))
                throw new ArgumentException();
            
            var vn = currentIteration == 4
                ? _printManager.WetHOWData.V_N4[currentChannel]
                : _printManager.WetHOWData.V_N5[currentChannel];
            var isBigger = vn >= _vppValueMax;
            
            Logger.Log(LogLevel.Info, $"WetHOW; v{currentIteration} = {vn}; " +
                                         $"Max Vpp value allowed = {_vppValueMax}");

            Logger.Log(LogLevel.Info, $"WetHOW; isBigger = " +
                                         $"[v{currentIteration} >= _vppValueMax] = [{vn} >= {_vppValueMax}]" +
                                         $" = {isBigger}");

            if (isBigger)
            {
                UpdateChannelStatus(currentChannel, HOWChannelStatus.MaxCalibrationIteration);
            }
            else
            {
                UpdateChannelStatus(currentChannel, HOWChannelStatus.VppTweakCalibrated);
            }
        }

        private void ResetPurgeCounter_N4_N5()
        {
            var currentChannel = _printManager.WetHOWData.CurrentChannel;
            _printManager.WetHOWData.PurgeVn4Vn5Counter = 0;
            _printManager.WetHOWStatus.PurgeVn4Vn5CounterMaxCountExceeded = false;
            
            Logger.Log(LogLevel.Info, $"WetHOW; ResetPurgeCounter_N4_N5; CurrentChannel = {currentChannel}");
        }

        
        /// <summary>
        /// Follows the same strict &gt; rule as the purge gain counter, but a trip marks the
        /// channel MaxPurgeAllowedReached instead of Failed.
        /// </summary>
        private void IncrementPurgeCounter_N4_N5()
        {
            var currentChannel = _printManager.WetHOWData.CurrentChannel;
            
            _printManager.WetHOWData.PurgeVn4Vn5Counter += 1;
            var purgeCounter = _printManager.WetHOWData.PurgeVn4Vn5Counter;
            
            Logger.Log(LogLevel.Info, $"WetHOW; IncrementPurgeCounter_N4_N5 - start; " +
                                         $"CurrentChannel = {currentChannel}, " +
                                         $"PurgeVn4Vn5Counter = {purgeCounter}, " +
                                         $"MaxPurgesAllowed = {_maxPurgesNum}");

            if (_printManager.WetHOWData.PurgeVn4Vn5Counter > _maxPurgesNum)
            {
                Logger.Log(LogLevel.Info, "WetHOW; Purge Vn4 Vn5 counter max exceeded");
                _printManager.WetHOWStatus.PurgeVn4Vn5CounterMaxCountExceeded = true;
                UpdateChannelStatus(currentChannel, HOWChannelStatus.MaxPurgeAllowedReached);
            }
            else
            {
                Logger.Log(LogLevel.Info, "WetHOW; Purge Vn4 Vn5 counter valid");
                _printManager.WetHOWStatus.PurgeVn4Vn5CounterMaxCountExceeded = false;
            }
        }

        /// <summary>
        /// Starts the search at iteration 4, the first value IsValidCalibrationIteration accepts.
        /// ResetFlags sets 0 instead, which the N4/N5 steps reject.
        /// </summary>
        private void CalibrationIterationReset()
        {
            int currentIteration = _printManager.WetHOWData.CurrentIteration = 4;
            _printManager.WetHOWStatus.CalibrationIterationMaxExceeded = false;
            
            Logger.Log(LogLevel.Info, $"WetHOW; CalibrationIterationReset; Iteration = {currentIteration}");
        }
        
        /// <summary>
        /// After the reset to 4, the first increment gives 5. With _maxCalibrationIteration 6, the
        /// next increment gives 6 and sets the exceeded flag. An iteration of 6 or more makes the
        /// N4/N5 steps throw ArgumentException.
        /// </summary>
        private void IncrementCalibrationIteration()
        {
            _printManager.WetHOWData.CurrentIteration += 1;
            var currentIteration = _printManager.WetHOWData.CurrentIteration;
            
            Logger.Log(LogLevel.Info, $"WetHOW; IncrementCalibrationIteration; " +
                                         $"Iteration = {currentIteration}; " +
                                         $"Max iteration allowed = {_maxCalibrationIteration}");
            
            if (currentIteration >= _maxCalibrationIteration)
            {
                Logger.Log(LogLevel.Info, "WetHOW; Calibration Iteration max exceeded");
                _printManager.WetHOWStatus.CalibrationIterationMaxExceeded = true;
            }
            else
            {
                Logger.Log(LogLevel.Info, "WetHOW; Calibration Iteration valid");
                _printManager.WetHOWStatus.CalibrationIterationMaxExceeded = false;
            }
        }

        /// <summary>
        /// Disposes the material manager's scale wrapper. Also called from Cancel.
        /// </summary>
        private void DisconnectScale()
        {
            Logger.Log(LogLevel.Info, "-------- dispose scale --------"); 
            _materialManager.ScaleWrapper.Dispose();
        }

        /// <summary>
        /// Acts only on channels marked IsCalibrated. A channel over the missing-nozzle limit is
        /// demoted to MissingNozzlesMaxExceeded. Otherwise Vpp moves by the remaining weight error
        /// divided by LastUsedGain, scaled by the share of working nozzles.
        /// </summary>
        private void MissingNozzlesVoltageCorrection()
        {
            var currentChannel = _printManager.WetHOWData.CurrentChannel;
            var channelStatus = _printManager.WetHOWData.ChannelStatus[currentChannel];
            
            Logger.Log(LogLevel.Info, $"WetHOW; MissingNozzlesVoltageCorrection - start; " +
                                         $"CurrentChannel = {currentChannel}, " +
                                         $"status = {channelStatus}");

            if (channelStatus != HOWChannelStatus.IsCalibrated)
            {
                Logger.Log(LogLevel.Info, $"WetHOW; status is not {HOWChannelStatus.IsCalibrated} for CH{currentChannel}, skip");
            }
            else
            {
                var missingNozzles = _printManager.WetHOWData.MissingNozzles[currentChannel];
                
                if (missingNozzles > _missingNozzlesMaxAllowed)
                {
                    Logger.Log(LogLevel.Info,$"WetHOW; missing nozzles max exceeded found for CH{currentChannel}, skip");
                    UpdateChannelStatus(currentChannel, HOWChannelStatus.MissingNozzlesMaxExceeded);
                }
                else
                {
                    Logger.Log(LogLevel.Info, $"WetHOW; missing nozzles {missingNozzles} found for CH{currentChannel}");
                    var calib = LoadCalibration(currentChannel);
                    var vpps = ExtractVpps(calib);
                    var currentVpp = vpps[currentChannel];
                    var targetWeight = _printManager.WetHOWData.TargetWeight[currentChannel];
                    var weightSum = _printManager.WetHOWData.WeightSum[currentChannel];
                    var lastUsedGain = _printManager.WetHOWData.LastUsedGain[currentChannel];
                    
                    // Example: 1000 nozzles with 20 missing give a ratio of 0.98. Zero nozzles
                    // give NaN and throw ArithmeticException.
                    var nozzlesRatio = (float)(_numNozzles - missingNozzles) / _numNozzles;
                    Logger.Log(LogLevel.Info, $"WetHOW; " +
                                                 $"nozzlesRatio " +
                                                 $"= (_numNozzles - missingNozzles) / _numNozzles " +
                                                 $"= ({_numNozzles} - {missingNozzles}) / {_numNozzles} " +
                                                 $"= ({_numNozzles - missingNozzles}) / {_numNozzles} " +
                                                 $"= {nozzlesRatio}");

                    if (IsInfinite(nozzlesRatio)) 
                        throw new ArithmeticException();
                    
                    // A LastUsedGain of 0, the value left by ResetFlags, makes this non-finite and
                    // throws. Example: target 0.0054, sum 0.0051 and gain 0.0003 give 1.0 V, which
                    // the ratio scales to 0.98 V.
                    var dV_Temp = (targetWeight - weightSum) / lastUsedGain;
                    Logger.Log(LogLevel.Info, $"WetHOW; " +
                                                 $"dV_temp " +
                                                 $"= (targetWeight - weightSum) / lastUsedGain " +
                                                 $"= ({targetWeight} - {weightSum}) / {lastUsedGain} " +
                                                 $"= ({targetWeight - weightSum}) / {lastUsedGain} " +
                                                 $"= {dV_Temp}");

                    if (IsInfinite(dV_Temp))
                        throw new ArithmeticException();
                    
                    var dV = dV_Temp * nozzlesRatio;
                    Logger.Log(LogLevel.Info, $"WetHOW; " +
                                                 $"dV " +
                                                 $"= dV_temp * nozzlesRatio " +
                                                 $"= {dV_Temp} * {nozzlesRatio} " +
                                                 $"= {dV}");

                    if (IsInfinite(dV)) 
                        throw new ArithmeticException();

                    var newVpp = currentVpp + dV;
                    Logger.Log(LogLevel.Info, $"WetHOW; " +
                                                 $"newVpp " +
                                                 $"= currVpp + dV " +
                                                 $"= {currentVpp} + {dV} " +
                                                 $"= {newVpp}");

                    // SetVinput clamps the new voltage. Drop weight and layer height are then
                    // recomputed from the unchanged WeightSum, not from a new weighing.
                    SetVinput(currentChannel, newVpp);
                    SetDropWeight(currentChannel);
                    CalculateLayerHeight(currentChannel);
                }
            }
        }

        /// <summary>
        /// Stores the final calibration level unconditionally, even over a stored fail, then closes
        /// the pending sequence record opened by Init.
        /// </summary>
        private void FinalizeCalibration()
        {
            UpdateCalibrationStatus(true);
            MaintenanceOperationDataAndPostResults(MaintenanceDataAction.CloseRecord);
        }
        
        /// <summary>
        /// Accepts only 4 and 5, the two iterations that have their own N4 and N5 storage.
        /// </summary>
        private bool IsValidCalibrationIteration(int iter)
        {
            int firstIteration = 4;
            int lastIteration = 5;
            
            return iter == firstIteration || iter == lastIteration;
        }
        
        /// <summary>
        /// Builds one result per channel from the current Vpp, target weight, gain and status. The
        /// remaining-weight field is always 0. The fresh list always goes to
        /// MaintenanceOperationData, while the maintenance record receives _calibrationResults.
        /// </summary>
        private void MaintenanceOperationDataAndPostResults(MaintenanceDataAction action)
        {
            Logger.Log(LogLevel.Info, $"WetHOW; MaintenanceOperationDataAndPostResults - start");

            // Vpps for every channel come from the calibration of channel 0's material.
            var calib = LoadCalibration(0);
            var vpps = ExtractVpps(calib);

            var calibrationResults = new List<IHowCalibrationResult>();

            var diffWeightMaxRemain = 0;
            
            for (int i = 0; i < _numChannels; i++)
            {
                var vpp = vpps[i];
                var targetWeight = _printManager.WetHOWData.TargetWeight[i];
                var gain = _printManager.WetHOWData.Gain[i];
                var channelStatus = _printManager.WetHOWData.ChannelStatus[i];
                
                IHowCalibrationResult channel = new HowCalibrationResult(i, vpp, targetWeight,
                    gain, channelStatus, diffWeightMaxRemain);
                calibrationResults.Add(channel);
            
                // Entries are added only while the list is short, so once it holds _numChannels
                // items, later calls post the objects built on the first call.
                if (_calibrationResults != null && _calibrationResults.Count < _numChannels)
                    _calibrationResults.Add(channel as HowCalibrationResult);
            }

            if (_calibrationResults != null)
            {
                List<IMaintenanceDataBase> results = new List<IMaintenanceDataBase>(_calibrationResults);
                
                var alertId = CycloneErrorsAlerts.HOWChannelStatusAlert.Code;
                Logger.Log(LogLevel.Info, $"WetHOW; action = {action}, alertId = {alertId}");
                // Action values other than the three cases do nothing here, but the operation data
                // below is still updated.
                switch (action)
                {
                    case MaintenanceDataAction.AddNewRecord:
                        _maintenanceDataManager.AddSequenceRecord(
                            _sequenceName, _guid, alertId, TimeSpan.Zero, TimeSpan.Zero);
                        _maintenanceDataManager.UpdateSequenceRecord(alertId, results);
                        break;
                    
                    case MaintenanceDataAction.Update:
                        _maintenanceDataManager.UpdateSequenceRecord(alertId, results);
                        break;
                    
                    // Expects a record still Pending for the HOW alert code, such as the one
                    // AddNewRecord creates in Init, and closes it by its id.
                    case MaintenanceDataAction.CloseRecord:
                        var data = _maintenanceDataManager.GetSequenceRecord(alertId, MaintenanceDbStatus.Pending);
                        _maintenanceManager.CloseMaintenanceDataRecordById((int)data.Id);
                        break;
                }
            }
            else
            {
                Logger.Log(LogLevel.Error, $"WetHOW; _calibrationResults is null");
            }

            // Replaces the array on every post, so MaintenanceOperationData always holds the
            // latest per-channel snapshot.
            _calibrationDataAndInput.HowCalibrationResults = calibrationResults.ToArray();

            MaintenanceOperationData.HowMainMaintenanceData = _calibrationDataAndInput;
        }

        /// <summary>
        /// Takes a snapshot of every channel's Vpp, read from channel 0's calibration, into
        /// InitialVpp. SaveResults writes these values back for channels that end in a failure
        /// status.
        /// </summary>
        private void StoreInitialVpp()
        { 
            var calib = LoadCalibration(0);
            var vpps = ExtractVpps(calib);

            for (int ch = 0; ch < vpps.Length; ch++)
                Logger.Log(LogLevel.Info, $"WetHOW; Vpp value from DB for CH{ch}: {vpps[ch]}");

            for (int i = 0; i < _numChannels; i++)
            {
                // Store original vpp value as backup before starting
                var vpp = vpps[i];
                _printManager.WetHOWData.InitialVpp[i] = vpp;
            }
        }
        
        /// <summary>
        /// Resets the shared WetHOW state to a starting point. Flags are cleared, ScaleError is OK,
        /// counters and the iteration are 0, per-channel values and weight rows are zeroed, and
        /// every channel is HeadInitializeState. The optional log prints settings before the reset.
        /// </summary>
        private void ResetFlags(bool writeToLog = false)
        {
            if (writeToLog)
            {
                Logger.Log(LogLevel.Info, $"\nWetHOW;\n" +
                                             $"   PatternTestPreCalibration:      {_printManager.WetHOWStatus.PatternTestPreCalibration},\n" +
                                             $"   PatternTestPrintMaxCount:      {_patternTestPrintMaxCount},\n" +
                                             $"   PatternTestTweakMaxCount:     {_patternTestTweakMaxCount},\n" +
                                             $"   PatternTestTweakValue:     {_patternTestTweakValue},\n" +
                                             $"   RetryScaleMaxCount:     {_retryScaleMaxCount},\n"
                );
            }
            
            // PatternTestPreCalibration and the calibration level are reloaded from parameters,
            // not cleared, so they carry over between runs.
            _printManager.WetHOWStatus.PatternTestPreCalibration = ParameterManager.GetBooleanValue(ParameterIDs.PatternTestPreCalibration);
            _printManager.WetHOWStatus.ScaleError = ScaleErrors.ScaleError_OK;
            _printManager.WetHOWStatus.CurrentChannelStatus = HOWChannelStatus.HeadInitializeState;
            _printManager.WetHOWStatus.AnyChannelStatusInvalid = false;
            _printManager.WetHOWStatus.AllChannelsCalibrated = false;
            _printManager.WetHOWStatus.PrintPatternTestMaxCountExceeded = false;
            _printManager.WetHOWStatus.ConnectScaleMaxCountExceeded = false;
            _printManager.WetHOWStatus.FireAllCounterMaxCountExceeded = false;
            _printManager.WetHOWStatus.PurgeGainCounterMaxCountExceeded = false;
            _printManager.WetHOWStatus.PurgeVn4Vn5CounterMaxCountExceeded = false;
            _printManager.WetHOWStatus.CalibrationIterationMaxExceeded = false;
            _printManager.WetHOWStatus.BathWeightValid = false;
            _printManager.WetHOWStatus.WeightMeasurementBiggerThanNoiseLevel = false;
            _printManager.WetHOWStatus.WeightsCompareValid = false;
            _printManager.WetHOWStatus.GainPositive = false;
            _printManager.WetHOWStatus.DeltaWValidScaleRes = false;
            _printManager.WetHOWStatus.DeltaWValidCompare = false;
            _printManager.WetHOWStatus.DeltaWValidSign = false;
            
            _printManager.WetHOWData.CalibrationStatus = (WetHOWCalibrationStatus) ParameterManager.GetIntegerValue(ParameterIDs.HowCalibrationStatusLevel);
            _printManager.WetHOWData.CurrentChannel = 0;
            _printManager.WetHOWData.CurrentIteration = 0;
            _printManager.WetHOWData.PrintPatternTestCount = 0;
            _printManager.WetHOWData.ConnectScaleCount = 0;
            _printManager.WetHOWData.FireAllCounter = 0;
            _printManager.WetHOWData.PurgeGainCounter = 0;
            _printManager.WetHOWData.PurgeVn4Vn5Counter = 0;
            _printManager.WetHOWData.TotalAccumulatedWeight = 0;
            _printManager.WetHOWData.WeightMeasurementIndex = 0;

            for (int i = 0; i < _numChannels; i++)
            {
                _printManager.WetHOWData.MissingNozzles[i] = 0; 
                _printManager.WetHOWData.PatternTestTweakCount[i] = 0;
                _printManager.WetHOWData.TargetWeight[i] = 0;
                _printManager.WetHOWData.WeightSum[i] = 0;
                _printManager.WetHOWData.WeightSum_N1[i] = 0;
                _printManager.WetHOWData.WeightSum_N2[i] = 0;
                _printManager.WetHOWData.WeightSum_N3[i] = 0;
                _printManager.WetHOWData.WeightSum_N4[i] = 0;
                _printManager.WetHOWData.WeightSum_N5[i] = 0;
                _printManager.WetHOWData.WeightMaxVpp[i] = 0;
                _printManager.WetHOWData.Gain[i] = 0;
                _printManager.WetHOWData.LastUsedGain[i] = 0;
                _printManager.WetHOWData.LayerHeightGross[i] = 0;
                _printManager.WetHOWData.LayerHeightNet[i] = 0;
                _printManager.WetHOWData.InitialVpp[i] = 0;
                _printManager.WetHOWData.VppBackup[i] = 0;
                _printManager.WetHOWData.VppAfterPatternTestTweak[i] = 0;
                _printManager.WetHOWData.V_N1[i] = 0;
                _printManager.WetHOWData.V_N2[i] = 0;
                _printManager.WetHOWData.V_N3[i] = 0;
                _printManager.WetHOWData.V_N4[i] = 0;
                _printManager.WetHOWData.V_N5[i] = 0;
                _printManager.WetHOWData.DeltaW_N3[i] = 0;
                _printManager.WetHOWData.DeltaW_N4[i] = 0;
                _printManager.WetHOWData.DeltaW_N4_Prev[i] = 0;
                _printManager.WetHOWData.DeltaW_N5[i] = 0;
                _printManager.WetHOWData.DeltaW_N5_Prev[i] = 0;
                // Logging is suppressed, but each call still recomputes the aggregate flags. Both
                // AllChannelsCalibrated and AnyChannelStatusInvalid end false once every channel
                // is HeadInitializeState.
                UpdateChannelStatus(i, HOWChannelStatus.HeadInitializeState, false);
            }
            
            for (int ch = 0; ch < _numChannels; ch++)
            {
                // Only the first _numOfFiresCycles slots of each channel's row are cleared.
                for (int i = 0; i < _numOfFiresCycles; i++)
                    _printManager.WetHOWData.WeightMeasurement[ch, i] = 0;
            }
        }

        /// <summary>
        /// Back-computes the measured per-drop weight from the summed weight and saves it into the
        /// channel's calibration. Only this channel's slot changes, but the whole drop-weight array
        /// is written back.
        /// </summary>
        private void SetDropWeight(int channel)
        {
            Logger.Log(LogLevel.Info, $"WetHOW; calculate new DropWeight value of CH{channel}");
            var calib = LoadCalibration(channel);
            var dropWeights = ExtractDropWeights(calib);
            for (int ch = 0; ch < dropWeights.Length; ch++)
                Logger.Log(LogLevel.Info, $"WetHOW; DropWeight value from DB for CH{ch}: {dropWeights[ch]}");

            var missingNozzles = _printManager.WetHOWData.MissingNozzles[channel];
            var weightSum = _printManager.WetHOWData.WeightSum[channel];
            var numOfDrops = _numOfFiresTotal * (_numNozzles - missingNozzles);
            Logger.Log(LogLevel.Info, $"WetHOW; " +
                                         $"numOfDrops " +
                                         $"= _numOfFiresTotal * (_numNozzles - missingNozzles) " +
                                         $"= {_numOfFiresTotal} * ({_numNozzles} - {missingNozzles})" +
                                         $"= {numOfDrops}");

            // Example: 0.0054 × 1e9 / 149700 drops ≈ 36.07.
            var dropWeight = (float)(weightSum * _constC) / numOfDrops;
            Logger.Log(LogLevel.Info, $"WetHOW; " +
                                         $"dropWeight " +
                                         $"= (weightSum * _constC) / numOfDrops " +
                                         $"= ({weightSum} * {_constC}) / {numOfDrops} " +
                                         $"= {dropWeight}");

            dropWeights[channel] = dropWeight;
            Logger.Log(LogLevel.Info, $"WetHOW; updated DropWeight value for CH{channel}: {dropWeights[channel]}");
            UpdateDropWeightsInDb(calib, dropWeights);
        }
        
        /// <summary>
        /// The common path for changing one channel's voltage. It loads that channel's calibration,
        /// clamps the value with CheckVoltageLimits and writes the whole Vpp array back; other
        /// channels keep the values just read.
        /// </summary>
        private void SetVinput(int channel, float newVpp)
        {
            var calib = LoadCalibration(channel);
            var vpps = ExtractVpps(calib);
        
            for (int ch = 0; ch < vpps.Length; ch++)
                Logger.Log(LogLevel.Info, $"WetHOW; Vpp value from DB for CH{ch}: {vpps[ch]}");
            
            Logger.Log(LogLevel.Info, $"WetHOW; Try to set value of {newVpp}V for CH{channel}");
            vpps[channel] = CheckVoltageLimits(newVpp);
            Logger.Log(LogLevel.Info, $"WetHOW; updated Vpp value for CH{channel}: {vpps[channel]}");
            UpdateVppsInDb(calib, vpps);
        }

        /// <summary>
        /// Clamps into [_vppValueMin, _vppValueMax]. With limits 20 and 30, 31 gives 30, 19 gives
        /// 20 and 25 stays 25. NaN passes through unchanged because both comparisons are false.
        /// </summary>
        private float CheckVoltageLimits(float vpp)
        {
            Logger.Log(LogLevel.Info, $"WetHOW; CheckVoltageLimits; " +
                                         $"vpp = {vpp}; " +
                                         $"Max Vpp value allowed = {_vppValueMax}, Min Vpp value allowed = {_vppValueMin}");

            var newVpp = vpp;
            
            if (vpp >= _vppValueMax)
                newVpp = _vppValueMax;
            else if (newVpp <= _vppValueMin)
                newVpp = _vppValueMin;
            
            return newVpp;
        }

        /// <summary>
        /// Reduces all channel statuses to one level, stored in HowCalibrationStatusLevel and
        /// WetHOWData. The level is 0 when every channel is IsCalibrated, 2 when any channel has a
        /// missing-nozzle failure, and 1 otherwise. The stored level depends only on allCalibrated
        /// and isFailed.
        /// </summary>
        private void UpdateCalibrationStatus(bool isFinal)
        {
            bool allCalibrated = true;
            bool isWarning = false;
            bool isFailed = false;
            
            for (int i = 0; i < _numChannels; i++)
            {
                if (_printManager.WetHOWData.ChannelStatus[i] != HOWChannelStatus.IsCalibrated)
                {
                    allCalibrated = false;
                }
                
                if (_printManager.WetHOWData.ChannelStatus[i] == HOWChannelStatus.HeadInitializeState ||
                    _printManager.WetHOWData.ChannelStatus[i] == HOWChannelStatus.MaxPurgeAllowedReached ||
                    _printManager.WetHOWData.ChannelStatus[i] == HOWChannelStatus.Failed ||
                    _printManager.WetHOWData.ChannelStatus[i] == HOWChannelStatus.MaxCalibrationIteration ||
                    _printManager.WetHOWData.ChannelStatus[i] == HOWChannelStatus.VppTweakCalibrated)
                {
                    isWarning = true;
                }
                
                if (_printManager.WetHOWData.ChannelStatus[i] == HOWChannelStatus.MissingNozzlesMaxExceeded ||
                    _printManager.WetHOWData.ChannelStatus[i] == HOWChannelStatus.WeightTooLowForMissingNozzles)
                {
                    isFailed = true;
                }
            }
            
            Logger.Log(LogLevel.Info, $"WetHOW; allCalibrated = {allCalibrated}, " +
                                         $"isWarning = {isWarning}, isFailed = {isFailed}");
           
            // Example: three IsCalibrated channels and one VppTweakCalibrated give 1; adding one
            // WeightTooLowForMissingNozzles channel gives 2.
            int calibStatus = (allCalibrated ? 0 :
                (isFailed ? 2 : 1));

            if (isFinal)
            {
                ParameterManager.SetValue(ParameterIDs.HowCalibrationStatusLevel, calibStatus, true);
                _printManager.WetHOWData.CalibrationStatus = (WetHOWCalibrationStatus) calibStatus;
            }
            else
            {
                int currStatus = ParameterManager.GetIntegerValue(ParameterIDs.HowCalibrationStatusLevel);
                // A non-final update keeps a stored 2 rather than lowering it to 1. Lowering to 0
                // and all other changes are written.
                if (currStatus == 2 /* Fail */ && calibStatus == 1 /* unCalibrated */)
                {
                    return;
                }
                
                ParameterManager.SetValue(ParameterIDs.HowCalibrationStatusLevel, calibStatus, true);
                _printManager.WetHOWData.CalibrationStatus = (WetHOWCalibrationStatus) calibStatus;
            }
        }

        private void UpdateChannelStatusFlag(HOWChannelStatus currentChannelStatus)
        {
            _printManager.WetHOWStatus.CurrentChannelStatus = currentChannelStatus;
        }
        
        /// <summary>
        /// Sets one channel's status and copies it to CurrentChannelStatus, even when that channel
        /// is not the current one, so after a loop over channels it holds the last channel's
        /// status. It then recomputes AllChannelsCalibrated and AnyChannelStatusInvalid over all
        /// channels. AnyChannelStatusInvalid is true only for WeightTooLowForMissingNozzles.
        /// </summary>
        private void UpdateChannelStatus(int channel, HOWChannelStatus status, bool writeToLog = true)
        {
            var previousStatus = _printManager.WetHOWData.ChannelStatus[channel];
            var currentStatus = _printManager.WetHOWData.ChannelStatus[channel] = status;

            UpdateChannelStatusFlag(status);
            
            if (writeToLog && previousStatus != currentStatus)
                Logger.Log(LogLevel.Info, $"WetHOW; change status of CH{channel} from {previousStatus} to {currentStatus}");
            
            _printManager.WetHOWStatus.AllChannelsCalibrated = true;
            _printManager.WetHOWStatus.AnyChannelStatusInvalid = false;
            
            for (int i = 0; i < _numChannels; i++)
            {
                var channelStatus = _printManager.WetHOWData.ChannelStatus[i];
                
                if (channelStatus != HOWChannelStatus.IsCalibrated)
                {
                    _printManager.WetHOWStatus.AllChannelsCalibrated = false;
                }

                if (channelStatus == HOWChannelStatus.WeightTooLowForMissingNozzles)
                {
                    _printManager.WetHOWStatus.AnyChannelStatusInvalid = true;
                }
            }
        }

        
        private bool IsSupportChannel(int channel)
        {
            return _materialManager.IsExpectedMaterialSupport(channel);
        }
        
        /// <summary>
        /// Copies the edited array into the calibration object and saves it. A return of 1 is
        /// logged as success, and no other result stops the flow. CopyTo throws if the calibration
        /// array is shorter than the edited one.
        /// </summary>
        private void UpdateDropWeightsInDb(ICalibrationData calibration, float[] dropWeights)
        {
            dropWeights.CopyTo(calibration.PrintheadDropWeightArr, 0);
            int updateSuccess = ParameterManager.UpdateCalibrationData(calibration, false, false);
            Logger.Log(LogLevel.Info, updateSuccess.Equals(1)
                ? "WetHOW; UpdateCalibrationData in DB - success"
                : "WetHOW; UpdateCalibrationData in DB - failure");
        }

        /// <summary>
        /// Same save path as UpdateDropWeightsInDb, for the Vpp array.
        /// </summary>
        private void UpdateVppsInDb(ICalibrationData calibration, float[] vpps)
        {
            vpps.CopyTo(calibration.PrintHeadVppArr, 0);
            int updateSuccess = ParameterManager.UpdateCalibrationData(calibration, false, false);
            Logger.Log(LogLevel.Info, updateSuccess.Equals(1)
                ? "WetHOW; UpdateCalibrationData in DB - success"
                : "WetHOW; UpdateCalibrationData in DB - failure");
        }

        /// <summary>
        /// Returns the material's WetHowDensity. When the mode/material entry or its material data
        /// is absent, it logs an error and falls back to 1.
        /// </summary>
        private float GetDensityFactor(int channel)
        {
            var materialName = _materialManager.GetExpectedMaterialName(channel);
            var material = ParameterManager.GetModeMaterial(_materialManager.StandardMaintenancePrintModeName, materialName)?.MaterialData;
            if (material == null)
            {
                Logger.Log(LogLevel.Error, $"WetHOW; GetDensityFactor; " +
                                              $"CurrentChannel = {channel}, " +
                                              $"material = {materialName}, " +
                                              $"modeMaterialData not found in DB!");
                return 1f;
            }
            Logger.Log(LogLevel.Info, $"WetHOW; GetDensityFactor; " +
                                         $"CurrentChannel = {channel}, " +
                                         $"material = {materialName}, " +
                                         $"densityFactor = {material.WetHowDensity}");
            
            return material.WetHowDensity;
        }
        
        /// <summary>
        /// True for NaN as well as positive or negative infinity, so callers reject both kinds of
        /// result. The float widens to double without loss.
        /// </summary>
        private bool IsInfinite(float value)
        {
            return double.IsNaN(value) || double.IsInfinity(value);
        }
        
        /// <summary>
        /// Returns the material's target drop weight, or a fixed fallback of 36 when the
        /// mode/material entry is absent.
        /// </summary>
        private float GetTargetDropWeightForWetHow(int channel)
        {
            var materialName = _materialManager.GetExpectedMaterialName(channel);
            var modeMaterial = ParameterManager.GetModeMaterial(_materialManager.StandardMaintenancePrintModeName,
                materialName);

            var defaultTargetDropWeightForWetHow = 36;
            
            if (modeMaterial == null)
            {
                Logger.Log(LogLevel.Error, $"WetHOW; GetTargetDropWeightForWetHow; " +
                                              $"CurrentChannel = {channel}, " +
                                              $"material = {materialName}, " +
                                              $"modeMaterialData not found in DB!");
                return defaultTargetDropWeightForWetHow;
            }
            float targetDropWeight = modeMaterial.TargetDropWeightForWetHow;
            Logger.Log(LogLevel.Info, $"WetHOW; TargetDropWeightForWetHow; " +
                                         $"CurrentChannel = {channel}, " +
                                         $"material = {materialName}, " +
                                         $"targetDropWeight = {targetDropWeight}");
            
            return targetDropWeight;
        }
        
        /// <summary>
        /// Gross height = WeightSum / (density × pixelArea × drops), and net height = gross ×
        /// _rollerFactor. Both are computed in double and stored as float.
        /// </summary>
        private void CalculateLayerHeight(int channel)
        {
            var missingNozzles = _printManager.WetHOWData.MissingNozzles[channel];
            Logger.Log(LogLevel.Info, $"WetHOW; CalculateLayerHeightGrossMax - start; " +
                                         $"CurrentChannel = {channel}");
            var densityFactor = GetDensityFactor(channel);
            var weightSum = _printManager.WetHOWData.WeightSum[channel];
            var numOfDrops = _numOfFiresTotal * (_numNozzles - missingNozzles);
            Logger.Log(LogLevel.Info, $"WetHOW; " +
                                         $"numOfDrops " +
                                         $"= _numOfFiresTotal * (_numNozzles - missingNozzles) " +
                                         $"= {_numOfFiresTotal} * ({_numNozzles} - {missingNozzles})" +
                                         $"= {numOfDrops}");
            // Example: resolutions of 600 and 600 give 6.4516 / 360000 ≈ 1.79e-5.
            var pixelArea = _constA / (_resX * _resY);
            Logger.Log(LogLevel.Info, $"WetHOW; " +
                                         $"pixelArea " +
                                         $"= _constA / (_resX * _resY) " +
                                         $"= {_constA} / ({_resX} * {_resY})" +
                                         $"= {_constA} / ({_resX * _resY})" +
                                         $"= {pixelArea}");

            var layerHeightGross = weightSum / (densityFactor * pixelArea * numOfDrops);
            Logger.Log(LogLevel.Info, $"WetHOW; " +
                                         $"layerHeightGross " +
                                         $"= weightSum / (density * pixelArea * numOfDrops) " +
                                         $"= {weightSum} / ({densityFactor} * {pixelArea} * {numOfDrops}) " +
                                         $"= {weightSum} / ({densityFactor * pixelArea * numOfDrops}) " +
                                         $"= {layerHeightGross}");
            _printManager.WetHOWData.LayerHeightGross[channel] = (float)layerHeightGross;
            
            var layerHeightNet = layerHeightGross * _rollerFactor; 
            Logger.Log(LogLevel.Info, $"WetHOW; " +
                                         $"layerHeightNet " +
                                         $"= layerHeightGross * _rollerFactor " +
                                         $"= {layerHeightGross} * {_rollerFactor} " +
                                         $"= {layerHeightNet}");
            _printManager.WetHOWData.LayerHeightNet[channel] = (float)layerHeightNet;
        }

        /// <summary>
        /// Returns target − weightSum. When |dW| &lt; _scaleRes × _isCalibratedFactor it also marks
        /// the channel IsCalibrated and writes drop weight and layer height. Those two read
        /// WeightSum, which holds the same sum as the argument when the N3/N4/N5 copy was just made
        /// from it. DeltaWValidScaleRes records the outcome of the test.
        /// </summary>
        private float CalculateDeltaW(int channel, float weightSum)
        {
            float targetWeight = _printManager.WetHOWData.TargetWeight[channel];
            var deltaW = targetWeight - weightSum;
            
            Logger.Log(LogLevel.Info, $"WetHOW; " +
                                         $"dW " +
                                         $"= targetWeight - weightSum " +
                                         $"= {targetWeight} - {weightSum} " +
                                         $"= {deltaW}");

            Logger.Log(LogLevel.Info, $"WetHOW; " +
                                         $"Abs(dW) = {Math.Abs(deltaW)}; " +
                                         $"_scaleRes = {_scaleRes}; " +
                                         $"_isCalibratedFactor = {_isCalibratedFactor}; " +
                                         $"_scaleRes * _isCalibratedFactor = {_scaleRes * _isCalibratedFactor};" 
            );

            bool isDeltaWValidScaleRes = false;
            
            if (Math.Abs(deltaW) < _scaleRes * _isCalibratedFactor)
            {
                Logger.Log(LogLevel.Info, $"WetHOW; Abs(dW) < _scaleRes * _isCalibratedFactor");
                UpdateChannelStatus(channel, HOWChannelStatus.IsCalibrated);
                Logger.Log(LogLevel.Info, $"WetHOW; CH{channel} is calibrated");
                SetDropWeight(channel);
                CalculateLayerHeight(channel);
                isDeltaWValidScaleRes = true;
            }
            else
            {
                Logger.Log(LogLevel.Info, $"WetHOW; Abs(dW) >= _scaleRes * _isCalibratedFactor");
            }

            _printManager.WetHOWStatus.DeltaWValidScaleRes = isDeltaWValidScaleRes;

            return deltaW;
        }
        
        /// <summary>
        /// Logs every channel's Vpp as found in channel 0's calibration.
        /// </summary>
        private void PrintToLogCurrentVppValues()
        { 
            // Update log with the new Vpp value for each channel
            var calib = LoadCalibration(0);
            var vpps = ExtractVpps(calib);

            for (int i = 0; i < _numChannels; i++)
            {
                Logger.Log(LogLevel.Info, $"WetHOW; Channel number: {i},  VPP value: = {vpps[i]}");
            }
        }
        
        /// <summary>
        /// Only logs. The percentage difference is |first − second| / average: 0.0050 and 0.0052
        /// give 0.0002 / 0.0051 ≈ 0.039, and two zero readings log NaN.
        /// </summary>
        private void PrintToLogCompareWeightSummary(int channel, float firstWeight, float secondWeight)
        {
            var calib = LoadCalibration(channel);
            var vpps = ExtractVpps(calib);
            var dropWeights = ExtractDropWeights(calib);
            var dropVpp = dropWeights[channel];
            var averageWeight = (secondWeight + firstWeight) / 2.0f;
            var deltaWeight = Math.Abs(firstWeight - secondWeight);
            var percentageDifference = deltaWeight / averageWeight;
            var targetWeight = _printManager.WetHOWData.TargetWeight[channel];
            var gain = _printManager.WetHOWData.Gain[channel];
            var headStatus = _printManager.WetHOWData.ChannelStatus[channel];

            Logger.Log(LogLevel.Info, $"WetHOW; CompareWeights Summary- Current Channel = {channel} ; " +
                                         $"Vpp : {vpps[channel]} ; " +
                                         $"First iteration weight: {firstWeight} ; " +
                                         $"Second iteration weight: {secondWeight} ; " +
                                         $"Average: {averageWeight} ; " +
                                         $"Abs Delta weight: {deltaWeight} ; " +
                                         $"Percentage difference: {percentageDifference} ; " +
                                         $"Gain of channel {channel} : {gain} ; " +
                                         $"targetWeight : {targetWeight} ; " +
                                         $"dropWeight: {dropVpp} ; " +
                                         $"HeadStatus= {headStatus}");
        }

        /// <summary>
        /// Tries up to _retryScaleMaxCount reads and stops at the first success. With a limit of 0
        /// or less no read is made and false is returned. weight keeps whatever ReadFromScale last
        /// left in it, and callers use it only when true is returned.
        /// </summary>
        private bool ScaleReadByRetries(ref float weight)
        {
            int retryCount = 0;
            bool readSuccess = false;
            
            while (retryCount < _retryScaleMaxCount)
            {
                Logger.Log(LogLevel.Info, $"WetHOW; retryCount = {retryCount} , retryScaleMaxCount = {_retryScaleMaxCount}"); 
                readSuccess = _materialManager.ScaleWrapper.ReadFromScale(ref weight);
                
                if (readSuccess)
                {
                    break;
                }
                
                retryCount++;
            }

            return readSuccess;
        }
    }
}
