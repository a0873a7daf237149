/*
 * Async cartridge calibration primitive, with a flag to also calibrate level sensors.
 */
using Common.Business.Interfaces.Operations;

namespace Common.Business.Interfaces.Configuration.Primitives
{
    public interface ICalibrateCartridgeConfiguration : IAsyncPrimitiveConfiguration
    {
        bool CalibrateLevelSensors { get; set; }
    }
}
