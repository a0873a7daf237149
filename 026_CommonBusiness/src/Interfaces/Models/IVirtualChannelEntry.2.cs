namespace Common.Business.Interfaces.Models
{
    /// <summary>
    /// Entry for one virtual channel. CloneEntry returns a copy so the configuration can be edited
    /// without touching the entry in use.
    /// </summary>
    public interface IVirtualChannelEntry
    {
        /// <summary>
        /// Virtual channel information
        /// </summary>
        IVirtualChannelInfo VirtualChannelInfo { get; set; }

        /// <summary>
        /// Index the active printing together group belongs to in the printing together groups array
        /// </summary>
        int ActivePrintingTogetherGroupIndex { get; set; }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns>
        /// A copy of this instance
        /// </returns>
        IVirtualChannelEntry CloneEntry();
    }
}
