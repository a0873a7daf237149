namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Settings of the post print UV scanning primitive.
    /// </summary>
    public interface IPostPrintUvScanningConfiguration : IAsyncPrimitiveConfiguration
    {
    }
}
