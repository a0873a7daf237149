namespace Common.Business.Interfaces.Operations;

/// <summary>
/// Identifies the RaiseErrorOperation step.
/// </summary>
public interface IRaiseErrorOperation
{
}
