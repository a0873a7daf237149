namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Settings of the heaters on max temp primitive.
    /// </summary>
    public interface IHeatersOnMaxTempConfiguration : IPrimitiveConfiguration
    {
    }
}
