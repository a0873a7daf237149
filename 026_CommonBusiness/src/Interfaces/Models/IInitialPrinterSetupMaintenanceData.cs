using Common.Business.Models;

namespace Common.Business.Interfaces.Models
{
    /// <summary>
    /// Stores the result of the initial printer setup wizard.
    /// </summary>
    public interface IInitialPrinterSetupMaintenanceData
    {
        /// <summary>
        /// Gets or sets the initial printer setup wizard result.
        /// </summary>
        /// <value>
        /// The initial printer setup wizard result.
        /// </value>
        InitialPrinterSetupWizardResult InitialPrinterSetupWizardResult { get; set; }
    }
}
