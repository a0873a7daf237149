namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Settings of the cancel on theta encoder error primitive.
    /// </summary>
    public interface ICancelOnThetaEncoderErrorConfiguration : IAxisMoveConfiguration
    {
        int MaxThetaEncoderErrors { get; set; }
    }
}
