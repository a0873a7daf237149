namespace Common.Business.Interfaces.Operations;

/// <summary>
/// Identifies the ParameterAction step.
/// </summary>
public interface IParameterAction
{
}
