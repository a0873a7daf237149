/*
 * Parameters for an air blast primitive: pressure in milli-PSI, build, purge and recover speeds,
 * timeouts and a recover pressure. The build and purge phases use TimeSpan, while the later uint
 * settings are raw millisecond counts.
 */
using System;

namespace Common.Business.Interfaces.Operations;

public interface IAirBlast
{
    #region //VariableAttributes

    public int PressureMilliPsi { get; set; }
    public int BuildSpeed { get; set; }
    public TimeSpan BuildTimeout { get; set; }
    public TimeSpan PurgeTime { get; set; }
    public int PurgeSpeed { get; set; }
    public int RecoverSpeed { get; set; }

    public uint Block2AtmosTimeoutMs { get; set; }
    public uint AirBlastRecoverMilliPsi { get; set; }
    public uint AirBlastRecover2SwitchTimeoutMs { get; set; }

    #endregion //VariableAttributes
}
