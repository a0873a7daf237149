namespace Common.Business.Interfaces.Configuration.Logical
{
    /// <summary>
    /// Settings of the is wet waste enabled step.
    /// </summary>
    public interface IIsWetWasteEnabledConfiguration : IConditionalConfiguration
    {
    }
}
