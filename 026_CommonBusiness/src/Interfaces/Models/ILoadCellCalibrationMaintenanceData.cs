using Common.Business.Models;

namespace Common.Business.Interfaces.Models
{
    /// <summary>
    /// Stores the result of the load cell calibration wizard.
    /// </summary>
    public interface ILoadCellCalibrationMaintenanceData
    {
        /// <summary>
        /// Gets or sets the load cell calibration wizard result.
        /// </summary>
        /// <value>
        /// The load cell calibration wizard result.
        /// </value>
        LoadCellCalibrationWizardResult LoadCellCalibrationWizardResult { get; set; }
    }
}
