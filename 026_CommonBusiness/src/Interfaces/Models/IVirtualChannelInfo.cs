using Common.Services;
using Common.Services.Interfaces;

namespace Common.Business.Interfaces.Models
{
    /// <summary>
    /// Virtual Channel Info Interface
    /// </summary>
    public interface IVirtualChannelInfo
    {
        /// <summary>
        /// Printing Together Groups
        /// </summary>
        public IPrintingTogetherGroup[] PrintingTogetherGroups { get; set; }
        
        /// <summary>
        /// Flag - indicates whether this is a support virtual channel
        /// </summary>
        public bool IsSupport { get; set; }
    }
}
