namespace Common.Business.Interfaces.Operations;

/// <summary>
/// Identifies the CaptureCurrentHeaterTemperature step.
/// </summary>
public interface ICaptureCurrentHeaterTemperature
{
}
