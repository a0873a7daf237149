using System;

using Common.Business.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;
using Common.Business.Interfaces.Operations;

namespace Common.Business.Configuration.Primitives
{
    /// <summary>
    /// The concrete class that implements the "BIT Block Flood Sensor Calibration Configuration Primitive" in the Crux Service Interface
    /// </summary>
    public sealed class BlockFloodSensorCalibrationConfiguration : OperationConfiguration, IBlockFloodSensorCalibrationConfiguration, IBlockFloodSensorCalibration
    {
        /// <summary>
        /// Calibrates the block flood sensor. Timeout is not checked, so a zero value is valid.
        /// </summary>
        private static readonly Version Version = new Version(1, 0);

        /// <summary>
        /// Creates a default configuration object
        /// </summary>
        public BlockFloodSensorCalibrationConfiguration()
            : base(Version, OperationPrimitive.BlockFloodSensorCalibration.ToString(), 1, -1)
        {
            Primitive = OperationPrimitive.BlockFloodSensorCalibration;
        }

        /// <summary>
        /// Creates a configuration object for the primitive
        /// </summary>
        /// <param name="alias">The name of the primitive</param>
        /// <param name="index">The current operation index</param>
        /// <param name="nextOperationIndex">The next operation index</param>   
        /// <param name="timeout">The amount of time that should be the timeout</param>
        public BlockFloodSensorCalibrationConfiguration(string alias, int index, int nextOperationIndex, TimeSpan timeout)
            : base(Version, alias, index, nextOperationIndex)
        {
            Primitive = OperationPrimitive.BlockFloodSensorCalibration;
            Timeout = timeout;
        }

        /// <summary>
        /// This property (in ms) will be the max interval of time to wait for BlockFloodSensorCalibration operation to complete.
        /// </summary>
        public TimeSpan Timeout { get; set; }
    }
}
