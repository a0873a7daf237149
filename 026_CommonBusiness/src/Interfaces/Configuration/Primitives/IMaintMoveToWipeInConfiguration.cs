namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Settings of the maintenance move to wipe in primitive.
    /// </summary>
    public interface IMaintMoveToWipeInConfiguration : IAsyncPrimitiveConfiguration
    {
    }
}
