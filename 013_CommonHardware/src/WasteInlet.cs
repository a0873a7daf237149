/*
 * Waste inlets with values 0 to 3; the other names are aliases, so Combined, HeadCleanEmptying and
 * ServiceStationHighRateInlet all equal 1.
 */
namespace Common.Hardware
{
    public enum WasteInlet
    {
        None = 0,
        ServiceStationHighRate = 1,
        ServiceStationLowRate = 2,
        Roller = 3,
        ServiceStationHighRateInlet = ServiceStationHighRate,
        ServiceStationLowRateInlet = ServiceStationLowRate,
        RollerInlet = Roller,
        ServiceStationRoller = Roller,
        Combined = ServiceStationHighRate,
        HeadCleanEmptying = ServiceStationHighRate,
        Right = ServiceStationLowRate
    }
}
