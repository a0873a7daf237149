namespace Common.Business.Interfaces.Operations;

/// <summary>
/// Identifies the PromptYesNo step.
/// </summary>
public interface IPromptYesNo
{
}
