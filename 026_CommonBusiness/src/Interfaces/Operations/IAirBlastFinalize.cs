namespace Common.Business.Interfaces.Operations;

/// <summary>
/// Identifies the AirBlastFinalize step.
/// </summary>
public interface IAirBlastFinalize
{
}
