using System;

namespace Common.Services
{
    /// <summary>
    /// Represents tag status, It's a bitwise enum, so we can transmit all tag states in one bitwise field.
    /// </summary>
    [Flags]
    public enum CartridgeTagStatus
    {
        /// <summary>
        /// No member is zero, so a value of 0 means that no tag state bit is set.
        /// </summary>
        Missing = 0x0001,
        Invalid = 0x0002,
        Empty = 0x0004,
        /// <summary>
        /// Authenticated is its own bit and may be set together with the other states.
        /// </summary>
        Authenticated = 0x0008,
    }
}
