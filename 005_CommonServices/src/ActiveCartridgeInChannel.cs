namespace Common.Services
{
    /// <summary>
    /// Represents active cartridge index inside a given channel
    /// </summary>
    public enum ActiveCartridgeInChannel
    {
        /// <summary>
        /// Negative sentinels sit below zero so that CartridgeIndex0 and upward keep the same
        /// numbers as CartridgeIndex.
        /// </summary>
        None = -2,
        Undetermined = -1,
        /// <summary>
        /// CartridgeIndex0 through CartridgeIndex11 must stay in step with CartridgeIndex, which
        /// uses the same numbers 0 to 11.
        /// </summary>
        CartridgeIndex0,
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
        BadMaterialNumber,
        ContainerError,
        Emulator,
        IRRELEVANT,
        Manual,
        MixClick,
        NoCartridgesFound,
        NoInformation,
        NotFound,
        ReadError,
        UnknownMaterial,
        UnusedUnlicensed,
        Missing = None,
        NoCartridge = None,
        Unused = None,
        NONE = None
    }
}
