namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Settings of the disable platter theta primitive.
    /// </summary>
    public interface IDisablePlatterThetaConfiguration : IDisableAxisPrimitiveConfiguration
    {
    }
}
