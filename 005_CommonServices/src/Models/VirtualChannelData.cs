/*
 * Ties a virtual channel id to its printing-together groups, exposed through IVirtualChannelData.
 */
using Common.Services.Interfaces;
using Newtonsoft.Json;

namespace Common.Services.Models
{
    public class VirtualChannelData : IVirtualChannelData
    {
        #region IVirtualChannelData Implementation

        public int VirtualChannelId { get; set; }

        public IPrintingTogetherGroup[] PrintingTogetherGroups { get; set; }

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Leaves the id at 0 and the group array null.
        /// </summary>
        public VirtualChannelData()
        {
        }

        public VirtualChannelData(int virtualChannelId, IPrintingTogetherGroup[] printingTogetherGroups)
        {
            VirtualChannelId = virtualChannelId;
            // Keeps the caller's array itself, not a copy.
            PrintingTogetherGroups = printingTogetherGroups;
        }

        #endregion
    }
}
