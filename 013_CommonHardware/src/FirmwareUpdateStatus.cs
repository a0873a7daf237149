/*
 * Firmware update results; Completed is 0 and each failure kind follows in order, up to Invalid at
 * 10.
 */
namespace Common.Hardware
{
    public enum FirmwareUpdateStatus
    {
        Completed = 0,
        InvalidPrinterState,
        InvalidFileSize,
        InvalidProductCode,
        InvalidFirmwareSize,
        CrcError,
        FlashEraseError,
        FlashWriteError,
        EpromReadError,
        EpromWriteError,
        Invalid
    }
}
