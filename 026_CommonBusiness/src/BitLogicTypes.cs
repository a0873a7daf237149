/*
 * Enumerates the built-in test checks, each with a Description text for display.
 */
using System.ComponentModel;

namespace Common.Business
{
    public enum BitLogicTypes
    {
        /// <summary>
        /// Values follow declaration order, so TestStatusElements is 0 and CheckFansParameters is
        /// 7, and inserting a member renumbers every later one.
        /// </summary>
        [Description("Test status elements")] TestStatusElements,
        [Description("Set Pass status")] SetPassStatus,
        [Description("Set Fail status")] SetFailStatus,
        [Description("Check FW Parameters")] CheckFwParameters,
        [Description("Check Validity of DB Parameters")] CheckDbParametersValidity,
        [Description("Check Calibration Parameters Values")] CheckCalibrationParametersValues,
        [Description("Check Level Sensors")] CheckLevelSensorsInRange,
        [Description("Check Fans Parameters")] CheckFansParameters,
    }
}
