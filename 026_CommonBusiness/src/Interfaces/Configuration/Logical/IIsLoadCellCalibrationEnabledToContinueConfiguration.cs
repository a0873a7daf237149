/*
 * Conditional operation tied to a load-cell calibration wizard stage, given by the settable stage
 * value.
 */
using Common.Business.Interfaces.Configuration.Operation;

namespace Common.Business.Interfaces.Configuration.Logical
{
    public interface IIsLoadCellCalibrationEnabledToContinueConfiguration : IConditionalConfiguration
    {
        IsLoadCellCalibEnabledToContinueStage WizardStage { get; set; }
    }
}
