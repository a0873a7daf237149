namespace Common.Business.Interfaces.Operations;

/// <summary>
/// Identifies the RecoverWizard step.
/// </summary>
public interface IRecoverWizard
{
}
