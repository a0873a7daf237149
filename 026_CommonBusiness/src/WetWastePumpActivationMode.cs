/*
 * Pump activation, with Stop at 0 followed by three speeds.
 */
namespace Common.Business
{
    public enum WetWastePumpActivationMode
    {
        Stop,
        NormalSpeed,
        HighSpeed,
        BackSpeed
    }
}
