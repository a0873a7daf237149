namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Settings of the disable platter axis primitive.
    /// </summary>
    public interface IDisablePlatterAxisConfiguration : IDisableAxisPrimitiveConfiguration
    {
    }
}
