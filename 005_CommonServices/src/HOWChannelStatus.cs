namespace Common.Services
{
    /// <summary>
    /// Enum of HOWChannelStatus
    /// </summary>
    public enum HOWChannelStatus
    {
        /// <summary>
        /// The values from NoAdjustmentRequired through AdjustmentRequired are the pass results.
        /// </summary>
        NoAdjustmentRequired,    // Pass. No excess chage was needed
        OnlyMinorChange,        // Pass. The change made in the setpoint was small
        AdjustmentRequired,     // Pass. An excess charge is requierd
        /// <summary>
        /// FailedToCalibrate and the values from SupportTimeout onward describe failures.
        /// </summary>
        FailedToCalibrate,      // Calibration failed
        Calibrated,             // At all times, after starting the calibriation process
        SupportTimeout,         // Support weight is insufficient
        TooManyMissingNozzles,  // Too many missing nozzles to properly calibrate is recognized
        ExceedLimits,           // No excess charge or setpoint adjustment made within a max iteration count
        InvalidWeight,          // Invalid drop weight was measured while not in measurement phase
        WeightInconsistent,     // Limited iterations to stabilize drop weight
        /// <summary>
        /// Values are implicit, so adding a member anywhere other than the end renumbers the ones
        /// after it.
        /// </summary>
        WeightTooLow,
        GainInconsistent,
        InvalidLayerHeight,      // No change in drop weight between 2 layrr thickness at the last phase of tuning iterations 
        Breakdown,
        BreakdownOut,
        Bypass,
        CheckDosage,
        ConstantOperate,
        Fabrecirculating,
        Failed,
        Fault,
        FileTapping,
        HeadInitializeState,
        Heating,
        Invalid,
        IsCalibrated,
        MagnetRemoved,
        Mask2Name,
        MaxCalibrationIteration,
        MaxPurgeAllowedReached,
        MissingNozzles,
        MissingNozzlesMaxExceeded,
        NotCalibrated,
        NotSet,
        Off,
        OnlyMajorChange,
        OverMaxGain,
        OverMaxMissingNozzles,
        Standby,
        VppTweakCalibrated,
        WeightTooLowForMissingNozzles
    }
}
