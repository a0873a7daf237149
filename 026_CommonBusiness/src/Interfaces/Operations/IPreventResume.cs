namespace Common.Business.Interfaces.Operations;

/// <summary>
/// Identifies the PreventResume step.
/// </summary>
public interface IPreventResume
{
}
