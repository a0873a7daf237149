namespace Common.Business.Interfaces.Configuration.Logical
{
    /// <summary>
    /// Settings of the recover print job step.
    /// </summary>
    public interface IRecoverPrintJobConfiguration : IPromptToContinueConfiguration
    {
    }
}
