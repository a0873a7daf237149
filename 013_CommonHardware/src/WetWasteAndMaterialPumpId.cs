/*
 * Pump identifiers: twelve material pumps take 0 to 11 and four waste pumps take 12 to 15. The
 * alias groups map the service station names to WastePump0 (12), Roller and the inner roller names
 * to WastePump1 (13), the middle names to WastePump2 (14) and the outer names to WastePump3 (15).
 */
namespace Common.Hardware
{
    public enum WetWasteAndMaterialPumpId
    {
        MaterialPump0 = 0,
        MaterialPump1,
        MaterialPump2,
        MaterialPump3,
        MaterialPump4,
        MaterialPump5,
        MaterialPump6,
        MaterialPump7,
        MaterialPump8,
        MaterialPump9,
        MaterialPump10,
        MaterialPump11,
        WastePump0,
        WastePump1,
        WastePump2,
        WastePump3,
        ServiceStation = WastePump0,
        ServiceStationPump = WastePump0,
        SERVICE_STATION_PUMP = WastePump0,
        Roller = WastePump1,
        RollerInnerPump = WastePump1,
        ROLLER_PUMP_INNER = WastePump1,
        RollerMiddlePump = WastePump2,
        ROLLER_PUMP_MIDDLE = WastePump2,
        RollerOuterPump = WastePump3,
        ROLLER_PUMP_OUTER = WastePump3
    }
}
