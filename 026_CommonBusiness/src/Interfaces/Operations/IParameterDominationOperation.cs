namespace Common.Business.Interfaces.Operations;

/// <summary>
/// Identifies the ParameterDominationOperation step.
/// </summary>
public interface IParameterDominationOperation
{
}
