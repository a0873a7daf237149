namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Settings of the disable service station axis primitive.
    /// </summary>
    public interface IDisableServiceStationAxisConfiguration : IDisableAxisPrimitiveConfiguration
    {
    }
}
