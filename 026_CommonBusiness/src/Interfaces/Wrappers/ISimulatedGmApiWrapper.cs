using Jaldetia.Common.Utilities.Interfaces;

namespace Common.Business.Interfaces.Wrappers
{
    /// <summary>
    /// ISimulatedGmApiWrapper is the Singleton which provide the simulated access to the GM API object
    /// </summary>
    public interface ISimulatedGmApiWrapper : IGmApiWrapper, IInitializable
    {
        #region Properties

        /// <summary>
        /// Gets array of GM information per cartridge
        /// </summary>
        ICartridgeGmInfo[] GmCartridges { get; }

        /// <summary>
        /// Gets cartridge count
        /// </summary>
        int GetCartridgeCount { get; }

        #endregion
    }
}
