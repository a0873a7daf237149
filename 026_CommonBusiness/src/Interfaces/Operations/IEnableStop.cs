namespace Common.Business.Interfaces.Operations;

/// <summary>
/// Identifies the EnableStop step.
/// </summary>
public interface IEnableStop
{
}
