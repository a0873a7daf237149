/*
 * A second entity type that shares CalibrationBase's columns and adds nothing.
 */
namespace Common.DataAccess.Entities
{
    public class CalibrationCache : CalibrationBase
    {
    }
}
