using System.ComponentModel;
using Common.Services;

namespace Common.Business.Interfaces.Models
{
    /// <summary>
    /// Working state of the wet HOW calibration. It holds per-head arrays of weights, voltages and
    /// gains, plus counters for each step. Changes are reported through PropertyChanged.
    /// </summary>
    public interface IWetHOWData : INotifyPropertyChanged
    {
        /// <summary>
        /// Determines whether this instance [has valid calibration meter].
        /// </summary>
        /// <returns></returns>
        WetHOWCalibrationStatus CalibrationStatus { get; set; }

        /// <summary>
        /// Gets or sets the channel status.
        /// </summary>
        /// <value>
        /// The channel status.
        /// </value>
        HOWChannelStatus[] ChannelStatus { get; set; }

        /// <summary>
        /// Gets or sets the print pattern test counter.
        /// </summary>
        /// <value>
        /// The print pattern test counter.
        /// </value>
        int PrintPatternTestCount { get; set; }

        /// <summary>
        /// Gets or sets the pattern test counter per head.
        /// </summary>
        /// <value>
        /// The pattern test counter per head.
        /// </value>
        int[] PatternTestTweakCount { get; set; }

        /// <summary>
        /// Gets or sets the connect scale counter.
        /// </summary>
        /// <value>
        /// The connect scale counter.
        /// </value>
        int ConnectScaleCount { get; set; }

        /// <summary>
        /// Gets or sets the fire all counter.
        /// </summary>
        /// <value>
        /// The fire all counter.
        /// </value>
        int FireAllCounter { get; set; }

        /// <summary>
        /// Gets or sets the purge gain counter.
        /// </summary>
        /// <value>
        /// The purge gain counter.
        /// </value>
        int PurgeGainCounter { get; set; }

        /// <summary>
        /// Gets or sets the purge vn4 vn5 counter.
        /// </summary>
        /// <value>
        /// The purge vn4 vn5 counter.
        /// </value>
        int PurgeVn4Vn5Counter { get; set; }

        /// <summary>
        /// Gets or sets the missing nozzles.
        /// </summary>
        /// <value>
        /// The missing nozzles.
        /// </value>
        int[] MissingNozzles { get; set; }

        /// <summary>
        /// Gets or sets the current channel.
        /// </summary>
        /// <value>
        /// The current channel.
        /// </value>
        int CurrentChannel { get; set; }

        /// <summary>
        /// Gets or sets the current iteration.
        /// </summary>
        /// <value>
        /// The current iteration.
        /// </value>
        int CurrentIteration { get; set; }

        /// <summary>
        /// Gets or sets the total accumulated weight.
        /// </summary>
        /// <value>
        /// The total accumulated weight.
        /// </value>
        float TotalAccumulatedWeight { get; set; }


        /// <summary>
        /// Gets or sets the weight measurement.
        /// </summary>
        /// <value>
        /// The weight measurement.
        /// </value>
        float[,] WeightMeasurement { get; set; }

        /// <summary>
        /// Gets or sets the weight measurement index.
        /// </summary>
        /// <value>
        /// The weight measurement index.
        /// </value>
        int WeightMeasurementIndex { get; set; }

        /// <summary>
        /// Gets or sets the weight sum.
        /// </summary>
        /// <value>
        /// The weight sum.
        /// </value>
        float[] WeightSum { get; set; }

        /// <summary>
        /// Gets or sets the weight sum n1.
        /// </summary>
        /// <value>
        /// The weight sum n1.
        /// </value>
        float[] WeightSum_N1 { get; set; }
        /// <summary>
        /// Gets or sets the weight sum n2.
        /// </summary>
        /// <value>
        /// The weight sum n2.
        /// </value>
        float[] WeightSum_N2 { get; set; }
        /// <summary>
        /// Gets or sets the weight sum n3.
        /// </summary>
        /// <value>
        /// The weight sum n3.
        /// </value>
        float[] WeightSum_N3 { get; set; }
        /// <summary>
        /// Gets or sets the weight sum n4.
        /// </summary>
        /// <value>
        /// The weight sum n4.
        /// </value>
        float[] WeightSum_N4 { get; set; }
        /// <summary>
        /// Gets or sets the weight sum n5.
        /// </summary>
        /// <value>
        /// The weight sum n5.
        /// </value>
        float[] WeightSum_N5 { get; set; }

        /// <summary>
        /// Gets or sets the target weight.
        /// </summary>
        /// <value>
        /// The target weight.
        /// </value>
        float[] TargetWeight { get; set; }

        /// <summary>
        /// Gets or sets the gain.
        /// </summary>
        /// <value>
        /// The gain.
        /// </value>
        float[] Gain { get; set; }

        /// <summary>
        /// Gets or sets the last used gain.
        /// </summary>
        /// <value>
        /// The last used gain.
        /// </value>
        float[] LastUsedGain { get; set; }

        /// <summary>
        /// Gets or sets the weight maximum vpp.
        /// </summary>
        /// <value>
        /// The weight maximum vpp.
        /// </value>
        float[] WeightMaxVpp { get; set; }

        /// <summary>
        /// Gets or sets the height of the layer gross.
        /// </summary>
        /// <value>
        /// The height of the layer gross.
        /// </value>
        float[] LayerHeightGross { get; set; }

        /// <summary>
        /// Gets or sets the height of the layer net.
        /// </summary>
        /// <value>
        /// The height of the layer net.
        /// </value>
        float[] LayerHeightNet { get; set; }

        /// <summary>
        /// Gets or sets the initial Vpp.
        /// </summary>
        /// <value>
        /// The initial Vpp.
        /// </value>
        float[] InitialVpp { get; set; }

        /// <summary>
        /// Gets or sets the vpp after pattern test tweak.
        /// </summary>
        /// <value>
        /// The vpp after pattern test tweak.
        /// </value>
        float[] VppAfterPatternTestTweak { get; set; }

        /// <summary>
        /// Gets or sets the vpp backup.
        /// </summary>
        /// <value>
        /// The vpp backup.
        /// </value>
        float[] VppBackup { get; set; }

        /// <summary>
        /// Gets or sets the v_n1.
        /// </summary>
        /// <value>
        /// The v_n1.
        /// </value>
        float[] V_N1 { get; set; }
        /// <summary>
        /// Gets or sets the v_n2.
        /// </summary>
        /// <value>
        /// The v_n2.
        /// </value>
        float[] V_N2 { get; set; }
        /// <summary>
        /// Gets or sets the v_n3.
        /// </summary>
        /// <value>
        /// The v_n3.
        /// </value>
        float[] V_N3 { get; set; }
        /// <summary>
        /// Gets or sets the v_n4.
        /// </summary>
        /// <value>
        /// The v_n4.
        /// </value>
        float[] V_N4 { get; set; }
        /// <summary>
        /// Gets or sets the v_n5.
        /// </summary>
        /// <value>
        /// The v_n5.
        /// </value>
        float[] V_N5 { get; set; }

        /// <summary>
        /// Gets or sets the delta w_n3.
        /// </summary>
        /// <value>
        /// The delta w_n3.
        /// </value>
        float[] DeltaW_N3 { get; set; }
        /// <summary>
        /// Gets or sets the delta w_n4.
        /// </summary>
        /// <value>
        /// The delta w_n4.
        /// </value>
        float[] DeltaW_N4 { get; set; }
        /// <summary>
        /// Gets or sets the delta w_n4_ prev.
        /// </summary>
        /// <value>
        /// The delta w_n4_ prev.
        /// </value>
        float[] DeltaW_N4_Prev { get; set; }
        /// <summary>
        /// Gets or sets the delta w_n5.
        /// </summary>
        /// <value>
        /// The delta w_n5.
        /// </value>
        float[] DeltaW_N5 { get; set; }
        /// <summary>
        /// Gets or sets the delta w_n5_ prev.
        /// </summary>
        /// <value>
        /// The delta w_n5_ prev.
        /// </value>
        float[] DeltaW_N5_Prev { get; set; }
    }
}
