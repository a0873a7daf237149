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
        Primary = 0xc,
        Secondary = 0x16,
        gantryy = 0x20,
        itop = 0x21,
        Tz = 0x22,
        /// <summary>
        /// Other names the code uses for the axes above (the firmware names them platter_z,
        /// printhead_r, uv_r, roller, platter_theta and service_station).
        /// </summary>
        Z = PlatterZ,
        Platter = PlatterZ,
        Platter_Z = PlatterZ,
        PLATTER_Z = PlatterZ,
        R = PrintheadR,
        Printhead = PrintheadR,
        PrintHead = PrintheadR,
        HEAD_R = PrintheadR,
        Y = PrintheadR,
        Uv = UvR,
        UV_R = UvR,
        U = UvR,
        ROLLER = Roller,
        B = Roller,
        Theta = PlatterTheta,
        THETA = PlatterTheta,
        ThetaDegrees = PlatterTheta,
        SERVICE_STATION = ServiceStation,
        SS = ServiceStation,
        // The service screen's (022 ViewModelFactory builds them, ServiceViewModel reads them).
        PlatterLinear = PlatterZ,
        RollerLinear = ServiceStation,
        Tilt = PlatterTheta,
        RollerTheta = Roller,
        Rotation = Roller
    }
}
