/*
 * Firmware image kinds, each base member a distinct bit so values can be combined; the later names
 * are aliases of these base bits.
 */
namespace Common.Hardware
{
    public enum FirmwareImageType
    {
        None              = 0,
        HeadboardFpga     = 1 << 0,
        HeadboardPsoc     = 1 << 1,
        /// <summary>
        /// Values jump from 1 &lt;&lt; 1 to 1 &lt;&lt; 3, so no member has value 4.
        /// </summary>
        MainboardFpga     = 1 << 3,
        MainboardFwPlusFpga = 1 << 4,
        SecondaryBoard    = 1 << 5,
        Bootloader        = 1 << 6,
        ExpansionBoard    = 1 << 7,
        FirmwarePlusFpga  = MainboardFwPlusFpga,
        SecondaryboardFpga = SecondaryBoard,
        MucFpga           = HeadboardFpga,
        Mainboard         = MainboardFpga,
        Mainboard_plus    = MainboardFwPlusFpga,
        SecondaryBrdFpga  = SecondaryBoard,
        PackagePrinterAndDispenserFpgas = MainboardFwPlusFpga,
        PackagePrinterFpga = MainboardFpga,
        PackageDispenserFpga = HeadboardFpga,
        PackageSecondaryboardFpga = SecondaryBoard,
        PackageDispenserRobotBoard = ExpansionBoard,
        Headboard = HeadboardPsoc
    }
}
