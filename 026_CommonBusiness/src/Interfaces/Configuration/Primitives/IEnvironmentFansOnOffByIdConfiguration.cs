/*
 * Primitive setting one environment fan, picked by FanId, to a control state and duty cycle.
 */
using Common.Hardware;

namespace Common.Business.Interfaces.Configuration.Primitives
{
    public interface IEnvironmentFansOnOffByIdConfiguration : IPrimitiveConfiguration
    {
        EnvironmentControlState State { get; set; }
        int FanId { get; set; }
        int DutyCycle { get; set; }
    }
}
