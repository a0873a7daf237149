namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Settings of the block flood sensor calibration primitive.
    /// </summary>
    public interface IBlockFloodSensorCalibrationConfiguration : IAsyncPrimitiveConfiguration
    {
    }
}
