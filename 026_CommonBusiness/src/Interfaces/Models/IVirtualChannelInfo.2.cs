using Common.Services.Interfaces;

namespace Common.Business.Interfaces.Models
{
    /// <summary>
    /// The printing together groups of a virtual channel, and whether the channel is for support
    /// material.
    /// </summary>
    public interface IVirtualChannelInfo
    {
        /// <summary>
        /// Printing together group related to this virtual channel
        /// </summary>
        IPrintingTogetherGroup[] PrintingTogetherGroups { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is support.
        /// </summary>
        bool IsSupport { get; set; }
    }
}
