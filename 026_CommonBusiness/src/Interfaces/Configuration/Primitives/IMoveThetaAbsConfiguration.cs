namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Settings of the move theta abs primitive.
    /// </summary>
    public interface IMoveThetaAbsConfiguration : IAsyncPrimitiveConfiguration
    {
        int SpeedMicroRps { get; }
        int DelayMs { get; }
    }
}
