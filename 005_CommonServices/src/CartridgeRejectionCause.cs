using System;

namespace Common.Services
{
    /// <summary>
    /// Represents why the load cell did not accept the cartridge.
    /// </summary>
    [Flags]
    public enum CartridgeRejectionCause
    {
        /// <summary>
        /// None is zero so that it can mean that no cause bit is set.
        /// </summary>
        None = 0,
        /// <summary>
        /// Each cause is its own bit, so one value can carry several causes.
        /// </summary>
        Disabled = 0x0001,
        Unexpected = 0x0002,
        Insufficient = 0x0004,
    }
}
