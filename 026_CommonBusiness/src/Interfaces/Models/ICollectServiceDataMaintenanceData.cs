using Common.Business.Models;

namespace Common.Business.Interfaces.Models
{
    /// <summary>
    /// Stores the result of the collect service data wizard.
    /// </summary>
    public interface ICollectServiceDataMaintenanceData
    {
        /// <summary>
        /// Gets or sets the collect service data wizard result.
        /// </summary>
        /// <value>
        /// The collect service data wizard result.
        /// </value>
        CollectServiceDataWizardResult CollectServiceDataWizardResult { get; set; }
    }
}
