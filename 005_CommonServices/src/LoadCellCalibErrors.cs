/*
 * Each value is a single bit, 0x01 to 0x1000, so several errors can be ORed into one mask, though
 * without a Flags attribute ToString prints such a combination as a plain number.
 */
namespace Common.Services
{
    /// <summary>
    /// Represents loadcell calibration errors
    /// </summary>
    public enum LoadCellCalibErrors
    {
        CartridgeInPlace = 0x01,
        CartridgeNotInPlace = 0x02,
        CartridgeIsNotFull = 0x04,
        FullWasteWeightIsWrong = 0x08,
        DoorIsOpen = 0x10,
        CartridgeNotAuthenticated = 0x20,
        CartridgeUsageGroupNotAllowed = 0x40,
        CartridgeIsInPlace = 0x80,
        CartridgeIsNotAuthenticated = 0x100,
        CartridgeIsNotInPlace = 0x200,
        CartridgeUsageGroupIsWrong = 0x400,
        FullWasteWeightIsWrongMask = 0x800,
        MaterialDoorOpen = 0x1000
    }
}
