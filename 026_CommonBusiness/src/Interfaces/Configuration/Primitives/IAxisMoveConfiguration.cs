namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Settings of a primitive that drives an axis to a position at a speed.
    /// </summary>
    public interface IAxisMoveConfiguration : IAsyncPrimitiveConfiguration
    {
        int Speed { get; set; }
        float Position { get; set; }
        bool PositionFromParameter { get; set; }
    }
}
