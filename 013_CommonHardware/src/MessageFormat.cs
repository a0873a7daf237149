/*
 * Format carried in a packet's first byte; it is byte-backed so PacketBuilder can test a raw byte
 * against it.
 */
namespace Common.Hardware
{
    public enum MessageFormat : byte
    {
        Manager = 0,
        DataManager = Manager,
        Json = 1,
        Tcl = 2,
        Binary = 3,
        FpgaConfiguration = 4,
        YajlBenchmark = 5,
        JaldetiaBenchmark = 6,
        Firmware = 7,
        Bootloader = 8,
        Type = 0x09
    }
}
