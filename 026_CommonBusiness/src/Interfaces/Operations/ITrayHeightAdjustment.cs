/*
 * The tray height wizard stage, the measured model height and the platter position.
 */
namespace Common.Business.Interfaces.Operations;

public interface ITrayHeightAdjustment
{
    public TrayHeightAdjustmentWizardStage WizardStage { get; }

    public float MeasuredModelHeight { get; }
    public int PlatterPosition { get; }
}
