/*
 * Reports the wizard stage of the check on whether load cell calibration may continue.
 */
namespace Common.Business.Interfaces.Operations;

public interface IIsLoadCellCalibrationEnabledToContinue
{
    public IsLoadCellCalibEnabledToContinueStage WizardStage { get; }
}
