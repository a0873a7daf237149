namespace Common.Business.Interfaces.Operations;

/// <summary>
/// Identifies the BlockFloodSensorCalibration step.
/// </summary>
public interface IBlockFloodSensorCalibration
{
}
