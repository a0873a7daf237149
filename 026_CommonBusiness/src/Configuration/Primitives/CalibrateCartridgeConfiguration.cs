using System;
using Common.Business.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;
using Common.Hardware.Configuration;

using Common.Business.Interfaces.Operations;

namespace Common.Business.Configuration.Primitives
{
    /// <summary>
    /// Cartridge calibration step. The default leaves Timeout at zero and level sensor calibration
    /// off.
    /// </summary>
    public sealed class CalibrateCartridgeConfiguration : OperationConfiguration, ICalibrateCartridgeConfiguration
    {
        private static readonly Version Version = new Version(1, 0);

        public CalibrateCartridgeConfiguration() : base(Version, OperationPrimitive.CalibrateCartridge.ToString(), 1, -1)
        {
            Primitive = OperationPrimitive.CalibrateCartridge;
        }
        
        /// <summary>
        /// Neither the timeout nor the flag is checked here.
        /// </summary>
        public CalibrateCartridgeConfiguration(string alias, int index, int nextIndex, TimeSpan timeout, bool calibrateLevelSensors)
            : base(Version, alias, index, nextIndex)
        {
            Primitive = OperationPrimitive.CalibrateCartridge;
            Timeout = timeout;
            CalibrateLevelSensors = calibrateLevelSensors;
        }
        
        /// <summary>
        /// This property(in ms) will be the max interval of time to wait for Calibration operation to complete.        
        /// </summary>
        public TimeSpan Timeout { get; set; }

        /// <summary>
        /// This property will be used to get or set level sensors calibration eanble/ or disable.
        /// </summary>
        public bool CalibrateLevelSensors { get; set; }
    }
}
