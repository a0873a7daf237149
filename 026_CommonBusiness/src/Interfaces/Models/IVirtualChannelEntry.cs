namespace Common.Business.Interfaces.Models
{
    /// <summary>
    /// Virtual Channel Entry Interface
    /// </summary>
    public interface IVirtualChannelEntry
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
        /// Clone Entry
        /// </summary>
        public IVirtualChannelEntry CloneEntry();
    }
}
