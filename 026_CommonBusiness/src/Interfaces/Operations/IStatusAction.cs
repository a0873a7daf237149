namespace Common.Business.Interfaces.Operations;

/// <summary>
/// Identifies the StatusAction step.
/// </summary>
public interface IStatusAction
{
}
