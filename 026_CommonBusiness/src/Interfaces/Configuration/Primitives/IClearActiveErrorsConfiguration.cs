namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Settings of the clear active errors primitive.
    /// </summary>
    public interface IClearActiveErrorsConfiguration : IAsyncPrimitiveConfiguration
    {
    }
}
