namespace Common.Business.Interfaces.Operations;

/// <summary>
/// Identifies the LoopFromList step.
/// </summary>
public interface ILoopFromList
{
}
