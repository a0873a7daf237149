/*
 * A read-only pressure and vacuum snapshot: an enabled flag, two readings and a setpoint with
 * their units in the names, a raw valve status, and the pump speed.
 */
using System;

namespace Common.Services.Interfaces
{
    /// <summary>Pressure and vacuum readings.</summary>
    public interface IPressvacData
    {
        Boolean Enabled { get; }
        Single VacuumReadingInH2O { get; }
        Single PressureReadingPsi { get; }
        Single SetpointInH2O { get; }
        UInt32 ValveStatus { get; }
        Single PumpRps { get; }
    }
}
