/*
 * Exposes an array of IChannelBase channel records.
 */
namespace Common.Services.Interfaces
{
    public interface IChannelsForQt
    {
        IChannelBase[] Channels { get; }
    }
}
