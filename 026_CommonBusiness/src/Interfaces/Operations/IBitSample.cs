namespace Common.Business.Interfaces.Operations;

/// <summary>
/// Identifies the BitSample step.
/// </summary>
public interface IBitSample
{
}
