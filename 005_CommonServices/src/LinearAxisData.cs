/*
 * Axis state held in a mutable struct.
 */
using Common.Services.Interfaces;

namespace Common.Services
{
    /// <summary>
    /// As a struct, copies are made on assignment, so setting a property on a copy leaves the
    /// original unchanged.
    /// </summary>
    public struct LinearAxisData : ILinearAxisData, IAxisData
    {
        public bool Moving { get; set; }

        public bool Enabled { get; set; }
        public bool Homed { get; set; }

        public float CurrentPosition { get; set; }

        public bool InRange { get; set; }

        public float LimitMin { get; set; }
        public float LimitMax { get; set; }
    }
}
