namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Settings of the vacuum calibration primitive.
    /// </summary>
    public interface IVacuumCalibrationConfiguration : IAsyncPrimitiveConfiguration
    {
    }
}
