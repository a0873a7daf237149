/*
 * Reports the current wizard stage of load cell calibration.
 */
namespace Common.Business.Interfaces.Operations;

public interface ILoadCellCalibration
{
    public LoadCellCalibWizardStage WizardStage { get; }
}
