namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Settings of the move platter axis primitive.
    /// </summary>
    public interface IMovePlatterAxisConfiguration : IAxisMoveConfiguration
    {
    }
}
