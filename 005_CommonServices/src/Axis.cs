namespace Common.Services
{
    /// <summary>
    /// list of axis names
    /// </summary>
    public enum Axis : int
    {
        /// <summary>
        /// Explicit hex values are kept so that the numbers stay fixed.
        /// </summary>
        PlatterZ = 0x00,           // Renamed from Z
        PrintheadR = 0x01,         // Renamed from R
        UvR = 0x02,                // Renamed from UV
        Roller = 0x03,
        PlatterTheta = 0x04,       // Renamed from Theta
        /// <summary>
        /// New axes should take the next free value rather than reusing one.
        /// </summary>
        ServiceStation = 0x05,
    }
}
