/*
 * Wiper calibration stages from Init (0); Initialize aliases Init.
 */
namespace Common.Business
{
    public enum WiperCalibrationStage
    {
        Init,
        Decrease,
        Increase,
        Validate,
        Restore,
        Initialize = Init
    }
}
