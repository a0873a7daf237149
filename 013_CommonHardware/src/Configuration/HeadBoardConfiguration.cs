/*
 * Holds the head board's tunable settings and implements IHeadBoardConfiguration. The constructor
 * fills every property from the public Default constants, turning the second counts into TimeSpan
 * values. Each property stays settable, so a loader can overwrite any subset afterwards and the
 * rest keep their defaults. The default register log level matches the default of the
 * DataPathWrapper constructor.
 */
using System;
using Common.Hardware.Interfaces.Configuration;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Hardware.Configuration
{
    public class HeadBoardConfiguration : IHeadBoardConfiguration
    {
        /// <summary>
        /// These are const fields, so their values are compiled into any referencing assembly, and
        /// changing one means rebuilding those callers as well.
        /// </summary>
        public  const int             DefaultWriteTravelTimeoutSeconds = 30;

        public  const int             DefaultPauseCancelTimeoutSeconds = 30;

        public  const int             DefaultFpgaUpdateTimeoutSeconds = 300;

        public  const bool            DefaultEnablePcie = true;

        public  const int             DefaultTravelBufferSize= 3;

        public  const bool            DefaultDebugProgramming = false;

        public  const LogLevel        DefaultPcieRegisterLogLevel = LogLevel.Diagnostic;

        /// <summary>
        /// Seconds become TimeSpans here. For example, 30 gives 00:00:30 and the FPGA update
        /// default of 300 gives 00:05:00.
        /// </summary>
        public HeadBoardConfiguration()
        {
            WriteTravelTimeout     = TimeSpan.FromSeconds(DefaultWriteTravelTimeoutSeconds);
            PauseCancelTimeout     = TimeSpan.FromSeconds(DefaultPauseCancelTimeoutSeconds);
            EnablePcie             = DefaultEnablePcie;
            TravelBufferSize       = DefaultTravelBufferSize;
            FpgaUpdateTimeout      = TimeSpan.FromSeconds(DefaultFpgaUpdateTimeoutSeconds);
            DebugProgramming       = DefaultDebugProgramming;
            PcieRegisterLogLevel   = DefaultPcieRegisterLogLevel;
        }

        public TimeSpan            WriteTravelTimeout         { get; set; }
        public TimeSpan            PauseCancelTimeout        { get; set; }
        public bool                EnablePcie                 { get; set; }
        public int                 TravelBufferSize          { get; set; }        
        public TimeSpan            FpgaUpdateTimeout         { get; set; }

        public bool                DebugProgramming           { get; set; }
        public LogLevel            PcieRegisterLogLevel       { get; set; }
    }
}
