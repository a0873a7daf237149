/*
 * Tray height adjustment wizard stages numbered 0 to 12; the four _ZStartCalibration members, 9 to
 * 12, repeat earlier stage names with that suffix.
 */
namespace Common.Business
{
    public enum TrayHeightAdjustmentWizardStage
    {
        Initialize,
        EnterMeasuredModelHeight,
        FixPlatterPosition,
        SuccessfullyFinished,
        ReturnOriginalPlatterPosition,
        UpdateJobNextSliceZAxis,
        UpdateStartZPlatterPosition,
        AddOneStepUpForPlatterPosition,
        ReInitialize,
        Initialize_ZStartCalibration,
        AddOneStepUpForPlatterPosition_ZStartCalibration,
        ReturnOriginalPlatterPosition_ZStartCalibration,
        UpdateStartZPlatterPosition_ZStartCalibration
    }
}
