/*
 * Level-sense modes numbered 0 to 5; Disabled is an alias of Off.
 */
namespace Common.Hardware
{
    public enum MdsLevelSenseState
    {
        Off,
        Printing,
        Standby,
        Maintenance,
        Continuous,
        Low,
        Disabled = Off
    }
}
