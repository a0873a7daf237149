/*
 * Exposes per-channel waste volumes and sets one channel's volume by its index.
 */
namespace Common.Business.Interfaces.Models
{
    public interface IWasteChannelVolumeMonitor
    {
        double [] ChannelVolume { get; }

        void UpdateWasteChannelVolume(int channel, double channelVolume);
    }
}
