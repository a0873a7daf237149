using Common.Services;

namespace Common.Business.Interfaces.Models
{
    /// <summary>
    /// Status of each of the three steps of the initial printer setup wizard.
    /// </summary>
    public interface IInitialPrinterSetupWizardResult
    {
        /// <summary>
        /// Gets or sets the vacuum sensors calibration result.
        /// </summary>
        /// <value>
        /// The vacuum sensors calibration result.
        /// </value>
        InitialPrinterSetupWizardStatus VacuumSensorsCalibrationResult { get; set; }

        /// <summary>
        /// Gets or sets the head filling calibration result.
        /// </summary>
        /// <value>
        /// The head filling calibration result.
        /// </value>
        InitialPrinterSetupWizardStatus HeadFillingCalibrationResult { get; set; }

        /// <summary>
        /// Gets or sets the print head serial numbers save result.
        /// </summary>
        /// <value>
        /// The print head serial numbers save result.
        /// </value>
        InitialPrinterSetupWizardStatus PrintHeadSerialNumbersSaveResult { get; set; }
    }
}
