namespace Common.Business.Interfaces.Operations;

/// <summary>
/// Identifies the RecoverPrintJob step.
/// </summary>
public interface IRecoverPrintJob
{
}
