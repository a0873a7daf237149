namespace Common.Business.Interfaces.Operations;

/// <summary>
/// Identifies the CheckMissingNozzles step.
/// </summary>
public interface ICheckMissingNozzles
{
}
