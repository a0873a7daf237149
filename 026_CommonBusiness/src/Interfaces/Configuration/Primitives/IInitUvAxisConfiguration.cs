namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Settings of the init UV axis primitive.
    /// </summary>
    public interface IInitUvAxisConfiguration : IInitAxisPrimitiveConfiguration
    {
    }
}
