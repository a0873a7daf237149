namespace Common.Business.Interfaces.Operations;

/// <summary>
/// Identifies the CancelAllJobs step.
/// </summary>
public interface ICancelAllJobs
{
}
