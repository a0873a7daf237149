namespace Common.Business.Interfaces.Operations;

/// <summary>
/// Identifies the TimerOperation step.
/// </summary>
public interface ITimerOperation
{
}
