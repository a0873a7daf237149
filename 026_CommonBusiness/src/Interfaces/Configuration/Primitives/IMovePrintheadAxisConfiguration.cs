namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Settings of the move printhead axis primitive.
    /// </summary>
    public interface IMovePrintheadAxisConfiguration : IAxisMoveConfiguration
    {
    }
}
