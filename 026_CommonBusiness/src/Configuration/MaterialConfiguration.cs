using System;
using System.Collections.Generic;
using System.ComponentModel;
using Common.Business.Interfaces.Configuration;
using Common.Hardware.Configuration;

namespace Common.Business.Configuration
{
    /// <summary>
    /// Represents the configuration for a material known to the material subsystem
    /// </summary>
    public class MaterialConfiguration : VersionedConfiguration, IMaterialConfiguration
    {
        /// <summary>
        /// Current format version; each step below moves a stored config one version forward, and
        /// the chain must stay contiguous from 0.0.
        /// </summary>
        private static readonly Version Version = new Version(1, 4);

        /// <summary>Constructor</summary>
        public MaterialConfiguration()
            : base(Version)
        {
        }

        /// <summary>
        /// Gets configuration version migrations.
        /// </summary>
        /// <returns>Migrations, in order.  List needs to include one entry for each change between versions.</returns>
        protected override IEnumerable<ConfigMigration> GetMigrations()
        {
            // Migrations run in order, each from the exact version where the previous one ended.
            return new []{
                new ConfigMigration(new Version(0, 0), new Version(1, 0), () =>
                {
                    // Configs older than 1.0 had no density; 1.1 is applied to them.
                    Density = 1.1f;
                }),
                new ConfigMigration(new Version(1, 0), new Version(1, 1), MigrateTo11),
                new ConfigMigration(new Version(1, 1), new Version(1, 2), MigrateTo12),
                new ConfigMigration(new Version(1, 2), new Version(1, 3), MigrateTo13),
                new ConfigMigration(new Version(1, 3), new Version(1, 4), () =>
                {
                    // with usage group zero, everything will be DEFAULT
                    LevelSenseSlope = 1.0F;
                    LevelSenseOffset = 0.0F;
                    LevelSenseEmptyThreshold = 1.953125f;
                })
            };
        }

        /// <summary>Property
        /// English display name of the material
        /// </summary>
        [Description("English display name of the material")]
        public string UserFriendlyName { get; set; }

        /// <summary>Property
        /// Name for this material in the HASP
        /// </summary>
        [Description("Name for this material in the HASP")]
        public string LicenseName { get; set; }

        /// <summary>Property
        /// ID number of the material
        /// </summary>
        [Description("ID number of the material")]
        public int Id { get; set; }

        /// <summary>Property
        /// Priority of this material for use in the support gird (lower=higher priority)
        /// </summary>
        [Description("Priority of this material for use in the support gird (lower=higher priority)")]
        public int SupportGridPriority { get; set; }

        /// <summary>
        /// Material family identifier
        /// </summary>
        [Description("Material family identifier")]
        public int Family { get; set; }

        /// <summary>
        /// Cure factor used for waste curing
        /// </summary>
        [Description("Cure factor used for waste curing")]
        public float CureFactor { get; set; }

        /// <summary>
        /// Is this material support material?
        /// </summary>
        [Description("Is this material support material?")]
        public bool IsSupport { get; set; }

        /// <summary>
        /// Can be a part of a pedestal with water soluble support
        /// </summary>
        [Description("Can be a part of a pedestal with water soluble support")]
        public bool IsWssCarpet { get; set; }

        /// <summary>Property
        /// Density of this material
        /// </summary>
        [Description("Density of this material")]
        public float Density { get; set; }

        /// <summary>Property
        /// Slope of level sense
        /// </summary>
        [Description("Slope of level sense")]
        public float LevelSenseSlope { get; set; }

        /// <summary>
        /// Offset of level sense
        /// </summary>
        [Description("Offset of level sense")]
        public float LevelSenseOffset { get; set; }

        /// <summary>Property
        /// Empty threshold of level sense
        /// </summary>
        [Description("Empty threshold of level sense")]
        public float LevelSenseEmptyThreshold { get; set; }

        /// <summary>Property
        /// Usage Group of the material.
        /// LSB is level-sense algorithm group
        /// All other bits are reserved for future use
        /// </summary>
        [Description("Usage Group of the material")]
        public uint UsageGroup { get; set; }

        /// <summary>
        /// Steps 1.1, 1.2 and 1.3 change no values; they exist only so the version chain has no
        /// gap.
        /// </summary>
        private void MigrateTo11()
        {
            // nothing to do here
        }

        private void MigrateTo12()
        {
            // old excel settings allowed an unlimited number of tray info groups.  Still need validation in material manager
        }

        private void MigrateTo13()
        {
        }
    }
}
