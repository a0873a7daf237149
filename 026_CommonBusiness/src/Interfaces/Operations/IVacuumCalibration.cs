namespace Common.Business.Interfaces.Operations;

/// <summary>
/// Identifies the VacuumCalibration step.
/// </summary>
public interface IVacuumCalibration
{
}
