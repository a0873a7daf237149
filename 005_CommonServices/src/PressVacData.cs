/*
 * Pressure/vacuum unit snapshot: an enabled flag, vacuum reading and setpoint in inches of water,
 * pressure in psi, a uint valve status and the pump speed.
 */
using Common.Services.Interfaces;

namespace Common.Services
{
    public class PressvacData : IPressvacData
    {
        public bool Enabled { get; set; }
        public float VacuumReadingInH2O { get; set; }
        public float PressureReadingPsi { get; set; }
        public float SetpointInH2O { get; set; }
        public uint ValveStatus { get; set; }
        public float PumpRps { get; set; }
    }
}
