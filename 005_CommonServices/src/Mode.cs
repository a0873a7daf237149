/*
 * Three modes; NoneMode is 0 and so the default value.
 */
namespace Common.Services
{
    public enum Mode
    {
        NoneMode,
        MonitorMode,
        ActuatorMode,
    }
}
