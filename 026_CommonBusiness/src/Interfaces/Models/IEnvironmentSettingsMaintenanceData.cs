using Common.Business.Models;

namespace Common.Business.Interfaces.Models
{
    /// <summary>
    /// Stores the result of the environment settings wizard.
    /// </summary>
    public interface IEnvironmentSettingsMaintenanceData
    {
        /// <summary>
        /// Gets or sets the result.
        /// </summary>
        /// <value>
        /// The result.
        /// </value>
        EnvironmentSettingsResult EnvironmentSettingsResult { get; set; }
    }
}
