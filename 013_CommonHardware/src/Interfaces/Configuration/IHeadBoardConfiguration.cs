/*
 * Settings contract for the head board: TimeSpan timeouts, a PCIe switch, a travel buffer size, a
 * programming debug flag and a register log level.
 */
using System;

namespace Common.Hardware.Interfaces.Configuration
{
    public interface IHeadBoardConfiguration
    {
        TimeSpan WriteTravelTimeout { get; set; }
        TimeSpan PauseCancelTimeout { get; set; }
        bool EnablePcie { get; set; }
        int TravelBufferSize { get; set; }
        TimeSpan FpgaUpdateTimeout { get; set; }
        bool DebugProgramming { get; set; }
        Jaldetia.Common.Utilities.Logging.LogLevel PcieRegisterLogLevel { get; set; }
    }
}
