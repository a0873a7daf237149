/*
 * Primitive whose only setting is its load-cell calibration wizard stage.
 */
namespace Common.Business.Interfaces.Configuration.Primitives
{
    public interface ILoadCellCalibrationConfiguration : IPrimitiveConfiguration
    {
        LoadCellCalibWizardStage WizardStage { get; set; }
    }
}
