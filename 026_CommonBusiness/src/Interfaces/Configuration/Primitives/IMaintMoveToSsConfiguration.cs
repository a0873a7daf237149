namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Settings of the maintenance move to SS primitive.
    /// </summary>
    public interface IMaintMoveToSsConfiguration : IAsyncPrimitiveConfiguration
    {
    }
}
