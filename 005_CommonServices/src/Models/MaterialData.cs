/*
 * Mutable description of one material: names, a numeric ID, family and support-grid priority,
 * physical factors such as density and cure factor, cartridge level-sense slope, offset and empty
 * threshold, property flags, and mix and usage settings. It has no logic, and each member is an
 * auto-property that defaults to zero, false or null.
 */
using Common.Services.Interfaces;

namespace Common.Services.Models
{
    public class MaterialData : IMaterialData
    {
        public string UserFriendlyName { get; set; }
        public string LicenseName { get; set; }
        public int MaterialId { get; set; }
        public int SupportGridPriority { get; set; }
        public int Family { get; set; }
        public float CureFactor { get; set; }
        public bool IsSupport { get; set; }
        public bool IsWssCarpet { get; set; }
        public float Density { get; set; }
        public float WetHowDensity { get; set; }
        public float SchemaVersion { get; set; }
        public float CartridgeLevelSenseMaterialSlope { get; set; }
        public float CartridgeLevelSenseMaterialOffset { get; set; }
        public float CartridgeEmptyThreshold { get; set; }
        public bool IsFlexMaterial { get; set; }
        public bool IsToughMaterial { get; set; }
        public bool IsBioCompatible { get; set; }
        public float FilterCounterFactor { get; set; }
        public float VppOffset { get; set; }

        public int GelMatrixMRWMixRank { get; set; }
        /// <summary>
        /// Unlike the other integer fields, this one is unsigned.
        /// </summary>
        public uint UsageGroup { get; set; }
        public int PartialMrwWeightGrIfHowNeeded { get; set; }

    }
}
