using System;

namespace Common.Services
{
    /// <summary>
    /// Represents error levels in cartridge.
    /// The order of values is important:
    /// Status is set according to error with _the lowest value_ (among the ones that apply).
    /// </summary>
    [Flags]
    public enum ChannelErrorStatus
    {
        /// <summary>
        /// As in CartridgeErrorStatus, the lowest set bit decides the status, and NoError must be
        /// tested by equality.
        /// </summary>
        NoError = 0x0000,
        AlmostEmpty = 0x0001,                       // A2D is lower than threshold for almost empty (higher than empty).
        AlmostExpired = 0x0002,                     // Within 2 weeks.
        /// <summary>
        /// Forbidden sits much lower here than in CartridgeErrorStatus, so it outranks everything
        /// except AlmostEmpty and AlmostExpired.
        /// </summary>
        Forbidden = 0x0004,                         // This update device operation not allowed for this cartridge.
        Mismatch = 0x0008,                          // Tag weight is within range, but different in +/- 100 grams from A2D value.
        Conflict = 0x0010,                          // Load cell's A2D is above the A2D expected from full (minus tolerance) - Modify only with Tag weight in AreLevelsLowerThanExpected
        LoadCellAccuracy = 0x0020,                  // Load cell's A2D is above the A2D expected from empty, and below A2D threshold for almost empty.
        Empty = 0x0040,                             // Tag weight is within +/- 100 grams from A2D empty value.
        Expired = 0x0080,                           // Today past end of expiration date.
        Unlicensed = 0x0100,                        // Not authorised for use with current combination of printer + software.
        Invalid = 0x0200,                           // Tag is invalid (not human-readable) and no load cell is installed.
        /// <summary>
        /// NotCalibrated and LoadCellDisconnected sit near the top here, the reverse of their low
        /// place in CartridgeErrorStatus.
        /// </summary>
        NotCalibrated = 0x0400,                     // Load cell's A2D is inconsistent with tag's weight.
        Missing = 0x0800,                           // Tag is missing and Load cell is off-scale.
        Leak = 0x1000,                              // Cartridge leaks. Set by camera.
        Block = 0x2000,                             // Cartridge is blocked. Set by camera.
        Disabled = 0x4000,                          // Cartridge disabled due to filling timeout.
        /// <summary>
        /// Converting to or from CartridgeErrorStatus must map the flags by name, because the same
        /// numeric value means a different error in each enum.
        /// </summary>
        LoadCellDisconnected = 0x8000,              // Load cell's A2D is off-scale.
    }
}
