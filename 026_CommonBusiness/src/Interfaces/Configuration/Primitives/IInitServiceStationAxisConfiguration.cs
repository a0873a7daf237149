namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Settings of the init service station axis primitive.
    /// </summary>
    public interface IInitServiceStationAxisConfiguration : IInitAxisPrimitiveConfiguration
    {
    }
}
