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
        B = 0x6,
        HEAD_R = 0x7,
        PLATTER_Z = 0x8,
        Platter = 0x9,
        PlatterLinear = 0xa,
        Platter_Z = 0xb,
        Primary = 0xc,
        PrintHead = 0xd,
        Printhead = 0xe,
        R = 0xf,
        ROLLER = 0x10,
        RollerLinear = 0x11,
        RollerTheta = 0x12,
        Rotation = 0x13,
        SERVICE_STATION = 0x14,
        SS = 0x15,
        Secondary = 0x16,
        THETA = 0x17,
        Theta = 0x18,
        ThetaDegrees = 0x19,
        Tilt = 0x1a,
        U = 0x1b,
        UV_R = 0x1c,
        Uv = 0x1d,
        Y = 0x1e,
        Z = 0x1f,
        gantryy = 0x20,
        itop = 0x21,
        Tz = 0x22
    }
}
