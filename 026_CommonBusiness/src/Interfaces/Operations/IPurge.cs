namespace Common.Business.Interfaces.Operations;

/// <summary>
/// Identifies the Purge step.
/// </summary>
public interface IPurge
{
}
