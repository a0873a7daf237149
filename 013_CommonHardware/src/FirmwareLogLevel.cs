/*
 * Firmware log levels as distinct bits from Fatal to TrackingDll; Tcl is TclError plus Fatal,
 * value 1025, joining two bits.
 */
namespace Common.Hardware
{
    public enum FirmwareLogLevel
    {
        Unknown   = 0,
        Fatal     = 1 << 0,
        Alert     = 1 << 1,
        Critical  = 1 << 2,
        Error     = 1 << 3,
        Assert    = 1 << 4,
        Warning   = 1 << 5,
        Notice    = 1 << 6,
        Info      = 1 << 7,
        Debug     = 1 << 8,
        Trace     = 1 << 9,
        TclError  = 1 << 10,
        Tcl       = TclError + Fatal,
        TrackingDll = 1 << 11
    }
}
