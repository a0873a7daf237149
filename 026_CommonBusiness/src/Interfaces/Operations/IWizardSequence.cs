namespace Common.Business.Interfaces.Operations;

/// <summary>
/// Operation sequence of the wizard type.
/// </summary>
public interface IWizardSequence : IOperationSequence
{
}
