namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Settings of the move theta axis primitive.
    /// </summary>
    public interface IMoveThetaAxisConfiguration : IAxisMoveConfiguration
    {
    }
}
