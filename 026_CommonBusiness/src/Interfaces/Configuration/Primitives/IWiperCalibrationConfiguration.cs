using Common.Business.Interfaces.Configuration.Operation;
using Common.Hardware.Interfaces.Configuration;

namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Settings for a wiper calibration stage, holding both the stage and the operator's chosen
    /// value. The value is only meaningful for the stage stored alongside it.
    /// </summary>
    public interface IWiperCalibrationConfiguration : IPrimitiveConfiguration
    {
        /// <summary>
        /// Gets or sets the value of the current Wiper calibration stage that is being executed.
        /// </summary>
        public WiperCalibrationStage WiperCalibrationStage { get; set; }

        /// <summary>
        /// Gets or sets the value of the current calibration chosen by the operator
        /// </summary>
        public int Value { get; set; }
    }
}
