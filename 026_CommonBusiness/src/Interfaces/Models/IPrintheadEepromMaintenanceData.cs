using Common.Hardware.Interfaces.Resources;

namespace Common.Business.Interfaces.Models
{
    /// <summary>
    /// Maintenance record that wraps the printhead EEPROM info.
    /// </summary>
    public interface IPrintheadEepromMaintenanceData
    {
        /// <summary>
        /// Info holds by the driver of the print head.
        /// </summary>
        IPrintheadInfoResource PrintheadInfo { get; set; }
    }
}
