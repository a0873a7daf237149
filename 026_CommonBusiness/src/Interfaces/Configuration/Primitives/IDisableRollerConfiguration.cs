namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Settings of the disable roller primitive.
    /// </summary>
    public interface IDisableRollerConfiguration : IDisableAxisPrimitiveConfiguration
    {
    }
}
