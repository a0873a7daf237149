namespace Common.Business.Interfaces.Operations;

/// <summary>
/// Identifies the PressureCalibration step.
/// </summary>
public interface IPressureCalibration
{
}
