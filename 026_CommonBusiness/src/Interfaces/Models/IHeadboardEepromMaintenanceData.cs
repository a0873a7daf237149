using Common.Hardware.Interfaces.Resources;

namespace Common.Business.Interfaces.Models
{
    /// <summary>
    /// Maintenance record that wraps the head board EEPROM info.
    /// </summary>
    public interface IHeadboardEepromMaintenanceData
    {
        /// <summary>
        /// Info holds by the driver of the DNA headboard.
        /// </summary>
        IHeadboardInfoResource HeadboardInfo { get; set; }
    }
}
