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
        /// <summary>
        /// Other files' names for the two sentinels, which the material manager and the board set
        /// for a channel with no active cartridge: every reader tests a pair of them.
        /// </summary>
        Missing = None,
        NoCartridge = None,
        Unused = None,
        NONE = None,
        Emulator = None,
        NoCartridgesFound = None,
        MixClick = None,
        NotFound = None,
        UnknownMaterial = Undetermined,
        UnusedUnlicensed = Undetermined,
        Manual = Undetermined,
        IRRELEVANT = Undetermined,
        NoInformation = Undetermined,
        ContainerError = Undetermined,
        BadMaterialNumber = Undetermined,
        ReadError = Undetermined
    }
}
