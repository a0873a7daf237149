using Common.Business.Models;

namespace Common.Business.Interfaces.Models
{
    /// <summary>
    /// Tray Height Adjustment Maintenance Data.
    /// </summary>
    public interface ITrayHeightAdjustmentMaintenanceData
    {
        /// <summary>
        /// Gets or sets the tray height adjustment wizard data.
        /// </summary>
        /// <value>
        /// The tray height adjustment wizard data.
        /// </value>
        TrayHeightAdjustmentWizardData TrayHeightAdjustmentWizardData { get; set; }
    }
}
