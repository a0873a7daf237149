namespace Common.Business.Interfaces.Operations;

/// <summary>
/// Identifies the PrimitiveDuration step.
/// </summary>
public interface IPrimitiveDuration
{
}
