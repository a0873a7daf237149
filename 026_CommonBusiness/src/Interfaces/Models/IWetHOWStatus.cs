/*
 * Declares a change-notifying status record for the wet HOW process. It holds a scale error, the
 * current channel status, flags summarizing all channels, several max-count-exceeded limits, and
 * weight and delta-W validity checks. Every member is settable, so any holder can both read and
 * update it.
 */
using System.ComponentModel;
using Common.Services;

namespace Common.Business.Interfaces.Models;

public interface IWetHOWStatus : INotifyPropertyChanged
{
    public bool PatternTestPreCalibration { get; set; }
    public ScaleErrors ScaleError { get; set; }
    public HOWChannelStatus CurrentChannelStatus { get; set; }
    public bool AnyChannelStatusInvalid { get; set; }
    public bool AllChannelsCalibrated { get; set; }

    public bool PrintPatternTestMaxCountExceeded { get; set; }
    public bool ConnectScaleMaxCountExceeded { get; set; }

    public bool FireAllCounterMaxCountExceeded { get; set; }

    public bool PurgeGainCounterMaxCountExceeded { get; set; }

    public bool PurgeVn4Vn5CounterMaxCountExceeded { get; set; }

    public bool CalibrationIterationMaxExceeded { get; set; }

    public bool BathWeightValid { get; set; }
    public bool WeightMeasurementBiggerThanNoiseLevel { get; set; }
    public bool WeightsCompareValid { get; set; }
    public bool GainPositive { get; set; }
    public bool DeltaWValidScaleRes { get; set; }
    public bool DeltaWValidCompare { get; set; }
    public bool DeltaWValidSign { get; set; }
    /// <summary>
    /// A counter rather than a flag; its range and reset point are left to implementers.
    /// </summary>
    public int NoiseRetryCounter { get; set; }
}
