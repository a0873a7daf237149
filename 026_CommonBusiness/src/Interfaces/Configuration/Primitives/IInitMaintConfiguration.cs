namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Settings of the init maintenance primitive.
    /// </summary>
    public interface IInitMaintConfiguration : IAsyncPrimitiveConfiguration
    {
    }
}
