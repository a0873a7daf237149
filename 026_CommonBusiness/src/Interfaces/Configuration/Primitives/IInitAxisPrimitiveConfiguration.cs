namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Settings of a primitive that starts up one axis.
    /// </summary>
    public interface IInitAxisPrimitiveConfiguration : IAsyncPrimitiveConfiguration
    {
    }
}
