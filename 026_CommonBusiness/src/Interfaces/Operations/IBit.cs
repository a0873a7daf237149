namespace Common.Business.Interfaces.Operations;

/// <summary>
/// Identifies the Bit step.
/// </summary>
public interface IBit
{
}
