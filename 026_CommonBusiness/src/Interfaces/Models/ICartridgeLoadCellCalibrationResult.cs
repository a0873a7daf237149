using Common.Business.Models;

namespace Common.Business.Interfaces.Models
{
    /// <summary>
    /// Load cell calibration result for the cartridge number held in Cartridge.
    /// </summary>
    public interface ICartridgeLoadCellCalibrationResult
    {
        /// <summary>
        /// Gets or sets the cartridge.
        /// </summary>
        /// <value>
        /// The cartridge.
        /// </value>
        int Cartridge { get; set; }

        /// <summary>
        /// Gets or sets the result.
        /// </summary>
        /// <value>
        /// The result.
        /// </value>
        LoadCellCalibrationResult Result { get; set; }
    }
}
