namespace Common.Business.Interfaces.Configuration.Operation
{
    /// <summary>
    /// Settings of a wizard sequence.
    /// </summary>
    public interface IWizardSequenceConfiguration : IOperationSequenceConfiguration
    {
    }
}
