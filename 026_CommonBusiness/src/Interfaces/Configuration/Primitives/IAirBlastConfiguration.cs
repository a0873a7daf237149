/*
 * Declares what an air blast primitive reads besides its inherited timeout: milli-PSI pressures,
 * build, purge and recover speeds, TimeSpan durations, and unsigned millisecond timeouts.
 */
using System;

namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Settings of the air blast primitive.
    /// </summary>
    public interface IAirBlastConfiguration : IAsyncPrimitiveConfiguration
    {
        int PressureMilliPsi { get; set; }
        int BuildSpeed { get; set; }
        TimeSpan BuildTimeout { get; set; }
        TimeSpan PurgeTime { get; set; }
        int PurgeSpeed { get; set; }
        int RecoverSpeed { get; set; }
        uint Block2AtmosTimeoutMs { get; set; }
        uint AirBlastRecoverMilliPsi { get; set; }
        uint AirBlastRecover2SwitchTimeoutMs { get; set; }
    }
}
