namespace Common.Hardware
{
    /// <summary>
    /// Cartridge status field of the board's cartridge report; firmware without the field counts
    /// as Unknown (0).
    /// </summary>
    public enum CartridgeStatus
    {
        Unknown,
        Removed
    }
}
