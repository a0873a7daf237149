namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Settings of the disable UV axis primitive.
    /// </summary>
    public interface IDisableUvAxisConfiguration : IDisableAxisPrimitiveConfiguration
    {
    }
}
