namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Settings of a primitive that disables one motion axis.
    /// </summary>
    public interface IDisableAxisPrimitiveConfiguration : IPrimitiveConfiguration
    {
    }
}
