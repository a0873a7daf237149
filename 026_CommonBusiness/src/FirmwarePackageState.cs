/*
 * Results of validating a firmware package, with Valid at 0.
 */
namespace Common.Business
{
    public enum FirmwarePackageState
    {
        Valid,
        MainboardPlusFpgaInvalid,
        MainboardFpgaInvalid,
        HeadboardFwInvalid,
        HeadboardFpgaInvalid,
        BootloaderInvalid,
        SecondaryFwInvalid,
        AllInvalid,
        MainboardFwPlusFpgaInvalid = MainboardPlusFpgaInvalid,
        SecondaryFpgaInvalid = SecondaryFwInvalid,
        /// <summary>
        /// Set to 8 explicitly; implicitly it would follow the alias of 6 and become 7, the same as
        /// AllInvalid.
        /// </summary>
        PackageIssueOccurred = 8,
        Error = 9
    }
}
