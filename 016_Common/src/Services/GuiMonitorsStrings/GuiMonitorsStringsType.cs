/*
 * Maps each user-interface label in the monitors and actuators screens to its display text, which
 * is attached as a System.ComponentModel Description attribute and can be read by reflection.
 * Members are grouped into sections: top-level categories, sub categories, then data labels
 * grouped by device kind. Each section opens with a marker member whose description is a dashed
 * banner rather than display text.
 */
using System.ComponentModel;

namespace Common.Services.GuiMonitorsStrings
{
    /// <summary>
    /// Only the first member has an explicit value, so every other member is one more than the one
    /// before it. Inserting or removing a member in the middle renumbers everything after it, which
    /// matters wherever the numeric value is stored or compared.
    /// </summary>
    public enum GuiMonitorsStringsType
    {

        // Categories
        [Description("--------------------------MONITOERS ACTUATORS CATEGORIES")]
        MonitoersActuatorsCategories = 0,
        /// <summary>
        /// Axes is 1 because the banner member before it is explicitly 0. Fans is 2, and so on
        /// through PurgeUnit at 16.
        /// </summary>
        [Description("Axes")]
        Axes,
        [Description("Fans")]
        Fans,
        [Description("Material Pumps")]
        MaterialPumps,
        [Description("Waste Pumps")]
        WastePumps,
        [Description("LEDs")]
        Leds,
        [Description("Thermistors")]
        Thermistors,
        [Description("Pressure/Vacuum")]
        PressureVacuum,
        /// <summary>
        /// PressureAndVacuum is a separate member from PressureVacuum, with its own value 8 and its
        /// own wording, so the two texts can be used independently.
        /// </summary>
        [Description("Pressure and Vacuum")]
        PressureAndVacuum,
        [Description("Heaters")]
        Heaters,
        [Description("Chamber Temperatures")]
        ChamberTemperatures,
        [Description("Door/Cover Indicators")]
        DoorCoverIndicators,
        [Description("Door Lock")]
        DoorLock,
        [Description("Air Valves")]
        AirValves,
        [Description("Illumination")]
        Illumination,
        [Description("Material Cabinet")]
        MaterialCabinet,
        [Description("Purge Unit")]
        PurgeUnit,


        // Sub categories
        [Description("-------------------------MONITORS ACTUATORS SUB CATEGORIES")]
        MonitorsActuatorsSubCategories,
        /// <summary>
        /// The sub-category banner takes 17, so BlockHeaters is 18. It is distinct from the
        /// numbered BlockHeaters0 and BlockHeaters1 members further down.
        /// </summary>
        [Description("Block Heaters")]
        BlockHeaters,
        [Description("PrintHead Heaters")]
        PrintheadHeaters,
        [Description("Z Axis")]
        ZAxis,
        [Description("R Axis")]
        RAxis,
        [Description("Theta Axis")]
        ThetaAxis,
        [Description("Roller Axis")]
        RollerAxis,
        [Description("UV Axis")]
        UvAxis,

        // General
        [Description("-------------------------DATA")]
        Data,
        // Axes
        [Description("Axis Position")]
        AxisPosition,
        [Description("Rotation Speed")]
        RotationSpeed,
        [Description("Movement")]
        Movement,
        [Description("Limit")]
        Limit,
        /// <summary>
        /// Step and Target carry a trailing colon in their text, unlike the other axis labels.
        /// </summary>
        [Description("Step:")]
        Step,
        [Description("Target:")]
        Target,
        // Fans
        [Description("Model Cooling Fan")]
        ModelCoolingFan,
        [Description("Build Chamber Fan")]
        BuildChamberFan,
        [Description("Top Exhaust Fan")]
        TopExhaustFan,
        [Description("HDB 1 Fan")]
        Hdb1Fan,
        [Description("HDB 2 Fan")]
        Hdb2Fan,
        // Fill Pumps
        [Description("Material Pump 0")]
        MaterialPump0,
        [Description("Material Pump 1")]
        MaterialPump1,
        [Description("Material Pump 2")]
        MaterialPump2,
        [Description("Material Pump 3")]
        MaterialPump3,
        [Description("Material Pump 4")]
        MaterialPump4,
        [Description("Material Pump 5")]
        MaterialPump5,
        [Description("Material Pump 6")]
        MaterialPump6,
        [Description("Material Pump 7")]
        MaterialPump7,
        [Description("Material Pump 8")]
        MaterialPump8,
        [Description("Material Pump 9")]
        MaterialPump9,
        [Description("Material Pump 10")]
        MaterialPump10,
        [Description("Material Pump 11")]
        MaterialPump11,
        /// <summary>
        /// Speed and Go have no device name in their text, so one value can label controls for any
        /// pump.
        /// </summary>
        [Description("Speed")]
        Speed,
        [Description("Go")]
        Go,
        // Waste Pumps
        [Description("Inner Roller Pump")]
        InnerRollerPump,
        [Description("Middle Roller Pump")]
        MiddleRollerPump,
        [Description("Outer Roller Pump")]
        OuterRollerPump,
        [Description("Service Station Pump")]
        ServiceStationPump,

        // Leds
        [Description("UV LED")]
        UvLed,
        [Description("Vacuum Sensor")]
        VacuumSensor,
        [Description("Air Pressure Sensor")]
        AirPressureSensor,
        [Description("PreHeater")]
        Preheater,
        /// <summary>
        /// The numbered heater labels continue under the Leds heading: two block heaters (0–1) and
        /// six print-head heaters (0–5).
        /// </summary>
        [Description("Block Heaters 0")]
        BlockHeaters0,
        [Description("Block Heaters 1")]
        BlockHeaters1,
        [Description("PrintHead Heaters 0")]
        PrintheadHeaters0,
        [Description("PrintHead Heaters 1")]
        PrintheadHeaters1,
        [Description("PrintHead Heaters 2")]
        PrintheadHeaters2,
        [Description("PrintHead Heaters 3")]
        PrintheadHeaters3,
        [Description("PrintHead Heaters 4")]
        PrintheadHeaters4,
        [Description("PrintHead Heaters 5")]
        PrintheadHeaters5,

        // Door Cover Indicators
        [Description("Lower printing\nchamber")]
        LowerPrintingNchamber,
        [Description("Upper chamber")]
        UpperChamber,
        /// <summary>
        /// The space before "\n" means the first displayed line ends in a trailing space. The A and
        /// B variants below share that layout.
        /// </summary>
        [Description("Main Door \nLock Indicator")]
        MainDoorNlockIndicator,
        [Description("Main Door \nLock Indicator A")]
        MainDoorNlockIndicatorA,
        [Description("Main Door \nLock Indicator B")]
        MainDoorNlockIndicatorB,
        [Description("Upper Cover\nIndicator 1")]
        UpperCoverNindicator1,
        [Description("Upper Cover\nIndicator 2")]
        UpperCoverNindicator2,
        [Description("Cartridge Door\nIndicator")]
        CartridgeDoorNindicator,

        // Chamber Temperatures
        [Description("Channel 0")]
        Channel0,
        [Description("Channel 1")]
        Channel1,
        [Description("Channel 2")]
        Channel2,
        [Description("Channel 3")]
        Channel3,
        [Description("Channel 4")]
        Channel4,
        [Description("Channel 5")]
        Channel5,
        [Description("Threshold")]
        Threshold,

        // Illumination
        [Description("Right LED strip")]
        RightLedStrip,
        [Description("Front LED strip")]
        FrontLedStrip,
        [Description("Left LED strip")]
        LeftLedStrip,

        // Air Valves
        [Description("Air valve\n(chamber)")]
        AirValveNChamber,
        [Description("Air valve\n(Block Line)")]
        AirValveNBlockLine,

        // Purge Unit
        [Description("Move")]
        Move,
    }
}
