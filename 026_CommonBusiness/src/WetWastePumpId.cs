/*
 * Selects the wet waste pump: roller (0) or service station (1).
 */
namespace Common.Business
{
    public enum WetWastePumpId
    {
        RollerPump,
        ServiceStationPump
    }
}
