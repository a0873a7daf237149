/*
 * Off, Automatic or Manual control; the other names are aliases of these.
 */
namespace Common.Hardware
{
    public enum EnvironmentControlState
    {
        Off,
        Automatic,
        Manual,
        Operational = Automatic,
        Start = Automatic,
        On = Manual,
        Auto = Automatic
    }
}
