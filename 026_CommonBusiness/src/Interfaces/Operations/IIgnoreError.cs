namespace Common.Business.Interfaces.Operations;

/// <summary>
/// Identifies the IgnoreError step.
/// </summary>
public interface IIgnoreError
{
}
