namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Settings of the cancel on theta stall primitive.
    /// </summary>
    public interface ICancelOnThetaStallConfiguration : IAxisMoveConfiguration
    {
        int MaxThetaStalls { get; set; }
    }
}
