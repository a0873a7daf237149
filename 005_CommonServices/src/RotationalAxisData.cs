/*
 * Value-type snapshot of a rotating axis: whether it is enabled, whether it is moving, and its
 * rotation speed.
 */
using Common.Services.Interfaces;

namespace Common.Services
{
    public struct RotationalAxisData : IRotationalAxisData
    {
        public bool Enabled { get; set; }
        public bool Moving { get; set; }
        public float RotationSpeed { get; set; }
    }
}
