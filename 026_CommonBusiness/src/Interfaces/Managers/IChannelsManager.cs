/*
 * Declares a channel view: an IsInMrw flag and the active cartridge index for a given channel.
 */
namespace Common.Business.Interfaces.Managers;

public interface IChannelsManager
{
    bool IsInMrw { get; }
    int GetActiveCartridgeIndex(int channel);
}
