namespace Common.Business.Interfaces.Operations;

/// <summary>
/// Identifies the ReadWritePositionCompensation step.
/// </summary>
public interface IReadWritePositionCompensation
{
}
