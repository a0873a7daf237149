namespace Common.Business.Interfaces.Operations;

/// <summary>
/// Identifies the WiperCalibration step.
/// </summary>
public interface IWiperCalibration
{
}
