/*
 * Calibration entity with exactly the columns inherited from CalibrationBase.
 */
namespace Common.DataAccess.Entities
{
    public class Calibration : CalibrationBase
    {
    }
}
