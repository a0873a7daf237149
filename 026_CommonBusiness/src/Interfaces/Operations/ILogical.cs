namespace Common.Business.Interfaces.Operations;

/// <summary>
/// Identifies the logical (flow-control) steps.
/// </summary>
public interface ILogical
{
}
