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
        NotStarted,
        /// <summary>
        /// Other files' names for the results above: the wizard sets NotTested on a selected item
        /// until its calculation sets Ok or Failed; the wizard's checks, the managers and the
        /// editors read the others.
        /// </summary>
        NotTested = None,
        NotDone = None,
        Uncalibrated = None,
        Ok = Succeeded,
        CalibrationSuccessful = Succeeded,
        Passed = Succeeded,
        Success = Succeeded,
        CalibrationFailed = Failed
    }
}
