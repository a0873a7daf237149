/*
 * Identifies machine configuration settings by implicit values counted from 0, so inserting a
 * member anywhere renumbers every member after it and shifts any number already stored or sent.
 */
namespace Common.Services
{
    /// <summary>
    /// Represents configuration IDs
    /// </summary>
    public enum MachineConfigurationIDs
    {
        /// <summary>
        /// None is 0 and so also the enum's default value.
        /// </summary>
        None,
        /// <summary>
        /// The six expected-material IDs run 1 to 6, so channel n is ExpectedMaterialCh0 + n, and
        /// likewise PWMChannel0 to PWMChannel5 run 36 to 41.
        /// </summary>
        ExpectedMaterialCh0,
        ExpectedMaterialCh1,
        ExpectedMaterialCh2,
        ExpectedMaterialCh3,
        ExpectedMaterialCh4,
        ExpectedMaterialCh5,
        WetWasteMaxWeight,
        WetWasteContainerWeight,
        WetWasteAlmostFullWeight,
        TwoFullCartridgesWeightInGrams,
        TwoFullCartridgesWeightA2DMinDelta,
        TwoFullCartridgesWeightA2DMaxDelta,
        NumBays,
        NumHeads,
        NumChannels,
        NumNozzles,
        LPCartridgeAlmostEmpty,
        CartridgeWeightGap,
        WasteWeightGap,
        CartridgeLoadCellOffsetMin,
        CartridgeLoadCellOffsetMax,
        CurrentWorkingMode,
        CartridgeLoadCellSlopeMin,
        CartridgeLoadCellSlopeMax,
        MaxWasteContainerLevelPercentForLongShutdown,
        BlockResinWashRepetitions,
        AddBlockResinWashRepetitions,
        AddFinalBlockResinWashRepetitions,
        MrwWetWasteCapacityNeeded,
        MrwTubeAirEvacuationRepetitions,
        AddMrwTubeAirEvacuationRepetitions,
        MaterialWeightMgNeededForLongShutdown,
        LsHysteresisCounts,
        MaxDeviationBetweenTagAndLoadCellValue,
        MinTagNetWeightToAllowBlocking,
        PWMChannel0,
        PWMChannel1,
        PWMChannel2,
        PWMChannel3,
        PWMChannel4,
        PWMChannel5,
        PartialMrwWeightGrIfHowNotNeeded,
        /// <summary>
        /// Last member, value 43.
        /// </summary>
        mcNumberOfBaysPerTray
    }
}
