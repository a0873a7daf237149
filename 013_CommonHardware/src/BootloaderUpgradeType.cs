/*
 * Bootloader upgrade modes; NoUpgrade is an alias of None, value 0.
 */
namespace Common.Hardware
{
    public enum BootloaderUpgradeType
    {
        None,
        Manual,
        Automatic,
        BootloaderIsTheReason,
        UpgradeOnlyMandatoryForBootloaderProblem,
        NoUpgrade = None
    }
}
