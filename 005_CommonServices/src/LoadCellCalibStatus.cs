namespace Common.Services
{
    public enum LoadCellCalibStatus
    {
        /// <summary>
        /// None is zero, meaning no calibration result.
        /// </summary>
        None = 0,       // LoadCellCalibration is none
        Succeeded,      // LoadCellCalibration succeeded
        Failed,          // LoadCellCalibration failed
        CalibrationFailed,
        CalibrationSuccessful,
        NotDone,
        NotStarted,
        NotTested,
        Ok,
        Passed,
        Success,
        Uncalibrated
    }
}
