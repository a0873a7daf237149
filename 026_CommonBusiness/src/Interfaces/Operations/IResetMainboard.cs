namespace Common.Business.Interfaces.Operations;

/// <summary>
/// Identifies the ResetMainboard step.
/// </summary>
public interface IResetMainboard
{
}
