using System;

namespace Common.Services
{
  
    /// <summary>
    /// Bit flags for restrictions; None (0) means no bit is set.
    /// </summary>
    [Flags]
    public enum Restrictions
    {
        None = 0,
        PowerCycle = 1 << 0,
        MAINBOARD_IS_MB2_OR_MB1_NO_VERSION = 1 << 1
    }
}
