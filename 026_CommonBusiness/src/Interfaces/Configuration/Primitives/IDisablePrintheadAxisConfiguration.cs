namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Settings of the disable printhead axis primitive.
    /// </summary>
    public interface IDisablePrintheadAxisConfiguration : IDisableAxisPrimitiveConfiguration
    {
    }
}
