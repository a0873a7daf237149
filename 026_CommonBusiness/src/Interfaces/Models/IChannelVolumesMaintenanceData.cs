namespace Common.Business.Interfaces.Models
{
    /// <summary>
    /// Maintenance record of per-channel volumes, indexed by channel.
    /// </summary>
    public interface IChannelVolumesMaintenanceData
    {
        /// <summary>
        /// Gets or sets the channel volumes (in milliliters).
        /// </summary>
        /// <value>
        /// The channel volumes.
        /// </value>
        float[] ChannelVolumes { get; set; }
    }
}
