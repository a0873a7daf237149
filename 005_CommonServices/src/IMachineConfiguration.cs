using System.Collections.Generic;
using Common.Services.Errors;
using Common.Services.Interfaces;

namespace Common.Services
{
    /// <summary>
    /// This interface is implemented by each and every machine configuration
    /// (Arbel, Arbel Old Single Line, Solvato or Solvato Debug)
    /// Each of the machines are configured separately and follow the same rules, so we have created this
    /// interface for dependency injection.
    /// The purpose of this interface is to configure all machine properties in one place and have a very
    /// easy way to configure and change any of them for each of the machine
    /// </summary>
    public interface IMachineConfiguration
    {
        float DefaultPrintHeadVpp { get; }
        float DefaultDropWeight { get; }
        int MaxChannelsNum { get; }
        /// <summary>
        /// This has a setter, so the value can change at runtime.
        /// </summary>
        int NumberOfBays { get; set; }
        int NumberOfHeads { get; set; }
        int NumberOfChannels { get; set; }
        int NumberOfNozzles { get; set; }
        /// <summary>
        /// This must not exceed NumOfMaterialPumps.
        /// </summary>
        int NumOfWastePumps { get; }// will be less than or equal to numOfMaterialPumps
        int NumOfMaterialPumps { get; }
        int NumOfLoadCellCycles { get; }
        int NumOfWasteLoadCells { get; }
        int DefaultUpgradeCurrentMode { get; }
        string MachineModel { get; }
        bool MaterialDoorPresent { get; }
        bool CanCartridgeFeedMultiChannels { get; }
        MachineType MachineType { get; }
        List<IMonitorActuatorDefinition> MonitorsActuators { get; set; }
        WasteLocation WasteLocation { get; }
        List<string> MaterialPumpNames { get; }
        string GetRunPrintJobFilePath();
        string GetGeoCalibrationRunPrintJobFile(string fileToRun);
        /// <summary>
        /// This maps each material to a head index.
        /// </summary>
        int[] MaterialToHeadMap { get; }
        /// <summary>
        /// These are bitmasks of the boards expected to be connected.
        /// </summary>
        int PhExpectedConnectionMask { get; }
        int DtbExpectedConnectionMask { get; }
        int TmbExpectedConnectionMask { get; }
        /// <summary>
        /// These hold the alert codes that go with the connection masks.
        /// </summary>
        uint[] PhConnectionMaskAlertsCodes { get; }
        uint[] DtbConnectionMaskAlertsCodes { get; }
        uint[] TmbConnectionMaskAlertsCodes { get; }
        bool IsDaughterBoardInstalled { get; set; }
        /// <summary>
        /// These counter arrays use the IDs from CounterIDs.
        /// </summary>
        CounterIDs[] MaterialFilterWeightCounters { get; }
        CounterIDs[] MaterialFiltersOnTimeCounters { get; }
        CounterIDs[] WeightPrintedChannelsCounters { get; }
        CounterIDs[] MaterialPhWeightChannelsCounters { get; }
        CounterIDs[] MaterialPumpWorkTimeCounters { get; }
        CounterIDs[] PrintingHeadOnTimeCounters { get; }
        CounterIDs[] PrintingHeadPrintTimeCounters { get; }
        CounterIDs[] SingleCounters { get; }
        CounterIDs[] AllCountersList { get; }
        ParameterIDs[] CartridgeLoadCellSlopeParameterIds { get; }
        ParameterIDs[] CartridgeLoadCellOffsetParameterIds { get; }
        /// <summary>
        /// These flags mark which channels are in use.
        /// </summary>
        bool[] ChannelsInUse { get; }
        /// <summary>
        /// These flags mark which heads are in use.
        /// </summary>
        bool[] HeadsInUse { get; }
        bool IsReuseCartridgesBetweenMrwIterations { get; }
        int HowMaskUpperBorder { get; }
        string FirmwareUpgradeFolderPathPrefix { get; }
        string SecondaryBoardJsonConstant { get; }
        float[] ChannelResevoirVolumeRatioParam { get; }
        float[] MaterialRefillAlarmThresholdParam { get; }
        int MaxWasteLevelForBootAfterShutDown { get; }
        ParameterIDs[] ExpectedMaterials { get; }
        /// <summary>
        /// The index is the cartridge and the value is the channel.
        /// </summary>
        CartridgeIndex[] CartridgeList { get; }//index is the cartridge, value is the channel
        /// <summary>
        /// The index is the channel and the value is the mapped cartridge id.
        /// </summary>
        int[] CartridgeToTagMapping { get; }//index is the channel, value is the mapped cartridge id
        ParameterIDs GenericFeatureID {get;}
        /// <summary>
        /// Each list is keyed by working mode.
        /// </summary>
        Dictionary<WorkingMode, List<List<CartridgeIndex>>> ChannelToCartridgeListByMode { get; }
        Dictionary<WorkingMode, List<List<int>>> CartridgeToChannelsListByMode { get; }
        Dictionary<WorkingMode, List<string>> ChannelTitleListByMode { get; }
        Dictionary<WorkingMode, List<string>> CartridgeTitleListByMode { get; }
        List<List<CartridgeIndex>> AllCartridgesPerChannelList { get; }
        List<ChannelType> GetChannelUsageByMode(WorkingMode mode);
        List<List<CartridgeIndex>> GetCartridgeListByMode(WorkingMode mode);
        List<List<int>> GetCartridgeToChannelsListByMode(WorkingMode mode);
        List<string> GetCartridgeTitleListByMode(WorkingMode mode);
        ParameterIDs GetMaterialWeightMgNeededToWashAfterMrwParamId(int channel, CartridgeIndex cartridgeIndex);
        /// <summary>
        /// Each alert property provides an array of errors.
        /// </summary>
        Error[] CartridgeInvalid { get; }
        Error[] CartridgeInvalidWarning { get; }
        Error[] CartridgeMaterialUnlicensed { get; }
        Error[] CartridgeMaterialUnlicensedWarning { get; }
        Error[] CartridgeExpired { get; }
        Error[] CartridgeExpiredWarning { get; }
        Error[] CartridgeAlmostExpiredWarning { get; }
        Error[] CartridgeMismatch { get; }
        Error[] CartridgeMismatchWarning { get; }
        Error[] CartridgeLevelConflict { get; }
        Error[] CartridgeLevelConflictWarning { get; }
        Error[] CartridgeLoadCellAccuracy { get; }
        Error[] CartridgeLoadCellAccuracyWarning { get; }
        Error[] CartridgeLoadCellDisconnected { get; }
        Error[] CartridgeLoadCellDisconnectedWarning { get; }
        Error[] CartridgeLcNotCalibrated { get; }
        Error[] CartridgeLcNotCalibratedWarning { get; }
        Error[] CartridgeDisabledDueToFillingTimeout { get; }
        Error[] CartridgeDisabledDueToFillingTimeoutWarning { get; }
        Error[] CartridgeMissingChannelLevelAlert { get; }
        Error[] CartridgeMissingChannelLevelAlertWarning { get; }
        Error[] CartridgeLevelEmptyChannelLevelAlert { get; }
        Error[] CartridgeLevelEmptyChannelLevelAlertWarning { get; }
    }
}
