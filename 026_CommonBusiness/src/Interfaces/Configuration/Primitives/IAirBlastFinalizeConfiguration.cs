namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Settings of the air blast finalize primitive.
    /// </summary>
    public interface IAirBlastFinalizeConfiguration : IAsyncPrimitiveConfiguration
    {
    }
}
