/*
 * Identifiers of four environment zones, numbered 0 to 3 in order.
 */
namespace Common.Hardware
{
    public enum EnvironmentZoneId
    {
        Build,
        Upper,
        Hdb,
        ModelCooling
    }
}
