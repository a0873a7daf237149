using Common.Business.Models;

namespace Common.Business.Interfaces.Models
{
    /// <summary>
    /// Load cell calibration results for every cartridge and for the waste container.
    /// </summary>
    public interface ILoadCellCalibrationWizardResult
    {
        /// <summary>
        /// Gets or sets the cartridges calib results.
        /// </summary>
        /// <value>
        /// The cartridges calib results.
        /// </value>
        CartridgeLoadCellCalibrationResult[] CartridgesCalibResults { get; set; }

        /// <summary>
        /// Gets or sets the waste calib result.
        /// </summary>
        /// <value>
        /// The waste calib result.
        /// </value>
        LoadCellCalibrationResult WasteCalibResult { get; set; }

        /// <summary>
        /// Indicates if we have a licenese for Tissue material
        /// </summary>
        bool IsTissueLicensed { get; set; }
    }
}
