/*
 * Eight ordered load cell calibration checkpoints; each value is one less than its Stage_ number,
 * so Stage_8_IsFinishedSuccessfully is 7.
 */
namespace Common.Business
{
    public enum IsLoadCellCalibEnabledToContinueStage
    {
        Stage_1_RemovingCartridgesFromLoadCell,
        Stage_2_FullCartridgesPlacement,
        Stage_3_IsWasteLoadCellSelected,
        Stage_4_PutTwoFullCartridgesOnWasteLoadCell,
        Stage_5_IsAnyItemSelected,
        Stage_6_IsCalibrationFailed,
        Stage_7_IsResetOnTimeCounterNeeded,
        Stage_8_IsFinishedSuccessfully
    }
}
