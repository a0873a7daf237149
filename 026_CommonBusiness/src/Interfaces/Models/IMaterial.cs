using System.ComponentModel;
using Common.Business.Interfaces.Configuration;
using Common.Services.Interfaces;

namespace Common.Business.Interfaces.Models
{
    /// <summary>
    /// A material, made of its cartridge info and its configuration. Changes are reported through
    /// PropertyChanged.
    /// </summary>
    public interface IMaterial : INotifyPropertyChanged
    {
        /// <summary>
        /// The Cartridge information
        /// </summary>
        ICartridgeInfo CartridgeInfo { get; set; }

        /// <summary>
        /// The Material configuration
        /// </summary>
        IMaterialConfiguration Configuration { get; set; }
    }
}
