using System;
using Common.Business;
using Common.Business.Interfaces.Models;
using Common.Services;

namespace Common.CommandClient.Interfaces
{
    /// <summary>
    /// Cartridges and materials of the back end's material manager, kept current.
    /// </summary>
    public interface IMaterialManagerAdapter
    {
        int CartridgeCount { get; }
        ActiveCartridgeInChannel[] ActiveCartridge { get; }
        event EventHandler<CartridgeChangedEventArgs> CartridgeChanged;
        event EventHandler<ChannelBayBoolEventArgs> ActiveCartridgeChanged;
        bool SimulatedApiWrapper { get; }
        IMaterial GetMaterialForChannel(int cartridge);
        void UpdateCompatibleMaterials();
    }
}
