/*
 * Gives each monitor a fixed integer identifier. Values 0 to 37 are single status items, and the
 * extended groups each start at a round base: 100, 150, 200, 250, 300, 350 and 450. Within each
 * group, the members after the first count up by one.
 */
namespace Common.Services
{
    /// <summary>
    ///Contains monitor ID's used by JSON interface of the protocol buffer.
    /// </summary>
    public enum MonitorID
    {
        /// <summary>
        /// default(MonitorID) is 0, which is UV_LED, not this member. The value -1 lies below every
        /// other range in the enum.
        /// </summary>
        MonitorIDNone = -1,

        #region Status
        /// <summary>
        /// Status values are written out explicitly and run without a gap from 0 to 37, so a new
        /// status member added after PurgeUnitInPlace would need 38.
        /// </summary>
        UV_LED = 0,
        SS_LED = 1,
        WasteCuring_LED = 2,
        MaterialPumps = 3,
        Pressure_VacuumPump = 4,
        Presuure_CtrlEnable = 5,
        Fans = 6,
        BlockHeaterSet = 7,
        BlockHeaterSet2 = 8,
        Block_Heaters = 9,
        PrintHead_Heaters = 10,
        Preheater = 11,
        Level_Thermistors = 12,
        LED_strips = 13,
        MaterialDoor = 14,
        FrontDoorA = 15,
        FrontDoorB = 16,
        TopCoverA = 17,
        TopCoverB = 18,
        AirValve1 = 19,
        AirValve2 = 20,
        VacuumSensor = 21,
        AirPressureSensor = 22,
        PumpSpeedMonitor = 23,
        Lower_Temp = 24,
        Upper_Temp = 25,
        PowerSupply = 26,
        InitAllAxes = 27,
        FillAll = 28,
        PlatterZ = 29,
        PrintheadR = 30,
        UvR = 31,
        Roller = 32,
        PlatterTheta = 33,
        ServiceStation = 34,
        WastePumps = 35,
        CabinetFloodOk = 36,
        PurgeUnitInPlace = 37,
        #endregion Status

        #region Extended_MaterialPumps
        /// <summary>
        /// Members without a value take the previous value plus one, so MaterialPump12 is 111.
        /// Inserting or reordering members here shifts every later implicit value in the group.
        /// </summary>
        MaterialPump1 = 100,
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
        MaterialPump12,
        #endregion Extended_MaterialPumps

        #region Extended_Fans
        /// <summary>
        /// Fan1 through Fan9 take the values 150 through 158.
        /// </summary>
        Fan1 = 150,
        Fan2,
        Fan3,
        Fan4,
        Fan5,
        Fan6,
        Fan7,
        Fan8,
        Fan9,
        #endregion Extended_Fans

        #region Extended_Thermistors
        Thermistor1 = 200,
        Thermistor2,
        Thermistor3,
        Thermistor4,
        Thermistor5,
        Thermistor6,
        Thermistor7,
        Thermistor8,
        Thermistor9,
        /// <summary>
        /// This value is pinned at 209, which follows Thermistor9 at 208. A tenth implicit
        /// thermistor would also get 209, and C# allows the duplicate, so both names would share
        /// one value.
        /// </summary>
        ThermistorsLevelArray = 209,
        #endregion Extended_Thermistors

        #region Extended_LEDStrips
        LED_strip1 = 250,
        LED_strip2,
        LED_strip3,
        LED_strip4,
        LED_strip5,
        LED_strip6,
        LED_strip7,
        LED_strip8,
        LED_strip9,
        #endregion Extended_LEDStrips

        #region Extended_BlockHeaters
        Block_Heater1 = 300,
        Block_Heater2,
        Block_Heater3,
        Block_Heater4,
        Block_Heater5,
        Block_Heater6,
        Block_Heater7,
        Block_Heater8,
        Block_Heater9,
        #endregion Extended_BlockHeaters

        #region Extended_PrintheadHeaters
        PrintHead_Heater1 = 350,
        PrintHead_Heater2,
        PrintHead_Heater3,
        PrintHead_Heater4,
        PrintHead_Heater5,
        PrintHead_Heater6,
        PrintHead_Heater7,
        PrintHead_Heater8,
        PrintHead_Heater9,
        #endregion Extended_PrintheadHeaters

        #region Extended_WastePump
        /// <summary>
        /// No member uses 400 to 449. This group runs from 450 up to WastePumps9 at 458.
        /// </summary>
        WastePumps_RollerInner = 450,
        WastePumps_RollerMiddle,
        WastePumps_RollerOuter,
        WastePumps_ServiceStation,
        WastePumps5,
        WastePumps6,
        WastePumps7,
        WastePumps8,
        WastePumps9,
        #endregion Extended_WastePump

    }
}
