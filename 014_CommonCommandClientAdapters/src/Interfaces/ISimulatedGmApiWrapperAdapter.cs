using Common.Business.Interfaces.Wrappers;

namespace Common.CommandClient.Interfaces
{
    /// <summary>
    /// Cartridge data of the back end's simulated genuine-material API.
    /// </summary>
    public interface ISimulatedGmApiWrapperAdapter
    {
        ICartridgeGmInfo[] GmCartridges { get; }
    }
}
