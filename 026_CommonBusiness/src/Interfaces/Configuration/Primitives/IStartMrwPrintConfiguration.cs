namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Settings of the start MRW print primitive.
    /// </summary>
    public interface IStartMrwPrintConfiguration : IRunPrintJobConfiguration
    {
    }
}
