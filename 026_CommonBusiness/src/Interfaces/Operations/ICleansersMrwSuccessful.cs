namespace Common.Business.Interfaces.Operations;

/// <summary>
/// Identifies the CleansersMrwSuccessful step.
/// </summary>
public interface ICleansersMrwSuccessful
{
}
