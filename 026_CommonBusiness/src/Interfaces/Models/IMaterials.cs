using Common.Business.Models;

namespace Common.Business.Interfaces.Models
{
    /// <summary>
    /// Every material together with its cartridge info.
    /// </summary>
    public interface IMaterials
    {
        /// <summary>
        /// Materials including cartridge info
        /// </summary>
        IMaterial[] Materials { get; }
    }
}
