/*
 * Pump kinds with fixed values: material 0, service station waste 1, roller waste 2.
 */
namespace Common.Hardware
{
    public enum PumpType
    {
        MaterialPump = 0,
        ServiceStationWastePump = 1,
        RollerWastePump = 2
    }
}
