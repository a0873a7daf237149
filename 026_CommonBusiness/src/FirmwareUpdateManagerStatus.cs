/*
 * Progress, timeout, error and completion reports of a firmware update, numbered by declaration
 * from FirmwarePackageState at 0 to RollbackError at 22.
 */
namespace Common.Business
{
    public enum FirmwareUpdateManagerStatus
    {
        FirmwarePackageState,
        HeadboardUpdateProgress,
        MainboardUpdateProgress,
        BootloaderUpdateProgress,
        SecondaryboardUpdateProgress,
        HeadboardUpdateTimeout,
        MainboardUpdateTimeout,
        SecondaryboardUpdateTimeout,
        MainboardUpdateError,
        BootloaderUpdateError,
        MaterialboardUpdateError,
        HeadboardUpdateCompleted,
        MainboardUpdateCompleted,
        BootloaderUpdateCompleted,
        SecondaryboardUpdateCompleted,
        Canceled,
        Completed,
        MaterialStart,
        InvalidPackage,
        RevertingFpgaBitstream,
        RollbackCompleted,
        RollbackDone,
        RollbackError,
        /// <summary>
        /// Aliases reuse earlier values, e.g. FpgaStart equals HeadboardUpdateProgress (1) and
        /// Finish equals Completed (16), so a switch cannot have cases for both names.
        /// </summary>
        Start = FirmwarePackageState,
        FpgaStart = HeadboardUpdateProgress,
        MainboardStart = MainboardUpdateProgress,
        BootloaderStart = BootloaderUpdateProgress,
        Finish = Completed,
        InstallCancelled = Canceled
    }
}
