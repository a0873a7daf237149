using Common.Services;

namespace Common.Business.Interfaces.Models
{
    /// <summary>
    /// Calibration result for one head in one iteration, giving voltage, target weight, gain and
    /// channel status.
    /// </summary>
    public interface IHowCalibrationResult
    {
        /// <summary>
        /// Gets or sets the index of the head.
        /// </summary>
        /// <value>
        /// The index of the head.
        /// </value>
        int HeadIndex { get; set; }

        /// <summary>
        /// Gets or sets the calibrated voltage.
        /// </summary>
        /// <value>
        /// The calibrated voltage.
        /// </value>
        float CalibratedVoltage { get; set; }

        /// <summary>
        /// Gets or sets the target weight.
        /// </summary>
        /// <value>
        /// The target weight.
        /// </value>
        float TargetWeight { get; set; }

        /// <summary>
        /// Gets or sets the gain.
        /// </summary>
        /// <value>
        /// The gain.
        /// </value>
        float Gain { get; set; }

        /// <summary>
        /// Gets or sets the HOW channel status.
        /// </summary>
        /// <value>
        /// The HOW channel status.
        /// </value>
        HOWChannelStatus Status { get; set; }

        /// <summary>
        /// Gets or sets the index of the iteration.
        /// </summary>
        /// <value>
        /// The index of the iteration.
        /// </value>
        int IterationIndex { get; set; }
    }
}
