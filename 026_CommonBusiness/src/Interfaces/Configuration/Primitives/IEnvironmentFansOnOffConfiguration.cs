/*
 * Primitive setting environment fans by zone rather than by fan id, with a control state and duty
 * cycle.
 */
using Common.Hardware;

namespace Common.Business.Interfaces.Configuration.Primitives
{
    public interface IEnvironmentFansOnOffConfiguration : IPrimitiveConfiguration
    {
        EnvironmentControlState State { get; set; }
        int Zone { get; set; }
        int DutyCycle { get; set; }
    }
}
