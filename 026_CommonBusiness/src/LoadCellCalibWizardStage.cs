/*
 * Load cell calibration wizard stages, Stage_1 to Stage_5 valued 0 to 4, then Finalize at 5. The
 * unprefixed names after Finalize are aliases, so Calculate equals Stage_5_Calculate (4) and
 * Finalizing equals Finalize.
 */
namespace Common.Business
{
    public enum LoadCellCalibWizardStage
    {
        Stage_1_SelectItemsBeforeRemovingFromLoadCell,
        Stage_2_TakeMeasurementsWhenLoadCellEmpty,
        Stage_3_SelectItemsBeforeFullCartridgesPlacement,
        Stage_4_TakeMeasurementsWhenLoadCellFull,
        Stage_5_Calculate,
        Finalize,
        SelectItemsBeforeRemovingFromLoadCell = Stage_1_SelectItemsBeforeRemovingFromLoadCell,
        TakeMeasurementsWhenLoadCellEmpty = Stage_2_TakeMeasurementsWhenLoadCellEmpty,
        SelectItemsBeforeFullCartridgesPlacement = Stage_3_SelectItemsBeforeFullCartridgesPlacement,
        TakeMeasurementsWhenLoadCellFull = Stage_4_TakeMeasurementsWhenLoadCellFull,
        Calculate = Stage_5_Calculate,
        Finalizing = Finalize
    }
}
