/*
 * Holds the working data and the status flags of a WetHOW calibration session as two separate
 * models. WetHOWData sizes every per-channel array from the machine's channel count and restores
 * the calibration status from a stored parameter, so a session can resume after a restart.
 * WetHOWStatus keeps flags and counters whose setters raise a change notification only when the
 * value really changes, and it restores the pattern test pre-calibration flag from a stored
 * parameter. Neither class checks values against limits; callers set every flag and fill every
 * array themselves.
 */
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Models;
using Common.Services;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.MVVM;

namespace Common.Business.Models
{
    /// <summary>
    /// Plain data store: its properties are auto-properties, so setting them raises no change
    /// notification, and arrays are shared by reference with any caller that reads them.
    /// </summary>
    public class WetHOWData : ModelBase, IWetHOWData
    {
        #region Field

        /// <summary>
        /// Read only in the constructor, to get the channel count that sizes the arrays.
        /// </summary>
        readonly IMachineConfiguration _machineConfiguration;

        #endregion

        #region Constructor

        /// <summary>
        /// A null machineConfiguration throws ArgumentNullException before any parameter is read,
        /// so nothing is logged in that case.
        /// </summary>
        public WetHOWData(IParameterManager parameterManager, IMachineConfiguration machineConfiguration)
        {
            if (machineConfiguration == null) throw new System.ArgumentNullException("machineConfiguration");

            _machineConfiguration = machineConfiguration;

            // Sets the length of every per-channel array below; with zero channels all of them are
            // empty, and any channel index then throws IndexOutOfRangeException.
            int chanCount = _machineConfiguration.NumberOfChannels;
            // Becomes the second dimension of WeightMeasurement, the number of weight samples kept
            // per channel; with 4 channels and a value of 5 the matrix is 4 by 5.
            int weighIndex = parameterManager.GetIntegerValue(ParameterIDs.PUMP_WEIGH_COUNT);
            // The enum cast below does not check the value, so an integer that no
            // WetHOWCalibrationStatus member defines is kept as that raw number.
            int calStatus = parameterManager.GetIntegerValue(ParameterIDs.PUMP_CALIBRATION_STATUS);

            // Retrieve calibration status from database.
            // If this value is not WetHOWCalibrationStatus.NO_CALIBRATION_NOZZLE_MISSING, there was an unexpected reboot
            // and a calibration completion did not happen.
            // Retrieve the status so that this calibration session resumes from where it left over in the last session.
            CalibrationStatus = (WetHOWCalibrationStatus)calStatus;
            // Logs both the raw stored integer and the enum it was cast to, so a mismatch between
            // them shows up in the log.
            Logger.Log(LogLevel.Info, $"WetHOW; WetHowCalibrationStatus parameter from DB is {calStatus} - set CalibrationStatus to {CalibrationStatus}");

            // Each channel starts with the default status, the enum member whose value is zero,
            // and each count starts at zero.
            ChannelStatus = new HOWChannelStatus[chanCount];
            PatternTestTweakCount = new int[chanCount];
            MissingNozzles = new int[chanCount];

            // Indexed as [channel, sample]; WeightMeasurementIndex is meant to range from zero up
            // to one less than the stored weigh count.
            WeightMeasurement = new float[chanCount, weighIndex];
            // All sums start at zero per channel; the separate N1 to N5 arrays keep the sums of
            // different iteration stages side by side rather than overwriting one another.
            WeightSum = new float[chanCount];   // T
            WeightSum_N1 = new float[chanCount];// U
            WeightSum_N2 = new float[chanCount];// U
            WeightSum_N3 = new float[chanCount];// T1 - T2 + T3
            WeightSum_N4 = new float[chanCount];// U1 - U2 + U3
            WeightSum_N5 = new float[chanCount];// U2 - U3

            // Target weights start at zero and must be filled in before any comparison against
            // them means anything.
            TargetWeight = new float[chanCount];

            // Gain and LastUsedGain start at zero, so a gain check run before the first
            // calculation sees zero, not a positive gain.
            Gain = new float[chanCount];
            LastUsedGain = new float[chanCount];
            WeightMaxVpp = new float[chanCount];
            LayerHeightGross = new float[chanCount];
            LayerHeightNet = new float[chanCount];
            InitialVpp = new float[chanCount];
            VppAfterPatternTestTweak = new float[chanCount];
            // Starts at zero; it holds no Vpp value until a caller copies one in.
            VppBackup = new float[chanCount];
            V_N1 = new float[chanCount];
            V_N2 = new float[chanCount];
            V_N3 = new float[chanCount];
            V_N4 = new float[chanCount];
            V_N5 = new float[chanCount];
            // Each DeltaW array that has a _Prev twin keeps an earlier value next to the current
            // one, and both start at zero.
            DeltaW_N3 = new float[chanCount];
            DeltaW_N4 = new float[chanCount];
            DeltaW_N4_Prev = new float[chanCount];
            DeltaW_N5 = new float[chanCount];
            DeltaW_N5_Prev = new float[chanCount];
        }

        #endregion


        /// <summary>
        /// Setting this only changes the in-memory value; this class does not write it back to the
        /// parameter store it was read from.
        /// </summary>
        public WetHOWCalibrationStatus CalibrationStatus { get; set; }
        /// <summary>
        /// The public setters allow an array to be replaced; a replacement of a different length
        /// would no longer match the channel count used elsewhere in this class.
        /// </summary>
        public HOWChannelStatus[] ChannelStatus { get; set; }
        /// <summary>
        /// Scalar counters shared by all channels, each starting at zero.
        /// </summary>
        public int PrintPatternTestCount { get; set; }
        public int[] PatternTestTweakCount { get; set; }
        public int ConnectScaleCount { get; set; }
        public int FireAllCounter { get; set; }
        public int PurgeGainCounter { get; set; }
        public int PurgeVn4Vn5Counter { get; set; }
        /// <summary>
        /// Per-channel count, sized like the other channel arrays.
        /// </summary>
        public int[] MissingNozzles { get; set; }
        
        // N - Iteration counter
        public int CurrentChannel { get; set; }
        /// <summary>
        /// CurrentChannel and CurrentIteration start at zero and are not bounded here;
        /// CurrentChannel must stay below the channel count to index the arrays.
        /// </summary>
        public int CurrentIteration { get; set; }

        // T - Accumulated weight by resins channel
        public float TotalAccumulatedWeight { get; set; }
        // W
        public float[,] WeightMeasurement { get; set; }
        /// <summary>
        /// Not bounded here; a value equal to or above the weigh count would index past
        /// WeightMeasurement's second dimension.
        /// </summary>
        public int WeightMeasurementIndex { get; set; }
        public float[] WeightSum { get; set; }      // T

        public float[] WeightSum_N1 { get; set; }   // U
        public float[] WeightSum_N2 { get; set; }   // U
        public float[] WeightSum_N3 { get; set; }   // T1 - T2 + T3
        public float[] WeightSum_N4 { get; set; }   // U1 - U2 + U3
        public float[] WeightSum_N5 { get; set; }   // U2 - U3

        public float[] TargetWeight { get; set; }   // WTarget
        // Gain by resins channel
        public float[] Gain { get; set; }           // Gn
        public float[] LastUsedGain { get; set; }   // Gprev
        // Max weight
        public float[] WeightMaxVpp { get; set; }   // WMax
        // Measured layer volume by resins channel
        public float[] LayerHeightGross { get; set; }// H

        public float[] LayerHeightNet { get; set; } // H

        // Starting Targetdrive Vpp by resins channel
        public float[] InitialVpp { get; set; }     // Vpp

        public float[] VppAfterPatternTestTweak { get; set; }   // Vpp

        // Vpp by resins channel
        public float[] VppBackup { get; set; }      // Vb

        // Targetdrive Vpp by resins channel since last Target Weight Measurement
        public float[] V_N1 { get; set; }           // Vn1

        public float[] V_N2 { get; set; }           // Vn2

        public float[] V_N3 { get; set; }           // Vn3

        public float[] V_N4 { get; set; }           // Vn4
        public float[] V_N5 { get; set; }           // Vn5

        // Desired Difference between successive Weight Samples
        public float[] DeltaW_N3 { get; set; }      // DeltaWn3 
        public float[] DeltaW_N4 { get; set; }      // DeltaWn4
        public float[] DeltaW_N4_Prev { get; set; } // DeltaWn4Prev
        public float[] DeltaW_N5 { get; set; }      // DeltaWn5
        public float[] DeltaW_N5_Prev { get; set; } // DeltaWn5Prev
    }


    /// <summary>
    /// Status model whose every setter returns early on an unchanged value, so
    /// NotifyPropertyChanged runs only on a real change.
    /// </summary>
    public class WetHOWStatus : ModelBase, IWetHOWStatus
    {
        #region Fields

        bool _patternTestPreCalibration;

        /// <summary>
        /// Given an explicit start value of ScaleErrors.None in the constructor; the other fields
        /// keep the language defaults of false and zero.
        /// </summary>
        ScaleErrors _scaleError;
        HOWChannelStatus _currentChannelStatus;
        bool _anyChannelStatusInvalid;
        bool _allChannelsCalibrated;
        bool _printPatternTestMaxCountExceeded;
        bool _connectScaleMaxCountExceeded;
        bool _fireAllCounterMaxCountExceeded;
        bool _purgeGainCounterMaxCountExceeded;
        bool _purgeVn4Vn5CounterMaxCountExceeded;
        bool _calibrationIterationMaxExceeded;
        int _noiseRetryCounter;
        bool _bathWeightValid;

        bool _weightMeasurementBiggerThanNoiseLevel;
        bool _weightsCompareValid;
        bool _gainPositive;
        bool _deltaWValidScaleRes;
        bool _deltaWValidCompare;
        bool _deltaWValidSign;

        #endregion

        #region Constructor

        /// <summary>
        /// Reads the stored pattern test flag; every other flag starts false and NoiseRetryCounter
        /// starts at zero.
        /// </summary>
        public WetHOWStatus(IParameterManager parameterManager)
        {
            // Retrieve boolean value if PatternTest for Pre-calibration has been passed in the previous session.
            // This status is stored in NV iMemory and accessed via Parameter manager.
            var parameterValue = parameterManager.GetBooleanValue(ParameterIDs.PUMP_PATTERN_TEST_PRE_CALIBRATION);
            // Assigned through the property, so a stored true turns the field from false to true
            // and raises a notification during construction, while a stored false raises none.
            PatternTestPreCalibration = parameterValue;

            // Written to the field directly, so this start value raises no notification.
            _scaleError = ScaleErrors.None;

            // Logs the stored value beside the property value, which are equal once the assignment
            // above has run.
            Logger.Log(LogLevel.Info, $"WetHOW; WetHowPatternTestPreCalibration parameter from DB is {parameterValue} - set PatternTestPreCalibration to {PatternTestPreCalibration}");
        }

        #endregion

        /// <summary>
        /// Setting this does not persist the new value to the parameter manager in the code shown.
        /// </summary>
        public bool PatternTestPreCalibration
        {
            get => _patternTestPreCalibration;
            set 
            { 
                // Comparing first keeps repeated assignments of the same value from raising
                // duplicate notifications.
                if (_patternTestPreCalibration == value) return;
                _patternTestPreCalibration = value;
                NotifyPropertyChanged(string.Empty, nameof(PatternTestPreCalibration));
            }
        }
        public ScaleErrors ScaleError 
        {
            get => _scaleError;
            set
            {
                if (_scaleError == value) return;
                _scaleError = value;
                NotifyPropertyChanged(string.Empty, nameof(ScaleError));
            }
        }
        /// <summary>
        /// Stands apart from WetHOWData.ChannelStatus; nothing here copies a channel's status into
        /// it.
        /// </summary>
        public HOWChannelStatus CurrentChannelStatus
        {
            get => _currentChannelStatus;
            set 
            { 
                if (_currentChannelStatus == value) return;
                _currentChannelStatus = value;
                NotifyPropertyChanged(string.Empty, nameof(CurrentChannelStatus));
            }
        }

        /// <summary>
        /// Stored, not computed from the per-channel statuses, so the caller must keep it in step
        /// with those statuses.
        /// </summary>
        public bool AnyChannelStatusInvalid
        {
            get => _anyChannelStatusInvalid;
            set
            {
                if (_anyChannelStatusInvalid == value) return;
                _anyChannelStatusInvalid = value;
                NotifyPropertyChanged(string.Empty, nameof(AnyChannelStatusInvalid));
            }
        }

        /// <summary>
        /// Also a stored value that the caller sets; it is not derived from any channel array.
        /// </summary>
        public bool AllChannelsCalibrated
        {
            get => _allChannelsCalibrated;
            set 
            { 
                if (_allChannelsCalibrated == value) return;
                _allChannelsCalibrated = value;
                NotifyPropertyChanged(string.Empty, nameof(AllChannelsCalibrated));
            }
        }

        /// <summary>
        /// The max-count flags are set by callers; this class never compares the WetHOWData
        /// counters with any limit.
        /// </summary>
        public bool PrintPatternTestMaxCountExceeded
        {
            get => _printPatternTestMaxCountExceeded;
            set
            {
                if (_printPatternTestMaxCountExceeded == value) return;
                _printPatternTestMaxCountExceeded = value;
                NotifyPropertyChanged(string.Empty, nameof(PrintPatternTestMaxCountExceeded));
            }
        }

        public bool ConnectScaleMaxCountExceeded
        {
            get => _connectScaleMaxCountExceeded;
            set 
            { 
                if (_connectScaleMaxCountExceeded == value) return;
                _connectScaleMaxCountExceeded = value;
                NotifyPropertyChanged(string.Empty, nameof(ConnectScaleMaxCountExceeded));
            }
        }

        public bool FireAllCounterMaxCountExceeded
        {
            get => _fireAllCounterMaxCountExceeded;
            set
            {
                if (_fireAllCounterMaxCountExceeded == value) return;
                _fireAllCounterMaxCountExceeded = value;
                NotifyPropertyChanged(string.Empty, nameof(FireAllCounterMaxCountExceeded));
            }
        }

        public bool PurgeGainCounterMaxCountExceeded
        {
            get => _purgeGainCounterMaxCountExceeded;
            set
            {
                if (_purgeGainCounterMaxCountExceeded == value) return;
                _purgeGainCounterMaxCountExceeded = value;
                NotifyPropertyChanged(string.Empty, nameof(PurgeGainCounterMaxCountExceeded));
            }
        }

        public bool PurgeVn4Vn5CounterMaxCountExceeded
        {
            get => _purgeVn4Vn5CounterMaxCountExceeded;
            set
            {
                if (_purgeVn4Vn5CounterMaxCountExceeded == value) return;
                _purgeVn4Vn5CounterMaxCountExceeded = value;
                NotifyPropertyChanged(string.Empty, nameof(PurgeVn4Vn5CounterMaxCountExceeded));
            }
        }

        public bool CalibrationIterationMaxExceeded
        {
            get => _calibrationIterationMaxExceeded;
            set
            {
                if (_calibrationIterationMaxExceeded == value) return;
                _calibrationIterationMaxExceeded = value;
                NotifyPropertyChanged(string.Empty, nameof(CalibrationIterationMaxExceeded));
            }
        }

        /// <summary>
        /// Setting 0 then 1 raises one notification; setting 1 again raises none.
        /// </summary>
        public int NoiseRetryCounter
        {
            get => _noiseRetryCounter;
            set
            {
                if (_noiseRetryCounter == value) return;
                _noiseRetryCounter = value;
                NotifyPropertyChanged(string.Empty, nameof(NoiseRetryCounter));
            }
        }

        /// <summary>
        /// Stored result of a check made elsewhere; it starts false until a caller sets it.
        /// </summary>
        public bool BathWeightValid
        {
            get => _bathWeightValid;
            set
            {
                if (_bathWeightValid == value) return;
                _bathWeightValid = value;
                NotifyPropertyChanged(string.Empty, nameof(BathWeightValid));
            }
        }

        /// <summary>
        /// Like the other validity flags below, it starts false, so an unset check reads as failed.
        /// </summary>
        public bool WeightMeasurementBiggerThanNoiseLevel
        {
            get => _weightMeasurementBiggerThanNoiseLevel;
            set
            {
                if (_weightMeasurementBiggerThanNoiseLevel == value) return;
                _weightMeasurementBiggerThanNoiseLevel = value;
                NotifyPropertyChanged(string.Empty, nameof(WeightMeasurementBiggerThanNoiseLevel));
            }

        }

        public bool WeightsCompareValid
        {
            get => _weightsCompareValid;
            set
            {
                if (_weightsCompareValid == value) return;
                _weightsCompareValid = value;
                NotifyPropertyChanged(string.Empty, nameof(WeightsCompareValid));
            }
        }

        public bool GainPositive
        {
            get => _gainPositive;
            set
            {
                if (_gainPositive == value) return;
                _gainPositive = value;
                NotifyPropertyChanged(string.Empty, nameof(GainPositive));
            }
        }

        /// <summary>
        /// DeltaWValidScaleRes, DeltaWValidCompare and DeltaWValidSign are three separate flags
        /// that callers set independently; none is combined with another here.
        /// </summary>
        public bool DeltaWValidScaleRes
        {
            get => _deltaWValidScaleRes;
            set
            {
                if (_deltaWValidScaleRes == value) return;
                _deltaWValidScaleRes = value;
                NotifyPropertyChanged(string.Empty, nameof(DeltaWValidScaleRes));
            }
        }

        public bool DeltaWValidCompare
        {
            get => _deltaWValidCompare;
            set
            {
                if (_deltaWValidCompare == value) return;
                _deltaWValidCompare = value;
                NotifyPropertyChanged(string.Empty, nameof(DeltaWValidCompare));
            }
        }

        public bool DeltaWValidSign
        {
            get => _deltaWValidSign;
            set
            {
                if (_deltaWValidSign == value) return;
                _deltaWValidSign = value;
                NotifyPropertyChanged(string.Empty, nameof(DeltaWValidSign));
            }
        }
    }
}
