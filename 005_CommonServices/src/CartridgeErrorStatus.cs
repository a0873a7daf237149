using System;

namespace Common.Services
{
    /// <summary>
    /// Represents error levels in cartridge.
    /// The order of values is important:
    /// Status is set according to error with _the lowest value_ (among the ones that apply).
    /// Sending a log alerts requires reversed order.
    /// </summary>
    [Flags]
    public enum CartridgeErrorStatus : long
    {
        /// <summary>
        /// NoError is zero, so it can only be tested by equality, because HasFlag(NoError) is
        /// always true.
        /// </summary>
        NoError = 0x0000,
        /// <summary>
        /// The first sixteen members are single bits from 0x0001 to 0x8000; every member can be
        /// combined.
        /// </summary>
        AlmostEmpty = 0x0001,                       // A2D is lower than threshold for almost empty (higher than empty).
        /// <summary>
        /// A lower value means a lower bit, so, for example, AlmostEmpty (0x0001) wins over Missing
        /// (0x1000) when both are set.
        /// </summary>
        AlmostExpired = 0x0002,                     // Within 2 weeks.
        LoadCellDisconnected = 0x0004,              // Load cell's A2D is off-scale.
        NotCalibrated = 0x0008,                     // Load cell's A2D is inconsistent with tag's weight.
        Mismatch = 0x0010,                          // Tag weight is within range, but different in +/- 100 grams from A2D value.
        Conflict = 0x0020,                          // Load cell's A2D is above the A2D expected from full (minus tolerance) - Modify only with Tag weight in AreLevelsLowerThanExpected
        LoadCellAccuracy = 0x0040,                  // Load cell's A2D is above the A2D expected from empty, and below A2D threshold for almost empty.
        Empty = 0x0080,                             // Tag weight is within +/- 100 grams from A2D empty value.
        /// <summary>
        /// The bit order differs from ChannelErrorStatus: NotCalibrated is 0x0008 here and 0x0400
        /// there, so the numbers cannot be cast from one enum to the other.
        /// </summary>
        Expired = 0x0100,                           // Today past end of expiration date.
        Unlicensed = 0x0200,                        // Not authorised for use with current combination of printer + software.
        Invalid = 0x0400,                           // Tag is invalid (not human-readable) and no load cell is installed.
        Forbidden = 0x0800,                         // This update device operation not allowed for this cartridge.
        /// <summary>
        /// Moving a member to a new bit changes which error the status reports and the order in
        /// which alerts are logged.
        /// </summary>
        Missing = 0x1000,                           // Tag is missing and Load cell is off-scale.
        Leak = 0x2000,                              // Cartridge leaks. Set by camera.
        Block = 0x4000,                             // Cartridge is blocked. Set by camera.
        Disabled = 0x8000,                          // Cartridge disabled due to filling timeout (currently internal use only)
        UnknownMaterial = 1L << 16,
        MaterialNotSame = 1L << 17,
        Suspicious = 1L << 18,
        InvalidLeftoverWeight = 1L << 19,
        MaterialLoadCellCalibrated = 1L << 20,
        Overcurrent = 1L << 21,
        JhTempNotInRange = 1L << 22,
        HeadEepromError = 1L << 23,
        LowVoltage = 1L << 24,
        HighVoltage = 1L << 25,
        FwUpgradeInterrupted = 1L << 26,
        HeadResistorInvalid = 1L << 27,
        HeadNotDetected = 1L << 28,
        HeadBrokenDown = 1L << 29,
        FireTimeout = 1L << 30,
        DriverFpgaCrc = 1L << 31,
        JetDisabled = 1L << 32,
        PulseFlowFault = 1L << 33,
        JhCompensationInvalid = 1L << 34,
        JhWakeupFailed = 1L << 35,
        UnknownError = 1L << 36,
        None = NoError,
        CARTRIDGE_OK = NoError,
        LowWeightMaterial = AlmostEmpty,
        LevelCellDisconnected = LoadCellDisconnected,
        CalibrationDataInvalid = NotCalibrated,
        LoadCellNotCalibrated = NotCalibrated,
        DeviationIsIllegal = Mismatch,
        CartrdigeMismatch = Mismatch,
        DirectoryMismatchStatus = Mismatch,
        CartridgeLevelInconsistent = Conflict,
        VolumeInconsistency = Conflict,
        WeightCounterExceeded = Conflict,
        LoadCellAccuracyError = LoadCellAccuracy,
        LoadCellOutOfSlope = LoadCellAccuracy,
        InvalidSlope = LoadCellAccuracy,
        EmptyTag = Empty,
        ChannelLevelEmpty = Empty,
        Exiperd = Expired,
        ExpiredStatus = Expired,
        MaterialUnlicensed = Unlicensed,
        UnlicensedStatus = Unlicensed,
        InvalidLicense = Unlicensed,
        NotAuthenticated = Unlicensed,
        MaterialOrCartridgeInvalid = Invalid,
        InvalidStatus = Invalid,
        CartridgeMissing = Missing,
        NotInPlace = Missing,
        ChannelMissing = Missing,
        DisabledDueToFillingTimeout = Disabled,
        DisabledDueToExplicitTimeoutVolume = Disabled,
        Unexpected = MaterialNotSame,
    }
}
