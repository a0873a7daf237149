namespace Common.Services
{
    /// <summary>
    /// Machine types
    /// </summary>
    public enum MachineType
    {
        /// <summary>
        /// The values in MachineType do not match MachineTypeFw; for example, Arbel is 0 here and
        /// 0x01 there, so conversion must map the names.
        /// </summary>
        None = -1,
        Arbel = 0,
        Solvato = 1,
        Solvato4KG = 2,
        Unrecognizable =  3
    }

    /// <summary>
    /// Machine type as hex, for fw purpose
    /// </summary>
    public enum MachineTypeFw
    {
        /// <summary>
        /// The value 0x00 means that the type is unsupported.
        /// </summary>
        Unsupported = 0x00,
        Arbel = 0x01,
        Solvato = 0x02,
        Solvato4K = 0x03,
    }


}
