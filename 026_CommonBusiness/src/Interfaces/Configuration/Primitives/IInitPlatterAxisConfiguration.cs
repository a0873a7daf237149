namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Settings of the init platter axis primitive.
    /// </summary>
    public interface IInitPlatterAxisConfiguration : IInitAxisPrimitiveConfiguration
    {
    }
}
