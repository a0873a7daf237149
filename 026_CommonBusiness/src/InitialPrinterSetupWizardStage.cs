/*
 * Outcomes of the initial printer setup wizard, valued 0 to 2; the three names after them are
 * aliases without the Stage prefixes.
 */
namespace Common.Business
{
    public enum InitialPrinterSetupWizardStage
    {
        Stage_1_VacuumSensorsCalibrationFailed,
        Stage_2_HeadFillingCalibrationFailed,
        Stage_3_AllSucceeded,
        VacuumSensorsCalibrationFailed = Stage_1_VacuumSensorsCalibrationFailed,
        HeadFillingCalibrationFailed = Stage_2_HeadFillingCalibrationFailed,
        AllSucceded = Stage_3_AllSucceeded
    }
}
