/*
 * Calibrates per-channel printhead voltages by drop weight. The work is split into stages
 * (CheckPrevious, Init, three SetVpp stages, Calculations, Finalize, Clear), and the configured
 * HowStage picks which one an instance runs in DoWork. Stages pass per-channel lists through
 * ISharedOperationData, keyed by sequence name and alias: each stage reads the entry of its
 * SourceSequencePrimitive and publishes its own HowSharedData under Alias. Static fields
 * (CalibrationResults, _channelStatusesForSecondRun, _iterationIndex) carry state between
 * instances, so a sequence must run Init before the SetVpp and Calculations stages, and
 * Calculations before Finalize. Finalize writes the chosen voltages to the stored calibration data
 * and to the printer, then removes the headboard mask.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Interfaces;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.DataSharing;
using Common.Business.Interfaces.Managers;
using Common.Business.Operations.DataSharing;
using Common.DataAccess.Interfaces;
using Common.DataAccess.Values;
using Common.Hardware.Interfaces.Printer;
using Jaldetia.Common.Utilities.Logging;
using Common.Services;
using Common.Services.Errors;
using Common.Services.Interfaces.Errors;
using Common.Services.Interfaces;
using Common.Utilities;
using Jaldetia.Common.Utilities.Helpers;
using Common.Business.Interfaces.Operations;
using Common.Business.Interfaces.Models;
using Common.Business.Models;

namespace Common.Business.Operations.Primitives
{
    /// <summary>
    /// A single sequence primitive whose behaviour is chosen once, in the constructor, from
    /// configuration.HowStage. It also implements the data-sharing contract through Write,
    /// SourceSequencePrimitive, ReadType and WriteType.
    /// </summary>
    internal class HowMain : Primitive, IHowMain, IDataSharingPrimitive
    {
        #region Private Fields
        private readonly IMaintenanceDataManager _maintenanceDataManager;
        /// <summary>
        /// Static, so every instance sees the same per-channel results. Init fills it, Calculations
        /// and Finalize overwrite entries by channel index, and Finalize and Clear empty it.
        /// Calculations and Finalize index it directly, so Init must have filled one entry per
        /// channel first.
        /// </summary>
        private static IList<HowCalibrationResult> CalibrationResults = new List<HowCalibrationResult>();
        /// <summary>
        /// Static list of the statuses Init recorded when it reused a recent posted calibration on
        /// the first iteration. Finalize compares each channel against it to decide whether to keep
        /// that channel's voltage. Init only appends to it, so Finalize and Clear must clear it
        /// between runs.
        /// </summary>
        private static IList<HOWChannelStatus> _channelStatusesForSecondRun = new List<HOWChannelStatus>();

        /// <summary>
        /// Created in Initialize and filled by UpdateMaintenanceOperationDataAndPostResults.
        /// Initialize must therefore run before any stage that posts results.
        /// </summary>
        private HowMainMaintenanceData _calibrationDataAndInput;
        private readonly ISharedOperationData _sharedOperationData;
        private readonly IMaterialManager _materialManager;
        private readonly IMaintenanceManager _maintenanceManager;
        private readonly IMachineConfiguration _machineConfiguration;
        /// <summary>
        /// Per-channel lists, indexed by channel number. SetInitialValues fills them, and several
        /// stages replace them with the lists found in the source stage's shared data.
        /// </summary>
        private IList<float> _initialVpps;
        private IList<float> _gains;
        private IList<float> _calibratedVpps;
        private IList<float> _targetWeights;
        private IList<float> _measuredWeights;
        /// <summary>
        /// Per-drop weights in flat order: the entry for channel c in weight test t sits at c + t *
        /// _numberOfChannels, so it holds _numberOfChannels * NumOfWeightTests values.
        /// </summary>
        private readonly IList<float> _measuredWeightsInDrop;
        private IList<HOWChannelStatus> _channelStatuses;
        protected int AsyncId;
        private readonly HowStage _currentHowStage;
        private string _sequenceName;
        private Guid _guid;
        private readonly IHowSharedData _howSharedData;
        /// <summary>
        /// Static iteration counter shared by all instances. Zero means no iteration has started.
        /// HowInit increments it, and the voltage step used everywhere is
        /// _howVoltageDifferenceBetweenIterations / _iterationIndex, so later iterations probe
        /// smaller steps. With a difference of 2, iteration 1 steps by 2 and iteration 2 by 1.
        /// </summary>
        private static int _iterationIndex;
        /// <summary>
        /// Each channel is weighed three times: at the base voltage, at base plus the step, and at
        /// base minus the step, in that order.
        /// </summary>
        private const int NumOfWeightTests = 3;
        private const int NumOfTravels = 84;
        /// <summary>
        /// Applied both to the error weight in the constructor and to each measured weight, which
        /// keeps the two on the same scale for comparison.
        /// </summary>
        private const double Billion = 1e+9;
        /// <summary>
        /// Voltages copied from the stored calibration data for the channel-0 material. Array.Copy
        /// leaves zeros in any slots that the stored array is too short to fill.
        /// </summary>
        private readonly float[] _singleDropCalibrationVpps;
        /// <summary>
        /// Instance field reused by CalculateVoltageCorrection, so each call's gain overwrites the
        /// one before.
        /// </summary>
        private float _gainDefault = 1;
        private readonly int _numHeads;
        /// <summary>
        /// Size of the headboard mask in bits. It is also passed as the numeric base when the
        /// register number is parsed from text.
        /// </summary>
        private const int MASK_SIZE = 16;

        /*-------------Parameters against potential constant value changes coming from outsource-------------*/
        private readonly int _numberOfChannels;
        private readonly int _numOfFires;
        private readonly int _numNozzles;
        private readonly float _howErrorWeight;
        private readonly float _howLayerHeightHq;
        private readonly float _howResolutionYHq;
        private readonly float _howResolutionXHq;
        private readonly float _howRollerSlopeHq;
        private readonly float _howRollerInterceptHq;
        private readonly float _howMaxGain;
        private readonly float _howMinGain;
        private readonly float _howVoltageDifferenceBetweenIterations;
        private readonly float _howDensity;
        private readonly int _howMaxMissingNozzleCount;
        private readonly float _howTimeoutInMinutes;
        private readonly float _maxHowVppValue;
        private readonly float _minHowVppValue;
        /*--------------------------------------------------------------------------------------------------*/

        #endregion

        #region Public Constructors
        /*------------------------------------------------------------------------------------------------------------*/

        public HowMain(IHowMainConfiguration configuration, IPrinter printer, IErrorHandler errorHandler,
           IParameterManager parameterManager, IMaintenanceDataManager maintenanceDataManager, ISharedOperationData sharedOperationData,
           IMaterialManager materialManager, IMaintenanceManager maintenanceManager, IMachineConfiguration machineConfiguration) :
            base(OperationPrimitive.HOWMain, configuration, printer, errorHandler, parameterManager)
        {
            // Only these two dependencies are checked here; the others are stored as given.
            if (sharedOperationData == null) throw new ArgumentNullException(nameof(sharedOperationData));
            if (machineConfiguration == null) throw new ArgumentNullException(nameof(machineConfiguration));

            _machineConfiguration = machineConfiguration;
            _currentHowStage = configuration.HowStage;
            _sharedOperationData = sharedOperationData;
            _numberOfChannels = _machineConfiguration.NumberOfChannels;
            // These constructors only reserve capacity. The lists stay empty until
            // SetInitialValues fills them, so indexing them earlier would throw.
            _initialVpps = new List<float>(_numberOfChannels);
            _gains = new List<float>(_numberOfChannels);
            _calibratedVpps = new List<float>(_numberOfChannels);
            _targetWeights = new List<float>(_numberOfChannels);
            _measuredWeights = new List<float>(_numberOfChannels);
            _measuredWeightsInDrop = new List<float>(_numberOfChannels * NumOfWeightTests);
            _channelStatuses = new List<HOWChannelStatus>(_numberOfChannels);
            _maintenanceDataManager = maintenanceDataManager;
            _maintenanceManager = maintenanceManager;
            _materialManager = materialManager;
            // The head count comes from ParameterManager's machine configuration, not from the
            // injected machineConfiguration.
            _numHeads = ParameterManager.MachineConfiguration.NumberOfHeads;
            _numNozzles = _machineConfiguration.NumberOfNozzles;
            _maxHowVppValue = ParameterManager.GetFloatValue(ParameterIDs.MAX_HOW_VPP_VALUE, false);
            _minHowVppValue = ParameterManager.GetFloatValue(ParameterIDs.MIN_HOW_VPP_VALUE, false);

            // The print mode is looked up by the material manager's standard maintenance mode
            // name. When it is not found, the three resolution and layer-height fields keep their
            // default of zero.
            IPrintModeData printModeParameters = ParameterManager.GetPrintMode(_materialManager?.StandardMaintenancePrintModeName);
            if (printModeParameters != null)
            {
                _howResolutionXHq = printModeParameters.TangentialDPI;
                _howResolutionYHq = printModeParameters.RadialDPI;
                _howLayerHeightHq = printModeParameters.LayerHeight;
            }
            else
                Logger.Log(LogLevel.Trace, $"printModeParameters = null for mode { _materialManager?.StandardMaintenancePrintModeName}");

            // This instance's own shared-data object, which every stage publishes under its Alias
            // key.
            _howSharedData = new HowSharedData(_numberOfChannels);
            // Resets the static counter, so constructing any instance restarts the iteration count
            // that all instances share.
            _iterationIndex = 0;
            _singleDropCalibrationVpps = new float[_numberOfChannels];
            Write = configuration.Write;
            SourceSequencePrimitive = configuration.SourceSequencePrimitive;
            ReadType = configuration.ReadType;
            WriteType = configuration.WriteType;
            // Flat lists filled by the loop below in test-major order, so their indices match
            // _measuredWeightsInDrop.
            MeasuredWeight = new List<IFloatCoreValue>(_numberOfChannels * NumOfWeightTests);
            NumMissingNozzles = new List<IIntegerCoreValue>(_numberOfChannels * NumOfWeightTests);

            _howRollerSlopeHq = ParameterManager.GetFloatValue(ParameterIDs.HOWRollerSlopeHQ, false);
            _howRollerInterceptHq = ParameterManager.GetFloatValue(ParameterIDs.HOWRollerInterceptHQ, false);
            _howMaxGain = ParameterManager.GetFloatValue(ParameterIDs.HOWMaxGain, false);
            _howMinGain = ParameterManager.GetFloatValue(ParameterIDs.HOWMinGain, false);
            _howVoltageDifferenceBetweenIterations = ParameterManager.GetFloatValue(ParameterIDs.HOWVoltageDifferenceBetweenIterations, false);
            _howDensity = ParameterManager.GetFloatValue(ParameterIDs.HOWDensity, false);
            _howMaxMissingNozzleCount = ParameterManager.GetIntegerValue(ParameterIDs.HOWMaxMissingNozzleCount, false);
            // The timeout is read as an integer and stored as minutes in a float.
            _howTimeoutInMinutes = ParameterManager.GetIntegerValue(ParameterIDs.HOWTimeoutInMinutes, false);
            _numOfFires = ParameterManager.GetIntegerValue(ParameterIDs.HOWNumberOfFires, false);
            // The per-drop error weight: fire density × 1e9 / (fires × 84 travels × nozzles). For
            // example, density 2.1, 10 fires and 1000 nozzles give 2.1e9 / 840000 = 2500. If
            // either count is zero the division gives infinity.
            _howErrorWeight = (float) (ParameterManager.GetFloatValue(ParameterIDs.HOWFireDensity, false) * Billion) / (_numOfFires * NumOfTravels * _numNozzles);

            // The outer loop runs over tests and the inner one over channels. The label of each
            // entry therefore repeats the channel number once per test.
            for (int weightTestIterator = 0; weightTestIterator < NumOfWeightTests; weightTestIterator++)
            {
                for (int channelId = 0; channelId < _numberOfChannels; channelId++)
                {
                    MeasuredWeight.Add(new FloatCoreValue($"Measured Weight Ch {channelId}", "MeasuredWeight", Units.MicroGram));
                    NumMissingNozzles.Add(new IntegerCoreValue($"Missing Nozzles Ch {channelId}", "NumMissingNozzles", Units.Unspecified));
                }
            }

            // Loads the stored voltages straight away. Missing calibration data throws
            // ArgumentException, so the constructor fails.
            GetCalibrationVppsFromDb();
        }
        /*-------------------------------------------------------------------------------------------------------*/
        #endregion

        #region Public Properties

        public IList<IFloatCoreValue> MeasuredWeight { get; set; }
        public IList<IIntegerCoreValue> NumMissingNozzles { get; set; }
        public IList<HOWChannelStatus> ChannelStatuses { get; set; }

        public bool Write { get; set; }
        public string SourceSequencePrimitive { get; set; }
        public Type ReadType { get; set; }
        public Type WriteType { get; set; }
        public bool MustGetData { get; set; }
        public HowStage HowStage { get; set; }
        #endregion

        #region Public Methods

        /// <summary>
        /// Passes the first four arguments to the base class; errorStatus is not passed on. Stores
        /// the sequence name and guid that build every shared-data key and maintenance record, and
        /// creates the result container using the printer's print time and on time.
        /// </summary>
        public override void Initialize(string sequenceName, Guid guid, CancellationToken cancellationToken, IMaintenanceOperationData maintenanceOperationData,
            IErrorStatus errorStatus = null)
        {
            base.Initialize(sequenceName, guid, cancellationToken, maintenanceOperationData);
            _sequenceName = sequenceName;
            _guid = guid;
            _calibrationDataAndInput = new HowMainMaintenanceData(sequenceName, guid, Printer.PrintTime, Printer.OnTime);
        }

        #endregion

        #region private Methods

        /// <summary>
        /// Runs only before any iteration has started. It seeds every stage that follows with
        /// either defaults or a recent posted calibration.
        /// </summary>
        private void HowCheckPrevious()
        {
            if (_iterationIndex != 0) { return; }

            // Starts every channel at AdjustmentRequired with zeroed voltages, gains and targets.
            // This is the outcome when no usable previous result exists.
            SetInitialValues();
            List<IHowCalibrationResult> resultsOfHow = new List<IHowCalibrationResult>();

            IList<HowCalibrationResult> lastCalibrationResults = GetLastCalibration();

            // GetLastCalibration returns an empty list when the last record is missing, too old,
            // or overridden by the material manager, so only a usable record enters this block.
            if (lastCalibrationResults != null && lastCalibrationResults.Count > 0)
            {
                // The loaded results become the shared static list. HowInit then sees a non-empty
                // list while the iteration is still 1 and takes its reuse branch.
                CalibrationResults = lastCalibrationResults;
                for (int i = 0; i < lastCalibrationResults.Count; i++)
                {
                    _channelStatuses[i] = lastCalibrationResults[i].Status;
                    _gains[i] = lastCalibrationResults[i].Gain;
                    _initialVpps[i] = lastCalibrationResults[i].CalibratedVoltage;
                    _targetWeights[i] = lastCalibrationResults[i].TargetWeight;

                    IHowCalibrationResult howCalibrationResult = new HowCalibrationResult(i, _initialVpps[i], _targetWeights[i], _gains[i], _channelStatuses[i], _iterationIndex);
                    resultsOfHow.Add(howCalibrationResult);
                }
                UpdateMaintenanceOperationDataAndPostResults(resultsOfHow);
            }

            // Published under this primitive's own Alias, so stages that name it as their source
            // read these lists. _calibratedVpps is still all zeros here.
            _howSharedData.IterationIndex = _iterationIndex;
            _howSharedData.ChannelStatuses = _channelStatuses;
            _howSharedData.Vpps = _initialVpps;
            _howSharedData.Gains = _gains;
            _howSharedData.CalibratedVpps = _calibratedVpps;
            _howSharedData.AllChannelsAdjustmentRequired = IsAllChannelsAdjustmentRequired(_channelStatuses);
            _howSharedData.IsAnyChannelsFailedToCalibrate = IsAnyChannelsFailedToCalibrate(_channelStatuses);
            _howSharedData.IsAnyChannelsAdjustmentRequired = IsAnyChannelsAdjustmentRequired(_channelStatuses);

            string primitiveKeyForSharedData = _sharedOperationData.GenerateKey(_sequenceName, Alias);
            _sharedOperationData.TrySet(primitiveKeyForSharedData, new SharedData(_howSharedData));

        }
        /// <summary>
        /// Starts a calibration iteration. It picks starting voltages from the previous iteration,
        /// from recent posted results, or from stored data, masks the channels that still need
        /// adjustment, and publishes the lists for the SetVpp stages.
        /// </summary>
        private void HowInit()
        {
            // Increment first: the step divisor must be at least 1 before LevelVoltages or
            // LevelInitialVoltages divide by it.
            _iterationIndex++;
            SetInitialValues();
            string primitiveKeyForSharedData = _sharedOperationData.GenerateKey(_sequenceName, Alias);

            // Later iterations start from the voltages the previous Calculations stage produced,
            // then shift them away from the limits.
            if (CalibrationResults != null && CalibrationResults.Count > 0 && _iterationIndex > 1)
            {
                int i = 0;
                foreach (HowCalibrationResult result in CalibrationResults)
                {
                    _channelStatuses[i] = result.Status;
                    _gains[i] = result.Gain;
                    _calibratedVpps[i] = result.CalibratedVoltage;
                    _initialVpps[i] = _calibratedVpps[i];
                    _targetWeights[i] = result.TargetWeight;
                    Logger.Log(LogLevel.Debug, "HowInit - iteration index is higher than 1. " +
                        $"Status: {_channelStatuses[i]},  gain: {_gains[i]}, calibratedVpp {_calibratedVpps[i]}, " +
                        $"iterationIndex {_iterationIndex}.");
                    i++;
                }
                LevelVoltages();
            }
            else if (CalibrationResults != null && CalibrationResults.Count > 0 && _iterationIndex <= 1)
            {
                int i = 0;
                foreach (HowCalibrationResult result in CalibrationResults)
                {
                    // These statuses are retried on a fresh run, so they become
                    // AdjustmentRequired. Every other status, such as Calibrated, is kept.
                    if (result.Status == HOWChannelStatus.MissingNozzles || result.Status == HOWChannelStatus.OnlyMajorChange ||
                        result.Status == HOWChannelStatus.OverMaxMissingNozzles)
                        _channelStatuses[i] = HOWChannelStatus.AdjustmentRequired;
                    else
                        _channelStatuses[i] = result.Status;
                    Logger.Log(LogLevel.Debug, "HowInit - Data from previous sucessfull calibration. " +
                         $"Status: {_channelStatuses[i]},  iterationIndex {_iterationIndex}.");
                    i++;
                }

                int AdjustmentRequired = _channelStatuses.Count(status => status == HOWChannelStatus.AdjustmentRequired);
                // When no channel needs adjustment, the whole channel set is reset to
                // AdjustmentRequired with zeroed lists, so every channel is calibrated again.
                if (AdjustmentRequired == 0)
                    SetInitialValues();

                // Starting voltages come from stored data here, not from the loaded results.
                GetCalibrationVppsFromDb();
                LevelInitialVoltages();

                // Appends the statuses without clearing first. Finalize later keeps the voltage of
                // any channel whose final status equals the one recorded here.
                foreach (var channelStatus in _channelStatuses)
                {
                    _channelStatusesForSecondRun.Add(channelStatus);
                }
            }
            else
            {
                Logger.Log(LogLevel.Debug, "HowInit - Last record is empty. Getting the initial Vpps from Db.");
                GetCalibrationVppsFromDb();
                LevelInitialVoltages();
                // No previous results, so no channel is protected in Finalize.
                _channelStatusesForSecondRun.Clear();
            }

            // Must run after the statuses are final: the mask enables weighing only for channels
            // that still need adjustment.
            ApplyMasking(_channelStatuses);
            _howSharedData.ChannelStatuses = _channelStatuses;
            _howSharedData.Vpps = _initialVpps;
            _howSharedData.Gains = _gains;
            _howSharedData.CalibratedVpps = _calibratedVpps;
            _howSharedData.IterationIndex = _iterationIndex;
            _howSharedData.AllChannelsAdjustmentRequired = IsAllChannelsAdjustmentRequired(_channelStatuses);
            _howSharedData.IsAnyChannelsFailedToCalibrate = IsAnyChannelsFailedToCalibrate(_channelStatuses);
            _howSharedData.IsAnyChannelsAdjustmentRequired = IsAnyChannelsAdjustmentRequired(_channelStatuses);

            _sharedOperationData.TrySet(primitiveKeyForSharedData, new SharedData(_howSharedData));
            Logger.Log(LogLevel.Debug, "HowInit - Shared data with primitives that selects HowInit as input.");

            List<IHowCalibrationResult> resultsOfHow = new List<IHowCalibrationResult>();
            for (int i = 0; i < _numberOfChannels; i++)
            {
                IHowCalibrationResult howCalibrationResult = new HowCalibrationResult(i, _calibratedVpps[i], _targetWeights[i], _gains[i], _channelStatuses[i],
                    _iterationIndex);
                resultsOfHow.Add(howCalibrationResult);
                // Adds entries only while the static list is shorter than the channel count. A
                // list already filled by an earlier stage is left alone.
                if (CalibrationResults != null && CalibrationResults.Count < _numberOfChannels)
                    CalibrationResults.Add(howCalibrationResult as HowCalibrationResult);
            }
            UpdateMaintenanceOperationDataAndPostResults(resultsOfHow);
            Logger.Log(LogLevel.Debug, "HowInit - Post data for remote gui requests.");
        }

        /// <summary>
        /// Gives every per-channel list exactly _numberOfChannels entries, so later code can index
        /// by channel. It also empties the per-drop weights; _measuredWeights is left as it is.
        /// </summary>
        private void SetInitialValues()
        {
            _channelStatuses.Clear();
            _initialVpps.Clear();
            _calibratedVpps.Clear();
            _targetWeights.Clear();
            _gains.Clear();
            _measuredWeightsInDrop.Clear();
            Logger.Log(LogLevel.Debug, "HOW - clear and setting initial values firstly");

            for (int i = 0; i < _numberOfChannels; i++)
            {
                _channelStatuses.Add(HOWChannelStatus.AdjustmentRequired);
                _initialVpps.Add(0);
                _calibratedVpps.Add(0);
                _gains.Add(0);
                _targetWeights.Add(0);
            }
        }

        /// <summary>
        /// Sets each starting voltage so that start ± step stays inside [min, max]. With step 2,
        /// max 30 and a stored 29: 29 + 2 ≥ 30, so the start becomes 28. A stored 16 with min 15
        /// gives 16 − 2 ≤ 15, so the start becomes 17. Otherwise the stored value is used as is.
        /// </summary>
        private void LevelInitialVoltages()
        {
            float VoltageDifference = _howVoltageDifferenceBetweenIterations / _iterationIndex;
            for (int i = 0; i < _singleDropCalibrationVpps.Length; i++)
            {
                if (_singleDropCalibrationVpps[i] + VoltageDifference >= _maxHowVppValue)
                    _initialVpps[i] = _maxHowVppValue - VoltageDifference;

                else if (_singleDropCalibrationVpps[i] - VoltageDifference <= _minHowVppValue)
                    _initialVpps[i] = _minHowVppValue + VoltageDifference;
                else
                    _initialVpps[i] = _singleDropCalibrationVpps[i];
                Logger.Log(LogLevel.Debug, $" HowInit - Initial VPP values from DB for CH{i}: {_initialVpps[i]}");
            }

            // Throws ArgumentException if any resulting start voltage is exactly zero. DoWork
            // turns that into a failed stage.
            if (_initialVpps.Any(i => i.Equals(0f)))
                throw new ArgumentException("Calibration PrintheadVpp from domination table cannot be zero.");
        }

        /// <summary>
        /// Applies the same clamp as LevelInitialVoltages, but starts from the voltages carried
        /// over from the previous iteration and leaves in-range values unchanged.
        /// </summary>
        private void LevelVoltages()
        {
            float VoltageDifference = _howVoltageDifferenceBetweenIterations / _iterationIndex;
            for (int i = 0; i < _singleDropCalibrationVpps.Length; i++)
            {
                if (_initialVpps[i] + VoltageDifference >= _maxHowVppValue)
                    _initialVpps[i] = _maxHowVppValue - VoltageDifference;

                else if (_initialVpps[i] - VoltageDifference <= _minHowVppValue)
                    _initialVpps[i] = _minHowVppValue + VoltageDifference;

                Logger.Log(LogLevel.Debug, $" HowInit - Level Voltages for CH{i}: {_initialVpps[i]}");
            }

            if (_initialVpps.Any(i => i.Equals(0f)))
                throw new ArgumentException("Initial PrintheadVpp cannot be zero.");
        }


        private void GetCalibrationVppsFromDb()
        {
            // Looks up the material expected in channel 0 and uses its stored voltages for all
            // channels. A null anywhere along the lookup chain ends in an ArgumentException.
            ICalibrationData calibrationData = ParameterManager?.GetModeMaterial(_materialManager.StandardMaintenancePrintModeName, _materialManager.GetExpectedMaterialName(0))?.WaveformData?.CalibrationData;
            if (calibrationData == null)
            {
                throw new ArgumentException("Initial vpp's from DB are null.");
            }
            // Copies as many voltages as both arrays allow. Any channels left over keep their
            // previous (or zero) values.
            Array.Copy(calibrationData.PrintHeadVppArr, _singleDropCalibrationVpps, Math.Min(calibrationData.PrintHeadVppArr.Length, _singleDropCalibrationVpps.Length));
            Logger.Log(LogLevel.Info, "How - Initial VPP values from DB value: " + string.Join(",", _singleDropCalibrationVpps));
        }

        /// <summary>
        /// Publishes the voltages for one of the three weight tests as start + diff / iteration.
        /// With start 20, diff 2 and iteration 2 the result is 21. The stages pass 0, +diff and
        /// −diff, matching the test order that UpdateGain and ClosestSampleVoltage assume.
        /// </summary>
        private void HowSetVpp(float diff)
        {
            // A non-writing instance publishes nothing.
            if (!Write)
                return;
            if (_initialVpps == null)
                throw new NullReferenceException("Initial Vpp values cannot found.");

            string primitiveKeyForSharedData = _sharedOperationData.GenerateKey(_sequenceName, SourceSequencePrimitive);
            // Takes the start voltages, gains and statuses that the source stage (normally Init)
            // published, which replaces this instance's own lists.
            var data = _sharedOperationData.TryGet(primitiveKeyForSharedData).Data as HowSharedData;

            if (data != null)
            {
                _channelStatuses = data.ChannelStatuses;
                _gains = data.Gains;
                _initialVpps = data.Vpps;
            }

            if (_initialVpps.Count < _numberOfChannels)
                throw new ArgumentException("Initial Vpp values could not found.");
            // Restores a usable divisor when this instance starts with the static counter at zero.
            CheckIterationIndex();
            var voltageDifference = diff / _iterationIndex;
            List<float> vpps = new List<float>();
            for (int channelId = 0; channelId < _numberOfChannels; channelId++)
            {
                vpps.Add(_initialVpps[channelId] + voltageDifference);
            }
            Logger.Log(LogLevel.Debug, "HowSetVpp - VPP values for " + String.Join(", ", vpps));
            // Only Vpps is updated on this instance's shared object before it is stored under its
            // own Alias with the overwrite flag.
            _howSharedData.Vpps = vpps;
            primitiveKeyForSharedData = _sharedOperationData.GenerateKey(_sequenceName, Alias);
            _sharedOperationData.TrySet(primitiveKeyForSharedData, new SharedData(_howSharedData), true);
        }

        /// <summary>
        /// Turns the entered weights and missing-nozzle counts into gains, statuses and new
        /// voltages for each channel. It stores them in CalibrationResults and shared data for
        /// Finalize.
        /// </summary>
        private void HowCalculations()
        {
            string primitiveKeyForSharedData = _sharedOperationData.GenerateKey(_sequenceName, SourceSequencePrimitive);
            var data = _sharedOperationData.TryGet(primitiveKeyForSharedData).Data as HowSharedData;
            if (data != null)
            {
                _channelStatuses = data.ChannelStatuses;
                _gains = data.Gains;
                _initialVpps = data.Vpps;
            }
            else
            {
                // Calculations cannot run without the lists published by its source stage.
                throw new ArgumentNullException("Shared object cannot be null.");
            }

            CheckIterationIndex();
            ISequenceTiming sequenceTiming = MaintenanceOperationData.SequenceTimingList.Get(_sequenceName);
            IPrimitiveTiming enterValueTimes = sequenceTiming.Times.LastOrDefault(i => i.OperationPrimitive.Equals(OperationPrimitive.EnterValue));

            // When the last EnterValue step took longer than the timeout, support-material
            // channels still awaiting adjustment are marked MissingNozzles. This keeps them out of
            // calibration in later iterations.
            if (enterValueTimes != null && enterValueTimes.Duration.TotalMinutes > _howTimeoutInMinutes)
            {
                for (int index = 0; index < _numberOfChannels; index++)
                {
                    int bay = (int)_materialManager.ActiveCartridge[index];
                    
                    // Empty bays have no material to check, so the channel is skipped.
                    if (bay == (int)AllTrayBays.NoneSelected || bay == (int)AllCoreBays.NoCartridge)
                    {
                        Logger.Log(LogLevel.Warning, $"HowFinalize - Skip update in Channel {index} - No cartridge (activeBay {bay})");
                        continue;
                    }
                    
                    bool isSupport = _materialManager.GetMaterialForCartridge(bay).Configuration.IsSupport;
                    
                    if (isSupport)
                        if(_channelStatuses[index] == HOWChannelStatus.AdjustmentRequired)
                            _channelStatuses[index] = HOWChannelStatus.MissingNozzles;
                }
            }

            int i = 0;
            // Walks all channel × test entries. i % _numberOfChannels maps each one back to its
            // channel, so a count over the limit in any test marks the channel
            // OverMaxMissingNozzles.
            foreach (var ch in NumMissingNozzles)
            {
                if (ch.Value > _howMaxMissingNozzleCount)
                {
                    _channelStatuses[i % _numberOfChannels] = HOWChannelStatus.OverMaxMissingNozzles;
                }
                i++;
            }

            float[] measuredWeight = new float[NumOfWeightTests * _numberOfChannels];
            float[] voltageCorrection = new float[NumOfWeightTests * _numberOfChannels];

            // Order matters: the voltage corrections below need the targets and per-drop weights,
            // and UpdateGain needs the per-drop weights.
            CalculateTargetWeightInDrop();
            CalculateMeasuredWeightInDrop();
            UpdateGain();

            for (int printNo = 0; printNo < NumOfWeightTests; printNo++)
            {
                for (int channelId = 0; channelId < _numberOfChannels; channelId++)
                {
                    int MeasurementIndex = channelId + printNo * _numberOfChannels;
                    // MagnetRemoved channels get no correction and keep their voltage.
                    if (_channelStatuses[channelId] == HOWChannelStatus.MagnetRemoved)
                    {
                        voltageCorrection[MeasurementIndex] = 0f;
                    }
                    else
                    {
                        voltageCorrection[MeasurementIndex] = CalculateVoltageCorrection(MeasurementIndex);
                    }
                }
            }

            // Fixed at six entries, so channel indices above five would be out of range for these
            // lists.
            List<float> _calibratedVoltage = new List<float>()
            {
                0,
                0,
                0,
                0,
                0,
                0,
            };
            List<IHowCalibrationResult> resultsOfHow = new List<IHowCalibrationResult>();
            // The default pair that a skipped channel keeps: voltage 25 and sample 0. Its PrintId
            // is still used for the result index below.
            VolIndexPair zeroVoltageIndexPair = new VolIndexPair { BestVoltage = 25f, PrintId = 0 };
            List<VolIndexPair> bestVoltIndexPair = new List<VolIndexPair>{ zeroVoltageIndexPair, zeroVoltageIndexPair,
                zeroVoltageIndexPair,zeroVoltageIndexPair,zeroVoltageIndexPair,zeroVoltageIndexPair};
                
            for (int channel = 0; channel < _numberOfChannels; channel++)
            {
                // From the second iteration on, channels that are close enough are accepted at
                // their current start voltage.
                if (_iterationIndex > 1 &&
                    (_channelStatuses[channel] == HOWChannelStatus.OnlyMinorChange || _channelStatuses[channel] == HOWChannelStatus.Calibrated
                    || _channelStatuses[channel] == HOWChannelStatus.MagnetRemoved))
                {
                    _channelStatuses[channel] = HOWChannelStatus.Calibrated;
                    _calibratedVoltage[channel] = _initialVpps[channel];
                }
                else if (_iterationIndex > 1 &&
                   (_channelStatuses[channel] == HOWChannelStatus.OnlyMajorChange || _channelStatuses[channel] == HOWChannelStatus.OverMaxMissingNozzles ||
                       _channelStatuses[channel] == HOWChannelStatus.MissingNozzles))
                {
                    continue;

                }
                else
                {
                    // Picks the weight test closest to the target. maxMeasureWeightId is its flat
                    // index, for example channel 2 in test 1 with six channels gives 8.
                    bestVoltIndexPair[channel] = ClosestSampleVoltage(channel);
                    int maxMeasureWeightId = channel + bestVoltIndexPair[channel].PrintId * _numberOfChannels;
                    if (_channelStatuses[channel] == HOWChannelStatus.AdjustmentRequired)
                    {
                        // Only channels still needing adjustment are reclassified by how far the
                        // chosen sample is from the target.
                        SetStatus(maxMeasureWeightId);
                    }
                    if (_channelStatuses[channel] != HOWChannelStatus.OnlyMinorChange &&
                        _channelStatuses[channel] != HOWChannelStatus.AdjustmentRequired &&
                        _channelStatuses[channel] != HOWChannelStatus.MagnetRemoved)
                    {
                        measuredWeight[maxMeasureWeightId] = _calibratedVoltage[channel] = _initialVpps[channel];
                    }

                    if (_channelStatuses[channel] == HOWChannelStatus.MagnetRemoved)
                        voltageCorrection[maxMeasureWeightId] = 0;

                    // The new voltage is the best sample's voltage plus its correction. A best
                    // voltage of 21 with target 30, measured 28 and gain 0.5 gives 21 + 1.0 = 22.
                    var tempVpp = voltageCorrection[maxMeasureWeightId] + bestVoltIndexPair[channel].BestVoltage;

                    // Out-of-range results fail the channel as OverMaxGain only from the second
                    // iteration. On the first iteration the unclamped value is kept for the next
                    // try.
                    if (tempVpp > _maxHowVppValue && _iterationIndex > 1)
                    {
                        _channelStatuses[channel] = HOWChannelStatus.OverMaxGain;
                        _calibratedVoltage[channel] = _maxHowVppValue;
                    }
                    else if (tempVpp < _minHowVppValue && _iterationIndex > 1)
                    {
                        _channelStatuses[channel] = HOWChannelStatus.OverMaxGain;
                        _calibratedVoltage[channel] = _minHowVppValue;
                    }
                    else
                    {
                        measuredWeight[maxMeasureWeightId] = _calibratedVoltage[channel] = tempVpp;

                        Logger.Log(LogLevel.Debug, $"How Calculations: Channel {channel} calibrated value in this iteration: {_calibratedVoltage[channel]}");
                    }

                    // A channel that already hit the target in a later iteration is simply
                    // Calibrated.
                    if (_channelStatuses[channel] == HOWChannelStatus.MagnetRemoved && _iterationIndex > 1)
                    {
                        _channelStatuses[channel] = HOWChannelStatus.Calibrated;
                    }
                    // On the first iteration, a channel already within the error weight keeps the
                    // new voltage. It is saved immediately only when it differs from the start
                    // voltage to three digits.
                    if (_channelStatuses[channel] == HOWChannelStatus.MagnetRemoved && !_calibratedVoltage[channel].Equals3DigitPrecision(_initialVpps[channel]))
                    {
                        SaveTweakedValue(channel, _calibratedVoltage[channel]);
                    }
                }
            }

            for (i = 0; i < _numberOfChannels; i++)
            {
                // PrintId × channels is always a multiple of the channel count, so the modulo
                // leaves index i. For example (2 + 1 × 6) % 6 = 2.
                int calibrationResultOrder = i + bestVoltIndexPair[i].PrintId * _numberOfChannels;
                IHowCalibrationResult howCalibrationResult = new HowCalibrationResult(i, _calibratedVoltage[i], _targetWeights[calibrationResultOrder % _numberOfChannels],
                    _gains[i], _channelStatuses[i], _iterationIndex);
                resultsOfHow.Add(howCalibrationResult);
                // Requires that Init has already filled CalibrationResults with one entry per
                // channel.
                CalibrationResults[i] = howCalibrationResult as HowCalibrationResult;

            }

            ChannelStatuses = _channelStatuses;
            _howSharedData.CalibratedVpps = _calibratedVoltage;
            _howSharedData.ChannelStatuses = ChannelStatuses;
            _howSharedData.Gains = _gains;
            _howSharedData.Vpps = _initialVpps;
            _howSharedData.TargetWeights = _targetWeights;
            // Finalize reads these best-sample weights and stores them as the drop weights for the
            // channels it updates.
            _howSharedData.BestWeights = _measuredWeights;
            _howSharedData.AllChannelsAdjustmentRequired = IsAllChannelsAdjustmentRequired(ChannelStatuses);
            _howSharedData.IsAnyChannelsFailedToCalibrate = IsAnyChannelsFailedToCalibrate(ChannelStatuses);
            _howSharedData.IsAnyChannelsAdjustmentRequired = IsAnyChannelsAdjustmentRequired(ChannelStatuses);
            _howSharedData.IterationIndex = _iterationIndex;

            primitiveKeyForSharedData = _sharedOperationData.GenerateKey(_sequenceName, Alias);
            _sharedOperationData.TrySet(primitiveKeyForSharedData, new SharedData(_howSharedData));
            UpdateMaintenanceOperationDataAndPostResults(resultsOfHow);
        }

        /// <summary>
        /// Saves one channel's voltage into its material's calibration data, clamped to [min, max],
        /// and sends it to the headboard in thousandths. For example, 22.3456 rounds to 22.346 and
        /// is then scaled by 1000 and truncated to an int.
        /// </summary>
        private void SaveTweakedValue(int channelId, float resultVpp)
        {
            // Uses the material of this channel, unlike GetCalibrationVppsFromDb, which always
            // uses channel 0.
            ICalibrationData calibrationData = ParameterManager?.GetModeMaterial(_materialManager.StandardMaintenancePrintModeName, _materialManager.GetExpectedMaterialName(channelId))?.WaveformData?.CalibrationData;
            if (calibrationData == null)
            {
                Logger.Log(LogLevel.Error, $"No calibration found for material in channel {channelId}");
                return;
            }

            if (resultVpp > _maxHowVppValue)
            {
                resultVpp = _maxHowVppValue;
            }

            if (resultVpp < _minHowVppValue)
            {
                resultVpp = _minHowVppValue;
            }

            calibrationData.PrintHeadVppArr[channelId] = resultVpp;
            Printer?.SetHeadboardVpp(channelId, (int)(Math.Round(resultVpp, 3) * 1000));
            // The log treats a return value of 1 as a successful save.
            int result = ParameterManager.UpdateCalibrationData(calibrationData);
            Logger.Log(LogLevel.Debug, result.Equals(1) ? "How - saved tweak for no adjustment required." : "How - Failed to save tweak for no adjustment required.");
        }

        /// <summary>
        /// Classifies a channel from the flat index of its chosen sample. With error weight 2 and
        /// target 30: measured 31.5 (delta 1.5) gives MagnetRemoved, 35 (delta 5, within 6) gives
        /// OnlyMinorChange, and 37 stays AdjustmentRequired.
        /// </summary>
        private void SetStatus(int index)
        {
            float measuredWeightInDrop = _measuredWeightsInDrop[index];

            int ChannelNo = index % _numberOfChannels;
            float deltaFromTarget = Math.Abs(_targetWeights[ChannelNo] - measuredWeightInDrop);
            Logger.Log(LogLevel.Debug, $"HOW - Set Status - Channel ID: {ChannelNo}, MeasuredWeightInDrop: {measuredWeightInDrop}, delta from target: {deltaFromTarget}.");
            // Final or failed statuses are never reclassified here.
            if (_channelStatuses[ChannelNo] == HOWChannelStatus.Calibrated || _channelStatuses[ChannelNo] == HOWChannelStatus.OverMaxMissingNozzles ||
                _channelStatuses[ChannelNo] == HOWChannelStatus.MissingNozzles || _channelStatuses[ChannelNo] == HOWChannelStatus.OnlyMajorChange)
                return;
            if (deltaFromTarget <= _howErrorWeight)
            {
                _channelStatuses[ChannelNo] = HOWChannelStatus.MagnetRemoved;
                Logger.Log(LogLevel.Debug, $"HOW - Set Status: Channel ID: {ChannelNo}, Status changed to: {_channelStatuses[ChannelNo]}.");
            }
            else if (deltaFromTarget <= 3 * _howErrorWeight)
            {
                _channelStatuses[ChannelNo] = HOWChannelStatus.OnlyMinorChange;
                Logger.Log(LogLevel.Debug, $"HOW - Set Status: Channel ID: {ChannelNo}, Status changed to: {_channelStatuses[ChannelNo]}.");
            }
            else
            {
                _channelStatuses[ChannelNo] = HOWChannelStatus.AdjustmentRequired;
                Logger.Log(LogLevel.Debug, $"HOW - Set Status. Channel ID: {ChannelNo}, Status changed to: {_channelStatuses[ChannelNo]}.");
            }
        }

        /// <summary>
        /// Fits each channel's gain as voltage per unit of weight across the three tests. The
        /// voltages are listed in test order: start, start + step, start − step.
        /// </summary>
        private void UpdateGain()
        {
            for (int channelId = 0; channelId < _numberOfChannels; channelId++)
            {
                float currentGain = 0f;
                float[] measuredWeight = new float[NumOfWeightTests];
                float voltageDifferenceBetweenTests = _howVoltageDifferenceBetweenIterations / _iterationIndex;
                float[] voltages = new float[]{_initialVpps[channelId], _initialVpps[channelId] + voltageDifferenceBetweenTests,
                _initialVpps[channelId] - voltageDifferenceBetweenTests};

                for (int weightTestIterator = 0; weightTestIterator < NumOfWeightTests; weightTestIterator++)
                {
                    int MeasurementIndex = channelId + weightTestIterator * _numberOfChannels;
                    measuredWeight[weightTestIterator] = _measuredWeightsInDrop[MeasurementIndex];
                }

                // Weight should rise with voltage. If the base test outweighs the raised test, or
                // the lowered test outweighs the base, by more than the error weight, the channel
                // becomes OnlyMajorChange and its gain stays 0 until clamped.
                if ((measuredWeight[0] - measuredWeight[1] > _howErrorWeight || measuredWeight[2] - measuredWeight[0] > _howErrorWeight) &&
                    !(_channelStatuses[channelId] == HOWChannelStatus.Calibrated ||
                    _channelStatuses[channelId] == HOWChannelStatus.OverMaxMissingNozzles || _channelStatuses[channelId] == HOWChannelStatus.MissingNozzles))
                {
                    _channelStatuses[channelId] = HOWChannelStatus.OnlyMajorChange;
                    Logger.Log(LogLevel.Error, $"HOW - Update Gain: The measured weight inputs are wrong channel ID: {channelId}. The order should be like second weight inputs bigger than first and the first inputs are bigger than the last.");
                }
                else
                {
                    // Least squares with the axes swapped, so the gain is Sxx / Sxy, the inverse
                    // of the weight-per-volt slope. Voltages 20, 21, 19 with weights 30, 32, 28
                    // give Sxx = 2 and Sxy = 4, so the gain is 0.5.
                    float sumXY = 0, sumX = 0, sumXX = 0, sumY = 0;
                    for (int i = 0; i < NumOfWeightTests; i++)
                    {
                        sumXY += voltages[i] * measuredWeight[i];
                        sumXX += voltages[i] * voltages[i];
                        sumX += voltages[i];
                        sumY += measuredWeight[i];
                    }

                    sumXY -= sumX * sumY / NumOfWeightTests;
                    sumXX -= sumX * sumX / NumOfWeightTests;
                    currentGain = sumXX / sumXY;
                }

                // An infinite quotient is clamped to the maximum gain here. Only NaN, such as 0/0
                // from a zero step, reaches the check below.
                if (currentGain > _howMaxGain)
                    currentGain = _howMaxGain;
                else if (currentGain < _howMinGain)
                    currentGain = _howMinGain;

                if (IsInfinite(currentGain))
                {
                    Logger.Log(LogLevel.Error, "gain cannot be infinity. Some bad parameter!");
                    // NaN gains fall back to 0.8 so that the voltage corrections stay finite.
                    currentGain = 0.8f;
                }

                Logger.Log(LogLevel.Debug, $"HOW - Update Gain: Channel ID: {channelId}, Gain {currentGain}.");
                _gains[channelId] = (float)currentGain;
            }
        }

        /// <summary>
        /// Returns the test voltage whose per-drop weight is nearest the channel's target, together
        /// with that test's index. It also stores the weight in _measuredWeights, which must
        /// already hold an entry for the channel.
        /// </summary>
        private VolIndexPair ClosestSampleVoltage(int channelId)
        {
            VolIndexPair voltIndexPair = new VolIndexPair();
            float[] measuredWeight = new float[NumOfWeightTests];

            List<float> difference = new List<float>();
            for (int weightTestIterator = 0; weightTestIterator < NumOfWeightTests; weightTestIterator++)
            {
                int MeasurementIndex = channelId + weightTestIterator * _numberOfChannels;
                measuredWeight[weightTestIterator] = _measuredWeightsInDrop[MeasurementIndex];
                difference.Add(Math.Abs(_targetWeights[channelId] - measuredWeight[weightTestIterator]));
            }

            // IndexOf returns the first minimum, so a tie favours the base voltage, then the
            // raised one.
            int minimumMeasureWeightIndex = difference.IndexOf(difference.Min());
            switch (minimumMeasureWeightIndex)
            {
                case 0:
                    voltIndexPair.BestVoltage = _initialVpps[channelId];
                    voltIndexPair.PrintId = minimumMeasureWeightIndex;
                    _measuredWeights[channelId] = measuredWeight[minimumMeasureWeightIndex];
                    break;
                case 1:
                    voltIndexPair.BestVoltage = _initialVpps[channelId] + (_howVoltageDifferenceBetweenIterations / _iterationIndex);
                    voltIndexPair.PrintId = minimumMeasureWeightIndex;
                    _measuredWeights[channelId] = measuredWeight[minimumMeasureWeightIndex];
                    break;
                case 2:
                    voltIndexPair.BestVoltage = _initialVpps[channelId] - (_howVoltageDifferenceBetweenIterations / _iterationIndex);
                    voltIndexPair.PrintId = minimumMeasureWeightIndex;
                    _measuredWeights[channelId] = measuredWeight[minimumMeasureWeightIndex];
                    break;
                default:
                    voltIndexPair.BestVoltage = _initialVpps[channelId];
                    voltIndexPair.PrintId = minimumMeasureWeightIndex;
                    _measuredWeights[channelId] = measuredWeight[minimumMeasureWeightIndex];
                    break;
            }
            Logger.Log(LogLevel.Debug, $"HOW - Closest Sample Voltage. Channel ID: {channelId}, Best Voltage {voltIndexPair.BestVoltage}.");
            return voltIndexPair;
        }

        /// <summary>
        /// Correction = (target − measured) × gain, rounded to three digits. For example, (30 − 28)
        /// × 0.5 = 1.0. Channels with only a minor change use the minimum gain, which keeps their
        /// step small.
        /// </summary>
        private float CalculateVoltageCorrection(int index)
        {
            if (_targetWeights == null)
                throw new ArgumentNullException(nameof(_targetWeights));

            // The index is flat, so the modulo picks the channel's gain and target.
            if (_gains.Count > 0)
                _gainDefault = _gains[index % _numberOfChannels];
            if (_channelStatuses[index % _numberOfChannels] == HOWChannelStatus.OnlyMinorChange)
                _gainDefault = _howMinGain;
            float measuredWeightInDrop = _measuredWeightsInDrop[index];
            float targetWeight = _targetWeights[index % _numberOfChannels];
            float voltageCorrection = (targetWeight - measuredWeightInDrop) * _gainDefault;
            voltageCorrection = (float)Math.Round(voltageCorrection, 3);
            Logger.Log(LogLevel.Debug, $"HOW - Calculate Voltage Correction. Channel ID: {index % _numberOfChannels}, voltage Correction {voltageCorrection}.");
            return (float)voltageCorrection;
        }

        /// <summary>
        /// Converts each entered weight to a per-drop weight: weight × 1e9 / (fires × 84 × working
        /// nozzles). For example, 100 with 10 fires, 1000 nozzles and 10 missing gives 1e11 /
        /// 831600 ≈ 120250.
        /// </summary>
        private void CalculateMeasuredWeightInDrop()
        {
            _measuredWeightsInDrop.Clear();
            for (int measurementIndex = 0; measurementIndex < _numberOfChannels * NumOfWeightTests; measurementIndex++)
            {
                float measuredWeight = (float)(MeasuredWeight[measurementIndex].Value * Billion /
                    (_numOfFires * NumOfTravels * (_numNozzles - NumMissingNozzles[measurementIndex].Value)));
                // When every nozzle is missing the divisor is zero. The weight is then replaced by
                // float.MaxValue and an error is raised, but the loop continues.
                if (IsInfinite(measuredWeight))
                {
                    Logger.Log(LogLevel.Error, "measured weight cannot be infinity. Some bad parameter!");
                    measuredWeight = float.MaxValue;
                    ErrorHandler.OnError(this, new ErrorEventArgs(CycloneErrorsAlerts.DatabaseError.Code));
                }

                _measuredWeightsInDrop.Add(measuredWeight);
                Logger.Log(LogLevel.Debug, $"HOW - Measured Weight for a drop in nano. Measurement index: {measurementIndex}, measured weight {measuredWeight}.");
            }
        }

        /// <summary>
        /// Rebuilds the per-channel target drop weights from the standard maintenance mode and each
        /// channel's expected material.
        /// </summary>
        private void CalculateTargetWeightInDrop()
        {
            _targetWeights.Clear();
            for (int channelId = 0; channelId < _numberOfChannels; channelId++)
            {
                string materialName = _materialManager.GetExpectedMaterialName(channelId);

                IModeMaterialData modeMaterialData = ParameterManager.GetModeMaterial(_materialManager.StandardMaintenancePrintModeName, materialName);
                float targetWeight = modeMaterialData.TargetDropWeightForHow;
                Logger.Log(LogLevel.Debug, $"HOW - Calculated Target Weight. Channel ID: {channelId}, target weight {targetWeight}.");

                _targetWeights.Add(targetWeight);
                // Only on the first iteration, the targets also seed _measuredWeights. That gives
                // ClosestSampleVoltage and Finalize one entry per channel to overwrite.
                if (_iterationIndex == 1)
                    _measuredWeights.Add(targetWeight);
            }
        }
        /// <summary>
        /// Writes a headboard mask in which bit 4 + c is set for channel c while that channel is
        /// AdjustmentRequired or NotCalibrated. For example, with an upper border of 10, bits 4 to
        /// 9 cover channels 0 to 5. Bits 0 to 3 and bits at or above the border stay clear.
        /// </summary>
        private void ApplyMasking(IEnumerable<HOWChannelStatus> channelStatuses)
        {
            try
            {
                bool[] mask = new bool[MASK_SIZE];

                var statuses = channelStatuses as IList<HOWChannelStatus> ?? channelStatuses.ToList();
                // The status list must have exactly one entry per channel.
                if (_numberOfChannels != statuses.Count)
                    throw new Exception("Number of channels in DB does not match with channel numbers.");

                for (int indexOfMask = 0; indexOfMask <= mask.Length; indexOfMask++)
                {
                    if ((indexOfMask >= 0 && indexOfMask <= 3) || indexOfMask >= _machineConfiguration.HowMaskUpperBorder)
                    {
                        continue;
                    }
                    if (statuses[indexOfMask - 4].Equals(HOWChannelStatus.AdjustmentRequired) || statuses[indexOfMask - 4].Equals(HOWChannelStatus.NotCalibrated))
                        mask[indexOfMask] = true;
                    else
                        mask[indexOfMask] = false;
                }

                int data = Masks.CreateMask(mask);
                // The register number is parsed from hexadecimal text, with MASK_SIZE serving as
                // the base.
                ushort regNumber = (ushort)Convert.ToInt16("0xFF3", MASK_SIZE);
                Logger.Log(LogLevel.Debug, $"How ApplyMasking - Masking value {data}");
                Printer.WriteHeadboardReg(regNumber, (uint) data);
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, ex.Message);
                // Logged and rethrown, so DoWork reports the stage as failed.
                throw;
            }
        }

        /// <summary>
        /// Runs when the user cancels after HowClear has subscribed it. It unsubscribes itself
        /// first so that each subscription runs once.
        /// </summary>
        private void ClearDataSharing()
        {
            _maintenanceManager.CleanByUserCancelAction -= ClearDataSharing;
            _sharedOperationData.Clear();
            Logger.Log(LogLevel.Warning, "HOW: OperationRunner _sharedOperationData is cleared!");
        }

        /// <summary>
        /// Sets every channel bit between 4 and the upper border in the same register. Finalize
        /// calls it directly, and it also runs on a user cancel after HowClear.
        /// </summary>
        private void ApplyNoMasking()
        {
            try
            {
                _maintenanceManager.CleanByUserCancelAction -= ApplyNoMasking;
                bool[] mask = new bool[MASK_SIZE];

                for (int indexOfMask = 0; indexOfMask <= mask.Length; indexOfMask++)
                {
                    if (indexOfMask > 3 && indexOfMask < _machineConfiguration.HowMaskUpperBorder)
                        mask[indexOfMask] = true;
                }
                int data = Masks.CreateMask(mask);
                ushort regNumber = (ushort)Convert.ToInt16("0xFF3", MASK_SIZE);
                Logger.Log(LogLevel.Debug, $"ApplyMasking - Masking value {data}");
                Printer.WriteHeadboardReg(regNumber, (uint)data);
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, ex.Message);
                throw;
            }
        }
        /// <summary>
        /// Rebuilds the shared counter when it is zero, for example after a constructor reset. It
        /// takes the counter from the first stored result and falls back to 1 when that data is
        /// null.
        /// </summary>
        private void CheckIterationIndex()
        {
            if (_iterationIndex > 0) return;

            Logger.Log(LogLevel.Warning, $"Iteration index cannot be zero. This can be because of an error recovery run, restoring...");
            try
            {
                // An empty result list makes First throw InvalidOperationException, which the
                // filter below does not catch.
                _iterationIndex = _maintenanceManager.MaintenanceOperationDataManager.GetMaintenanceOperationData().HowMainMaintenanceData.HowCalibrationResults.First().IterationIndex;
            }
            catch (Exception ex) when (ex is NullReferenceException || ex is ArgumentNullException)
            {
                _iterationIndex = 1;
            }
        }
        /// <summary>
        /// The float is widened to double, which keeps NaN and infinities as they are.
        /// </summary>
        private static bool IsInfinite(float value)
        {
            return double.IsNaN(value) || double.IsInfinity(value);
        }

        /// <summary>
        /// Commits the outcome: for each channel it picks a voltage, updates the shared calibration
        /// data and the printer, builds the head-replacement mask, posts the results and clears the
        /// per-run state.
        /// </summary>
        private void HowFinalize()
        {
            string primitiveKeyForSharedData = _sharedOperationData.GenerateKey(_sequenceName, SourceSequencePrimitive);
            var data = _sharedOperationData.TryGet(primitiveKeyForSharedData).Data as HowSharedData;
            if (data != null)
            {
                _channelStatuses = data.ChannelStatuses;
                _calibratedVpps = data.CalibratedVpps;
                _initialVpps = data.Vpps;
                _gains = data.Gains;
                _targetWeights = data.TargetWeights;
                _measuredWeights = data.BestWeights;
                // Resets the shared counter, so the next Init starts again at iteration 1.
                _iterationIndex = 0;
            }

            ICalibrationData calibrationData = null;
            List<IHowCalibrationResult> resultsOfHow = new List<IHowCalibrationResult>();
            int headReplacementMask = 0;

            for (int i = 0; i < _numberOfChannels; i++)
            {
                // A calibrated voltage of zero means no new value was found, so the stored voltage
                // is used instead.
                float resultForVpp = !_calibratedVpps[i].Equals(0) ? _calibratedVpps[i] : _singleDropCalibrationVpps[i];

                // A zero best weight is replaced with 35 before it can be saved.
                if (_measuredWeights[i].Equals3DigitPrecision(0))
                    _measuredWeights[i] = 35f;

                if (resultForVpp > _maxHowVppValue)
                    resultForVpp = _maxHowVppValue;

                if (resultForVpp < _minHowVppValue)
                    resultForVpp = _minHowVppValue;

                // Only NaN can get past the clamps above, and such a channel receives no result at
                // all.
                if (IsInfinite(resultForVpp))
                    continue;

                if (_channelStatuses[i].Equals(HOWChannelStatus.OnlyMinorChange))
                {
                    _channelStatuses[i] = HOWChannelStatus.Calibrated;
                    Logger.Log(LogLevel.Debug, $"Channel {i} 's status is OnlyMinorChange will be presented as Calibrated.");
                }

                IHowCalibrationResult howCalibrationResult = new HowCalibrationResult(i, resultForVpp, _targetWeights[i], _gains[i], _channelStatuses[i],
                    _iterationIndex);

                resultsOfHow.Add(howCalibrationResult);
                CalibrationResults[i] = howCalibrationResult as HowCalibrationResult;

                Logger.Log(LogLevel.Debug, $"HowFinalize - Channel {i} status is {_channelStatuses[i]}");

                int bay = (int)_materialManager.ActiveCartridge[i];

                if (bay == (int)AllTrayBays.NoneSelected || bay == (int)AllCoreBays.NoCartridge)
                {
                    Logger.Log(LogLevel.Warning, $"HowFinalize - Skip update in Channel {i} - No cartridge (activeBay {bay})");
                    continue;
                }
                
                Logger.Log(LogLevel.Trace, $"HowFinalize - active bay {bay} ch {i}");

                // The calibration data is loaded once, for the first channel that has a cartridge,
                // and all channels write into that same object.
                if (calibrationData == null)
                {
                    var material = _materialManager.GetMaterialForCartridge(bay);
                    var modeMaterialData =
                        ParameterManager.GetModeMaterial(_materialManager.StandardMaintenancePrintModeName,
                            material.Configuration.LicenseName);
                    calibrationData = modeMaterialData.WaveformData.CalibrationData;
                }

                // True when Init recorded a status for this channel from the previous run and the
                // status has not changed. Such a channel keeps its voltage and skips the head
                // check.
                bool secondRunOn = _channelStatusesForSecondRun.Count > 0 && _channelStatuses[i].Equals(_channelStatusesForSecondRun[i]);
                bool vppChangedSinceLastTime = _channelStatuses[i].Equals(HOWChannelStatus.Calibrated) || _channelStatuses[i].Equals(HOWChannelStatus.OverMaxGain) || _channelStatuses[i].Equals(HOWChannelStatus.AdjustmentRequired);
                // True when the recorded earlier status was a success state. Together with
                // vppChangedSinceLastTime, only channels coming from an adjustment or failure
                // status get a new voltage written.
                bool previousErrorHowResultChecker = _channelStatusesForSecondRun.Count > 0 && (_channelStatusesForSecondRun[i] != HOWChannelStatus.AdjustmentRequired && _channelStatusesForSecondRun[i] != HOWChannelStatus.MissingNozzles && _channelStatusesForSecondRun[i] != HOWChannelStatus.OnlyMajorChange);
                // Channels that have too many missing nozzles or that hit a voltage limit flag
                // their head for replacement.
                bool shouldChangeHead = _channelStatuses[i].Equals(HOWChannelStatus.OverMaxMissingNozzles) || _channelStatuses[i].Equals(HOWChannelStatus.OverMaxGain);
                // The cases for channels 0 to 5 differ only in the array index, so any channel
                // above five gets no update.
                switch (i)
                {
                    case 0:
                        if (secondRunOn)
                        {
                            Logger.Log(LogLevel.Debug, $"Channel {i} is calibrated in previous HOW run. Its voltage will not be changed.");
                            break;
                        }

                        if (vppChangedSinceLastTime && !previousErrorHowResultChecker)
                        {
                            calibrationData.PrintHeadVppArr[0] = resultForVpp;
                            calibrationData.PrintheadDropWeightArr[0] = _measuredWeights[i];
                            Logger.Log(LogLevel.Debug, $"HowFinalize - Channel {i} is calibrated with calibration result. VPP: {resultForVpp}, targetWeihght {_targetWeights[i]}, measuredWeight {_measuredWeights[i]}");
                            Printer?.SetHeadboardVpp(i, (int)(Math.Round(resultForVpp, 3) * 1000));
                        }
                        else
                        {
                            Logger.Log(LogLevel.Debug, $"HowFinalize - Channel {i} remained the same value.");
                        }
                        if (shouldChangeHead)
                        {
                            headReplacementMask |= GenerateHeadReplacementMask(i);
                            Logger.Log(LogLevel.Debug, $"Mask = {headReplacementMask},channel = {i}");
                        }
                        break;
                    case 1:
                        if (secondRunOn)
                        {
                            Logger.Log(LogLevel.Debug, $"Channel {i} is calibrated in previous HOW run. Its voltage will not be changed.");
                            break;
                        }

                        if (vppChangedSinceLastTime && !previousErrorHowResultChecker)
                        {
                            calibrationData.PrintHeadVppArr[1] = resultForVpp;
                            calibrationData.PrintheadDropWeightArr[1] = _measuredWeights[i];
                            Logger.Log(LogLevel.Debug, $"HowFinalize - Channel {i} is calibrated with calibration result. VPP: {resultForVpp}, targetWeihght {_targetWeights[i]}, measuredWeight {_measuredWeights[i]}");
                            Printer?.SetHeadboardVpp(i, (int)(Math.Round(resultForVpp, 3) * 1000));
                        }
                        else
                        {
                            Logger.Log(LogLevel.Debug, $"HowFinalize - Channel {i} remained the same value.");
                        }
                        if (shouldChangeHead)
                        {
                            headReplacementMask |= GenerateHeadReplacementMask(i);
                            Logger.Log(LogLevel.Debug, $"Mask = {headReplacementMask},channel = {i}");
                        }
                        break;
                    case 2:
                        if (secondRunOn)
                        {
                            Logger.Log(LogLevel.Debug, $"Channel {i} is calibrated in previous HOW run. Its voltage will not be changed.");
                            break;
                        }

                        if (vppChangedSinceLastTime && !previousErrorHowResultChecker)
                        {
                            calibrationData.PrintHeadVppArr[2] = resultForVpp;
                            calibrationData.PrintheadDropWeightArr[2] = _measuredWeights[i];
                            Logger.Log(LogLevel.Debug, $"HowFinalize - Channel {i} is calibrated with calibration result. VPP: {resultForVpp} , targetWeihght {_targetWeights[i]}, measuredWeight {_measuredWeights[i]}");
                            Printer?.SetHeadboardVpp(i, (int)(Math.Round(resultForVpp, 3) * 1000));
                        }
                        else
                        {
                            Logger.Log(LogLevel.Debug, $"HowFinalize - Channel {i} remained the same value.");
                        }
                        if (shouldChangeHead)
                        {
                            headReplacementMask |= GenerateHeadReplacementMask(i);
                            Logger.Log(LogLevel.Debug, $"Mask = {headReplacementMask},channel = {i}");
                        }
                        break;
                    case 3:
                        if (secondRunOn)
                        {
                            Logger.Log(LogLevel.Debug, $"Channel {i} is calibrated in previous HOW run. Its voltage will not be changed.");
                            break;
                        }

                        if (vppChangedSinceLastTime && !previousErrorHowResultChecker)
                        {
                            calibrationData.PrintHeadVppArr[3] = resultForVpp;
                            calibrationData.PrintheadDropWeightArr[3] = _measuredWeights[i];
                            Logger.Log(LogLevel.Debug, $"HowFinalize - Channel {i} is calibrated with calibration result. VPP: {resultForVpp}, targetWeihght {_targetWeights[i]}, measuredWeight {_measuredWeights[i]}");
                            Printer?.SetHeadboardVpp(i, (int)(Math.Round(resultForVpp, 3) * 1000));
                        }
                        else
                        {
                            Logger.Log(LogLevel.Debug, $"HowFinalize - Channel {i} remained the same value.");
                        }
                        if (shouldChangeHead)
                        {
                            headReplacementMask |= GenerateHeadReplacementMask(i);
                            Logger.Log(LogLevel.Debug, $"Mask = {headReplacementMask},channel = {i}");
                        }
                        break;
                    case 4:
                        if (secondRunOn)
                        {
                            Logger.Log(LogLevel.Debug, $"Channel {i} is calibrated in previous HOW run. Its voltage will not be changed.");
                            break;
                        }

                        if (vppChangedSinceLastTime && !previousErrorHowResultChecker)
                        {
                            calibrationData.PrintHeadVppArr[4] = resultForVpp;
                            calibrationData.PrintheadDropWeightArr[4] = _measuredWeights[i];
                            Logger.Log(LogLevel.Debug, $"HowFinalize - Channel {i} is calibrated with calibration result. VPP: {resultForVpp}, targetWeihght {_targetWeights[i]}, measuredWeight {_measuredWeights[i]}");
                            Printer?.SetHeadboardVpp(i, (int)(Math.Round(resultForVpp, 3) * 1000));
                        }
                        else
                        {
                            Logger.Log(LogLevel.Debug, $"HowFinalize - Channel {i} remained the same value.");
                        }
                        if (shouldChangeHead)
                        {
                            headReplacementMask |= GenerateHeadReplacementMask(i);
                            Logger.Log(LogLevel.Debug, $"Mask = {headReplacementMask},channel = {i}");
                        }
                        break;
                    case 5:
                        if (secondRunOn)
                        {
                            Logger.Log(LogLevel.Debug, $"Channel {i} is calibrated in previous HOW run. Its voltage will not be changed.");
                            break;
                        }

                        if (vppChangedSinceLastTime && !previousErrorHowResultChecker)
                        {
                            calibrationData.PrintHeadVppArr[5] = resultForVpp;
                            calibrationData.PrintheadDropWeightArr[5] = _measuredWeights[i];
                            Logger.Log(LogLevel.Debug, $"HowFinalize - Channel {i} is calibrated with calibration result. VPP: {resultForVpp}, targetWeihght {_targetWeights[i]}, measuredWeight {_measuredWeights[i]}");
                            Printer?.SetHeadboardVpp(i, (int)(Math.Round(resultForVpp, 3) * 1000));
                        }
                        else
                        {
                            Logger.Log(LogLevel.Debug, $"HowFinalize - Channel {i} remained the same value.");
                        }
                        if (shouldChangeHead)
                        {
                            headReplacementMask |= GenerateHeadReplacementMask(i);
                            Logger.Log(LogLevel.Debug, $"Mask = {headReplacementMask},channel = {i}");
                        }
                        break;
                }
            }

            Logger.Log(LogLevel.Debug, $"Before setting mask {headReplacementMask}");
            // The mask is saved even when it is zero, which overwrites any earlier flags.
            ParameterManager.SetValue(ParameterIDs.HEAD_HEIGHT_MASK, headReplacementMask, false, false);
            if (headReplacementMask != 0)
                ErrorHandler.OnError(this, new ErrorEventArgs(CycloneErrorsAlerts.HeadsReplaceNeededWarning.Code));
            // Must come before CalibrationResults is cleared, because the posting code builds its
            // record payload from that static list.
            UpdateMaintenanceOperationDataAndPostResults(resultsOfHow);
            CalibrationResults.Clear();
            // −1 means no channel had a cartridge, so nothing was saved.
            var result = calibrationData != null ? ParameterManager.UpdateCalibrationData(calibrationData) : -1;
            ApplyNoMasking();
            _channelStatusesForSecondRun.Clear();
            Logger.Log(LogLevel.Debug, result.Equals(1) ? "HowFinalize is finished sucessfully." : "HowFinalize - Failed to update domination table with new vpps.");
        }

        /// <summary>
        /// Two channels share one head, and heads are counted from the top bit. With three heads,
        /// channels 0 and 1 give 1 &lt;&lt; 2 = 4, channels 2 and 3 give 2, and channels 4 and 5
        /// give 1. Channels out of range give 0.
        /// </summary>
        private int GenerateHeadReplacementMask(int channel)
        {
            if (channel < 0 || channel >= _numberOfChannels)
                return 0;
            return (1 << (_numHeads - 1 - (channel / 2)));
        }

        /// <summary>
        /// Runs the configured stage on the thread pool. Any exception is logged and turned into
        /// false, and true means the stage finished. The token only stops the task from starting if
        /// it is already cancelled.
        /// </summary>
        protected override async Task<bool> DoWork(CancellationToken cancellationToken)
        {
            try
            {
                Logger.Log(LogLevel.Trace, "Running operation " + DisplayName);

                await Task.Run(() =>
                {
                    switch (_currentHowStage)
                    {
                        case HowStage.Init:
                            Logger.Log(LogLevel.Debug, "HOW intializing stage.");
                            HowInit();
                            break;
                        case HowStage.SetFirstVpp:
                            Logger.Log(LogLevel.Debug, "HOW trying to save the 1st Vpps in how shared object.");
                            HowSetVpp(0);
                            break;
                        case HowStage.SetsecondVpp:
                            Logger.Log(LogLevel.Debug, "HOW trying to save the 2nd Vpps in how shared object.");
                            HowSetVpp(_howVoltageDifferenceBetweenIterations);
                            break;
                        case HowStage.SetThirdVpp:
                            Logger.Log(LogLevel.Debug, "HOW trying to save the 3nd Vpps in how shared object.");
                            HowSetVpp(-_howVoltageDifferenceBetweenIterations);
                            break;
                        case HowStage.Calculations:
                            Logger.Log(LogLevel.Debug, "HOW getting gui results and making calculations.");
                            // Only the first test's missing-nozzle counts are used: they are
                            // copied into the second and third tests before the calculations read
                            // all three.
                            for (int i = 0; i < _numberOfChannels; i++)
                            {
                                NumMissingNozzles[i + _numberOfChannels].Value = NumMissingNozzles[i].Value;
                                NumMissingNozzles[i + 2 * _numberOfChannels].Value = NumMissingNozzles[i].Value;
                            }
                            HowCalculations();
                            break;
                        case HowStage.Finalize:
                            Logger.Log(LogLevel.Debug, "HOW getting into Finalize primitive.");
                            HowFinalize();
                            break;
                        case HowStage.Clear:
                            Logger.Log(LogLevel.Debug, "HOW getting into Clear primitive.");
                            HowClear();
                            break;
                        case HowStage.CheckPrevious:
                            Logger.Log(LogLevel.Debug, "HOW getting into Clear primitive.");
                            HowCheckPrevious();
                            break;
                        default:
                            // An unknown stage throws here and is reported as a failure by the
                            // catch below.
                            throw new ArgumentOutOfRangeException();
                    }
                }, cancellationToken);
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown during " + DisplayName);
                Logger.Log(ex);

                return false;
            }

            return true;
        }
        /// <summary>
        /// Calculations adds a sequence record and updates it with the static CalibrationResults.
        /// Finalize looks up the unposted record and closes it. Both stages then attach the given
        /// results to the maintenance operation data.
        /// </summary>
        public void UpdateMaintenanceOperationDataAndPostResults(IList<IHowCalibrationResult> howCalibrationResults)
        {
            List<IMaintenanceDataBase> maintenanceDataBases = new List<IMaintenanceDataBase>(CalibrationResults);
            switch (_currentHowStage)
            {
                case HowStage.Calculations:
                    _maintenanceDataManager.AddSequenceRecord(_sequenceName, _guid, CycloneErrorsAlerts.HOWChannelStatusAlert.Code,
                        printTime: TimeSpan.Zero, systemOnTime: TimeSpan.Zero);
                    _maintenanceDataManager.UpdateSequenceRecord(CycloneErrorsAlerts.HOWChannelStatusAlert.Code, maintenanceDataBases);
                    break;
                case HowStage.Finalize:
                    IMaintenanceData maintenanceDataRecordId = _maintenanceDataManager.GetSequenceRecord(CycloneErrorsAlerts.HOWChannelStatusAlert.Code, MaintenanceDbStatus.Unposted);
                    _maintenanceManager.CloseMaintenanceDataRecordById((int)maintenanceDataRecordId.Id);
                    break;
            }
            _calibrationDataAndInput.HowCalibrationResults = howCalibrationResults.ToArray();
            MaintenanceOperationData.HowMainMaintenanceData = _calibrationDataAndInput;
        }

        /// <summary>
        /// Resets the shared per-run state and subscribes the cancel handlers. Each call adds one
        /// more subscription of each handler, and each handler removes one of its own subscriptions
        /// when it runs.
        /// </summary>
        private void HowClear()
        {
            CalibrationResults.Clear();
            _iterationIndex = 0;
            _channelStatusesForSecondRun.Clear();
            _maintenanceManager.CleanByUserCancelAction += ApplyNoMasking;
            _maintenanceManager.CleanByUserCancelAction += ClearDataSharing;
        }

        /// <summary>
        /// Returns the results of the last posted calibration if it is recent enough and the
        /// material manager does not demand a new run. Otherwise it returns an empty list, and it
        /// returns null only when a found record has no payload.
        /// </summary>
        private IList<HowCalibrationResult> GetLastCalibration()
        {
            IList<IMaintenanceDataBase> lastCalibrations = new List<IMaintenanceDataBase>();

            var now = DateTime.Now;

            // The threshold is in hours and is turned into whole days by integer division. For
            // example, 36 hours becomes 1 day and anything under 24 becomes 0.
            int allowedDayCount = ParameterManager.GetIntegerValue(ParameterIDs.HOWResultTimeSpanThreshold, false) / 24;
            IMaintenanceData lastMaintenanceData = _maintenanceDataManager.GetSequenceRecord(CycloneErrorsAlerts.HOWChannelStatusAlert.Code, MaintenanceDbStatus.Posted);
            if (lastMaintenanceData == null)
            {
                Logger.Log("HOW - no last HOW calibration found");
            }
            else if (lastMaintenanceData.EndDateTime < now.AddDays(-allowedDayCount))
            {
                Logger.Log($"HOW - the last HOW calibration was older than {allowedDayCount}");
            }
            else if (_materialManager.IsHowRequired)
            {
                Logger.Log("HOW - required by Material Manager");
            }
            else
            {
                Logger.Log(LogLevel.Debug, $"HOW GetLastCalibration - Found last record within {ParameterIDs.HOWResultTimeSpanThreshold} hours.");
                var lastSequenceMaintenanceData = MaintenanceDataBase.FromJson(lastMaintenanceData) as SequenceMaintenanceData;
                lastCalibrations = lastSequenceMaintenanceData?.GetPayload();
            }

            // Each payload item must be a HowCalibrationResult, or the cast throws when the list
            // is built.
            return lastCalibrations != null 
                ? new List<HowCalibrationResult>(lastCalibrations.Cast<HowCalibrationResult>()) 
                : null;
        }

        /// <summary>
        /// Returns true for an empty list, since no element breaks the rule.
        /// </summary>
        private bool IsAllChannelsAdjustmentRequired(IList<HOWChannelStatus> _channelStatuses)
        {
            foreach (HOWChannelStatus channelStatus in _channelStatuses)
            {
                if (channelStatus != HOWChannelStatus.AdjustmentRequired)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Returns false for an empty list.
        /// </summary>
        private bool IsAnyChannelsAdjustmentRequired(IList<HOWChannelStatus> _channelStatuses)
        {
            foreach (HOWChannelStatus channelStatus in _channelStatuses)
            {
                if (channelStatus == HOWChannelStatus.AdjustmentRequired)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true only when at least one channel is NotCalibrated.
        /// </summary>
        private bool IsAnyChannelsFailedToCalibrate(IList<HOWChannelStatus> _channelStatuses)
        {
            foreach (HOWChannelStatus channelStatus in _channelStatuses)
            {
                if (channelStatus == HOWChannelStatus.NotCalibrated)
                    return true;
            }
            return false;
        }
        #endregion
    }
}
