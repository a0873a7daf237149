namespace Common.Business.Interfaces.Operations;

/// <summary>
/// Identifies the IsParameterValid step.
/// </summary>
public interface IIsParameterValid
{
}
