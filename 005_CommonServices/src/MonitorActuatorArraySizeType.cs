namespace Common.Services
{
    public enum MonitorActuatorArraySizeType
    {   
        /// <summary>
        /// ReadFromJson is zero, meaning that the array size is read from JSON rather than from the
        /// configuration.
        /// </summary>
        ReadFromJson = 0,   
        NumOfMaterialPumps = 1,
        NumOfWastePumps = 2,
        NumOfChannels = 3,
        /// <summary>
        /// Program's names for the sizes above (ConfigureMonitorsActuatorsByMachineType).
        /// </summary>
        NoRelative = ReadFromJson,
        Printer = NumOfChannels,
        MaterialPumpBoard = NumOfMaterialPumps,
        WasteWeight = NumOfWastePumps
    }
}
