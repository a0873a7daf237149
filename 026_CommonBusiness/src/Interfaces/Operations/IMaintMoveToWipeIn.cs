namespace Common.Business.Interfaces.Operations;

/// <summary>
/// Identifies the MaintMoveToWipeIn step.
/// </summary>
public interface IMaintMoveToWipeIn
{
}
