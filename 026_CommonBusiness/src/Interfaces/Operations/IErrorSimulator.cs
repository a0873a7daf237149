namespace Common.Business.Interfaces.Operations;

/// <summary>
/// Identifies the ErrorSimulator step.
/// </summary>
public interface IErrorSimulator
{
}
