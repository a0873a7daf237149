namespace Common.Business.Interfaces.Configuration.Logical
{
    /// <summary>
    /// Settings of the recover wizard step.
    /// </summary>
    public interface IRecoverWizardConfiguration : IPromptToContinueConfiguration
    {
    }
}
