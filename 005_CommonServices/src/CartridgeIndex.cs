/*
 * Indexes cartridges 0 to 11, with two sentinels taken from ActiveCartridgeInChannel so the values
 * carry over between the two enums by cast.
 */
namespace Common.Services
{
    public enum CartridgeIndex
    {
        CartridgeIndex0 = 0,
        CartridgeIndex1,
        CartridgeIndex2,
        CartridgeIndex3,
        CartridgeIndex4,
        CartridgeIndex5,
        CartridgeIndex6,
        CartridgeIndex7,
        CartridgeIndex8,
        CartridgeIndex9,
        CartridgeIndex10,
        CartridgeIndex11,
        /// <summary>
        /// None is -2 and Unknown is -1, the values of ActiveCartridgeInChannel's None and
        /// Undetermined.
        /// </summary>
        None = (int)ActiveCartridgeInChannel.None,
        Unknown = (int)ActiveCartridgeInChannel.Undetermined
    }
}
