using System;

namespace Common.Services
{
    /// <summary>
    /// Represents error levels in cartridge.
    /// The order of values is important:
    /// Status is set according to error with _the lowest value_ (among the ones that apply).
    /// </summary>
    [Flags]
    public enum ChannelErrorStatus : long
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
        Overcurrent = 1L << 16,
        JhTempNotInRange = 1L << 17,
        HeadEepromError = 1L << 18,
        LowVoltage = 1L << 19,
        HighVoltage = 1L << 20,
        FwUpgradeInterrupted = 1L << 21,
        HeadResistorInvalid = 1L << 22,
        HeadNotDetected = 1L << 23,
        HeadBrokenDown = 1L << 24,
        FireTimeout = 1L << 25,
        DriverFpgaCrc = 1L << 26,
        JetDisabled = 1L << 27,
        PulseFlowFault = 1L << 28,
        JhCompensationInvalid = 1L << 29,
        JhWakeupFailed = 1L << 30,
        UnknownError = 1L << 31,
        None = NoError,
        NoCartridgesMount = Missing,
        Warning = AlmostEmpty,
    }
}
