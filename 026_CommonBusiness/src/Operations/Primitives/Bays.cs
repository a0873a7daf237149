using Common.Services;

namespace Common.Business.Operations.Primitives
{
    /// <summary>
    /// Tray bay value of a channel whose active cartridge is not selected.
    /// </summary>
    public enum AllTrayBays
    {
        NoneSelected = (int)ActiveCartridgeInChannel.None
    }

    /// <summary>
    /// Core bay value of a channel that holds no cartridge.
    /// </summary>
    public enum AllCoreBays
    {
        NoCartridge = (int)ActiveCartridgeInChannel.NoCartridge
    }
}
