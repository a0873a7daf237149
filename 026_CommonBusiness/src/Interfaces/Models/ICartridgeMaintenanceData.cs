using Common.Services.Interfaces;

namespace Common.Business.Interfaces.Models
{
    /// <summary>
    /// Maintenance record that wraps the cartridge info.
    /// </summary>
    public interface ICartridgeMaintenanceData
    {
        /// <summary>
        /// Cartridge info object. Contains data like: last time we connected the cartridge, has this cartridge connected states etc.
        /// </summary>
        ICartridgeInfo CartridgeInfo { get; set; }
    }
}
