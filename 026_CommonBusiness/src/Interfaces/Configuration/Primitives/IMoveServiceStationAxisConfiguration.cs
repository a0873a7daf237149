namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Settings of the move service station axis primitive.
    /// </summary>
    public interface IMoveServiceStationAxisConfiguration : IAxisMoveConfiguration
    {
    }
}
