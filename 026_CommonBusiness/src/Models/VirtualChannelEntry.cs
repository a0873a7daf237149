using Common.Business.Interfaces.Models;

namespace Common.Business.Models
{
    /// <summary>
    /// Virtual Channel Entry
    /// </summary>
    public class VirtualChannelEntry : IVirtualChannelEntry
    {
        /// <summary>
        /// Virtual Channel Info
        /// </summary>
        public IVirtualChannelInfo VirtualChannelInfo { get; set; }

        /// <summary>
        /// Active Printing Together Group Index
        /// </summary>
        public int ActivePrintingTogetherGroupIndex { get; set; }

        /// <summary>
        /// Virtual Channel Entry
        /// </summary>
        /// <param name="virtualChannelInfo">Virtual Channel Info</param>
        /// <param name="activePrintingTogetherGroupIndex">Active Printing Together Group Index</param>
        public VirtualChannelEntry(IVirtualChannelInfo virtualChannelInfo, int activePrintingTogetherGroupIndex)
        {
            // The info is stored by reference; a separate copy of the groups only comes from
            // CloneEntry.
            VirtualChannelInfo = virtualChannelInfo;
            ActivePrintingTogetherGroupIndex = activePrintingTogetherGroupIndex;
        }

        /// <summary>
        /// Clone Entry
        /// </summary>
        public IVirtualChannelEntry CloneEntry()
        {
            // Building a new VirtualChannelInfo copies every group, so later changes to this
            // entry's groups do not reach the snapshot compared against in
            // IsVirtualChannelChanged.
            return new VirtualChannelEntry(new VirtualChannelInfo(VirtualChannelInfo.PrintingTogetherGroups, VirtualChannelInfo.IsSupport),
                ActivePrintingTogetherGroupIndex);
        }
    }
}
