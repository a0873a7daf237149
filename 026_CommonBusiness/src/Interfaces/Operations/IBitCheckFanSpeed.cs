namespace Common.Business.Interfaces.Operations;

/// <summary>
/// Identifies the BitCheckFanSpeed step.
/// </summary>
public interface IBitCheckFanSpeed
{
}
