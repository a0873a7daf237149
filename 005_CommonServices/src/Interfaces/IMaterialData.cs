using System;
namespace Common.Services.Interfaces
{
    /// <summary>
    /// This holds per-material properties used when printing and when sensing cartridge level.
    /// </summary>
    public interface IMaterialData
    {
        String UserFriendlyName { get; set; }
        String LicenseName { get; set; }
        Int32 MaterialId { get; set; }
        Int32 SupportGridPriority { get; set; }
        Int32 Family { get; set; }
        Single CureFactor { get; set; }
        Boolean IsSupport { get; set; }
        Boolean IsWssCarpet { get; set; }
        Single Density { get; set; }
        Single WetHowDensity { get; set; }
        Single SchemaVersion { get; set; }
        /// <summary>
        /// The slope and offset convert load-cell readings to material level for this material.
        /// </summary>
        Single CartridgeLevelSenseMaterialSlope { get; set; }
        Single CartridgeLevelSenseMaterialOffset { get; set; }
        /// <summary>
        /// This is the level at which a cartridge of this material counts as empty.
        /// </summary>
        Single CartridgeEmptyThreshold { get; set; }
        Boolean IsFlexMaterial { get; set; }
        Boolean IsToughMaterial { get; set; }
        Boolean IsBioCompatible { get; set; }
        Single FilterCounterFactor { get; set; }

        /// <summary>
        /// This offset should be subtracted from the VPP given by the Pump Characterization (Hand) test
        /// A smaller value here results in a lower than optimal droplet speed. Bad drops will occur
        /// </summary>
        Single VppOffset { get; set; }
        /// <summary>
        /// Ranking in of Water material in MRW process, Not to be used as legacy identification of gel.
        /// Generic Binder: 1, Model: 2 (1+2), Support: 3 (2+3), Flex: 7 (3+4)...
        /// </summary>
        Int32 GelMatrixMRWMixRank { get; set; }
        UInt32 UsageGroup { get; set; }
        /// <summary>
        /// This is a weight in grams, unlike the milligram weights used on cartridges.
        /// </summary>
        Int32 PartialMrwWeightGrIfHowNeeded { get; set; }
    }
}
