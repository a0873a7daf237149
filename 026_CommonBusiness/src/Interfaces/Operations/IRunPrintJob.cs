namespace Common.Business.Interfaces.Operations;

/// <summary>
/// Identifies the RunPrintJob step.
/// </summary>
public interface IRunPrintJob
{
}
