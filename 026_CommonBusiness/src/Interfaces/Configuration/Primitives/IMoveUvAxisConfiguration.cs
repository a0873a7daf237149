namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Settings of the move UV axis primitive.
    /// </summary>
    public interface IMoveUvAxisConfiguration : IAxisMoveConfiguration
    {
    }
}
