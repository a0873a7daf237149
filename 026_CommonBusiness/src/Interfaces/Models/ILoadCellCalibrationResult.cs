using Common.Services;

namespace Common.Business.Interfaces.Models
{
    /// <summary>
    /// Load cell calibration result. The mask packs the errors as bits in a uint, so more than one
    /// error can be set at once.
    /// </summary>
    public interface ILoadCellCalibrationResult
    {
        /// <summary>
        /// Gets or sets the status.
        /// </summary>
        /// <value>
        /// The status.
        /// </value>
        LoadCellCalibStatus Status { get; set; }

        /// <summary>
        /// Gets or sets the load cell calib errors mask.
        /// </summary>
        /// <value>
        /// The load cell calib errors mask.
        /// </value>
        uint LoadCellCalibErrorsMask { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is item selected in wizard.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is item selected in wizard; otherwise, <c>false</c>.
        /// </value>
        bool IsItemSelectedInWizard { get; set; }
    }
}
