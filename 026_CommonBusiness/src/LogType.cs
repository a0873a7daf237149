/*
 * Log sources with explicit values 0 to 8, Unknown being 0.
 */
namespace Common.Business
{
    public enum LogType
    {
        Unknown = 0,
        Cyclone = 1,
        Usb = 2,
        Json = 3,
        Firmware = 4,
        Tcl = 5,
        Dev = 6,
        System = 7,
        CycloneGui = 8
    }
}
