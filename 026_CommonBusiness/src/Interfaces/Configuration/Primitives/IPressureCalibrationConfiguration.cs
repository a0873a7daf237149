namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Settings of the pressure calibration primitive.
    /// </summary>
    public interface IPressureCalibrationConfiguration : IAsyncPrimitiveConfiguration
    {
    }
}
