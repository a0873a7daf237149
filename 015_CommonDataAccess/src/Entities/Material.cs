/*
 * Row of per-material properties: identity, flags, densities, cartridge level settings and usage
 * values.
 */
using System.Diagnostics.CodeAnalysis;

namespace Common.DataAccess.Entities
{
    public class Material : Entity
    {
        public string Name { get; set; }

        public string LicenseName { get; set; }

        /// <summary>
        /// MaterialId is separate from the Entity Id, and CounterMaterial and ModeMaterial hold an
        /// int MaterialId under the same name.
        /// </summary>
        public int MaterialId { get; set; }

        public int SupportGridPriority { get; set; }

        public int Family { get; set; }

        public float CureFactor { get; set; }

        public bool IsSupport { get; set; }

        public bool IsWssCarpet { get; set; }

        public float Density { get; set; }

        public float WetHowDensity { get; set; }

        /// <summary>
        /// SchemaVersion is a float, so a version such as 1.10 is stored the same as 1.1.
        /// </summary>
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
        /// UsageGroup is unsigned, so it cannot hold negative values.
        /// </summary>
        public uint UsageGroup { get; set; }

        public int PartialMrwWeightGrIfHowNeeded { get; set; }
    }
}
