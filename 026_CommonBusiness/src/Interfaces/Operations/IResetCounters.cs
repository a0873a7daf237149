namespace Common.Business.Interfaces.Operations;

/// <summary>
/// Identifies the ResetCounters step.
/// </summary>
public interface IResetCounters
{
}
