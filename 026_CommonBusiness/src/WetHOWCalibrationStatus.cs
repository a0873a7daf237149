/*
 * Result of a WetHOW calibration, with Ok as the zero default.
 */
namespace Common.Business
{
    public enum WetHOWCalibrationStatus
    {
        Ok,
        Warning,
        Failed,
        FactoryCal,
        OptimizationCompleted,
        HowInaccurateClean
    }
}
