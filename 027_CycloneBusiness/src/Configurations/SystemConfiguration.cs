/*
 * Versioned system settings object whose current schema version, 1.32, is passed to the
 * VersionedConfiguration base. GetMigrations supplies an unbroken chain of steps, each going from
 * one version to the next, from 0.0 up to 1.32. Each step is a method that writes the defaults for
 * settings added at that version, several of them under HardwareConfiguration, while some steps
 * write nothing and only carry the chain forward. The remaining properties are the settings
 * themselves, except two CSV paths that JSON serialization skips.
 */
using System;
using System.Collections.Generic;
using Common.Business.Interfaces.Configuration;
using Common.Business.Operations;
using Common.Hardware;
using Common.Hardware.Configuration;
using Common.Hardware.Interfaces.Configuration;
using Common.Services.Interfaces.Configurations;
using Cyclone.Business.Interfaces.Configurations;
using Jaldetia.Common.Utilities.Logging;
using Newtonsoft.Json;
using System.IO;

namespace Cyclone.Business.Configurations
{
    public sealed class SystemConfiguration : VersionedConfiguration, ISystemConfiguration
    {
        /// <summary>
        /// Equals the target of the last entry in GetMigrations, so the chain ends exactly at the
        /// version this object reports.
        /// </summary>
        private static readonly Version Version = new Version(1, 32);

        public SystemConfiguration()
            : base(Version)
        {
        }

        protected override IEnumerable<ConfigMigration> GetMigrations()
        {
            // The first step maps 0.0 to 1.0 with an empty action, so it changes no setting and
            // only advances the version.
            return new []
            {
                new ConfigMigration(new Version(0, 0), new Version(1, 0), () =>
                {
                }),
                new ConfigMigration(new Version(1, 0), new Version(1, 1), MigrateTo11),
                new ConfigMigration(new Version(1, 1), new Version(1, 2), MigrateTo12),
                new ConfigMigration(new Version(1, 2), new Version(1, 3), MigrateTo13),
                new ConfigMigration(new Version(1, 3), new Version(1, 4), MigrateTo14),
                new ConfigMigration(new Version(1, 4), new Version(1, 5), MigrateTo15),
                new ConfigMigration(new Version(1, 5), new Version(1, 6), MigrateTo16),
                new ConfigMigration(new Version(1, 6), new Version(1, 7), MigrateTo17),
                new ConfigMigration(new Version(1, 7), new Version(1, 8), MigrateTo18),
                new ConfigMigration(new Version(1, 8), new Version(1, 9), MigrateTo19),
                new ConfigMigration(new Version(1, 9), new Version(1, 10), MigrateTo110),
                new ConfigMigration(new Version(1, 10),new Version(1, 11), MigrateTo111),
                new ConfigMigration(new Version(1, 11),new Version(1, 12), MigrateTo112),
                new ConfigMigration(new Version(1, 12),new Version(1, 13), MigrateTo113),
                new ConfigMigration(new Version(1, 13),new Version(1, 14), MigrateTo114),
                new ConfigMigration(new Version(1, 14),new Version(1, 15), MigrateTo115),
                new ConfigMigration(new Version(1, 15),new Version(1, 16), MigrateTo116),
                new ConfigMigration(new Version(1, 16),new Version(1, 17), MigrateTo117),
                new ConfigMigration(new Version(1, 17),new Version(1, 18), MigrateTo118),
                new ConfigMigration(new Version(1, 18),new Version(1, 19), MigrateTo119),
                new ConfigMigration(new Version(1, 19),new Version(1, 20), MigrateTo120),
                new ConfigMigration(new Version(1, 20),new Version(1, 21), MigrateTo121),
                new ConfigMigration(new Version(1, 21),new Version(1, 22), MigrateTo122),
                new ConfigMigration(new Version(1, 22),new Version(1, 23), MigrateTo123),
                new ConfigMigration(new Version(1, 23),new Version(1, 24), MigrateTo124),
                new ConfigMigration(new Version(1, 24),new Version(1, 25), MigrateTo125),
                new ConfigMigration(new Version(1, 25),new Version(1, 26), MigrateTo126),
                new ConfigMigration(new Version(1, 26),new Version(1, 27), MigrateTo127),
                new ConfigMigration(new Version(1, 27),new Version(1, 28), MigrateTo128),
                new ConfigMigration(new Version(1, 28),new Version(1, 29), MigrateTo129),
                new ConfigMigration(new Version(1, 29),new Version(1, 30), MigrateTo130),
                new ConfigMigration(new Version(1, 30),new Version(1, 31), MigrateTo131),
                new ConfigMigration(new Version(1, 31),new Version(1, 32), MigrateTo132),
            };
        }

        public IHardwareConfiguration HardwareConfiguration { get; set; }
        public IApplicationConfiguration ApplicationConfiguration { get; set; }
        public ITcpConfiguration TcpConfiguration { get; set; }

        /// <summary>
        /// Pairs each operation primitive with a category name; the 1.7 and 1.8 steps fill it with
        /// every enum value under "General".
        /// </summary>
        public IList<Tuple<OperationPrimitive, String>> PrimitiveSortCategories { get; set; }
        /// <summary>
        /// Set to 120 seconds by the 1.28 step.
        /// </summary>
        public TimeSpan StateTransitionTimeout { get; set; }

        public Boolean LoadDefaultMaintenaceJson { get; set; }
        public Boolean TravelDataAnalysisOn { get; set; }
        public Boolean TravelCrcValidationOn { get; set; }

        public Boolean VerboseMaintenanceDatabase { get; set; }
        public Boolean ForceLoadParametersWindow { get; set; }
        public string LicenseDataFilePath { get; set; }

        /// <summary>
        /// Skipped by JSON serialization, so this and the next path are neither written to nor read
        /// from the saved settings.
        /// </summary>
        [JsonIgnore]
        public string InitialFwCartridgesCsvFilePath { get; set; }
        [JsonIgnore]
        public string InitialGmMaterialsCsvFilePath { get; set; }

        public GmEngineType GmEngineType { get; set; }

        public TimeSpan WetWasteInterval { get; set; }
        public string MaterialsUpdateHookFilePath { get; set; }

        public Boolean FullHwInstallationIfGoldenOrOld { get; set; }

        public bool BypassWizards { get; set; }
        /// <summary>
        /// Reads through HardwareConfiguration and its board sub-configurations, so these must be
        /// populated before this step runs or it throws NullReferenceException.
        /// </summary>
        private void MigrateTo11()
        {
            HardwareConfiguration.HeadBoardConfiguration.PauseCancelTimeout = TimeSpan.FromSeconds(30);
            HardwareConfiguration.MainBoardConfiguration.PauseCancelTimeout = TimeSpan.FromSeconds(180);
            HardwareConfiguration.MainBoardConfiguration.ResourceReadTimeout = TimeSpan.FromSeconds(5);
        }

        /// <summary>
        /// Writes the same five-second read timeout as the 1.1 step, so a file already at 1.1 also
        /// ends up with it.
        /// </summary>
        private void MigrateTo12()
        {
            HardwareConfiguration.MainBoardConfiguration.ResourceReadTimeout = TimeSpan.FromSeconds(5);
        }

        private void MigrateTo13()
        {
            HardwareConfiguration.HeadBoardConfiguration.TravelBufferSize = 3;
        }

        /// <summary>
        /// Empty steps like this one change nothing but keep each version linked to the next in the
        /// chain.
        /// </summary>
        private void MigrateTo14()
        {
        }

        private void MigrateTo15()
        {
        }

        private void MigrateTo16()
        {
        }

        /// <summary>
        /// Replaces the whole list rather than editing it, so any categories loaded from the file
        /// are lost; every OperationPrimitive value gets the category "General", so an enum of
        /// three values yields three pairs, all mapped to "General".
        /// </summary>
        private void RebuildPrimitiveSortCategories()
        {
            PrimitiveSortCategories = new List<Tuple<OperationPrimitive, String>>();
            foreach (var category in Enum.GetValues(typeof(OperationPrimitive)))
            {
                PrimitiveSortCategories.Add(new Tuple<OperationPrimitive, String>((OperationPrimitive) category, "General"));
            }
        }

        private void MigrateTo17()
        {
            RebuildPrimitiveSortCategories();
        }

        /// <summary>
        /// Runs the same rebuild as 1.7, so a file at 1.7 is reset again on the way to 1.8.
        /// </summary>
        private void MigrateTo18()
        {
            RebuildPrimitiveSortCategories();
        }

        private void MigrateTo19()
        {
        }

        private void MigrateTo110()
        {
        }

        private void MigrateTo111()
        {
        }

        private void MigrateTo112()
        {
        }

        private void MigrateTo113()
        {
        }

        private void MigrateTo114()
        {
        }

        private void MigrateTo115()
        {
            LoadDefaultMaintenaceJson = true;
        }

        private void MigrateTo116()
        {
            // do nothing
        }

        private void MigrateTo117()
        {
            VerboseMaintenanceDatabase = false;
        }

        private void MigrateTo118()
        {
            ForceLoadParametersWindow = false;
        }

        private void MigrateTo119()
        {
            // Like the other non-empty steps, this assigns a fixed value without checking what was
            // loaded, so any earlier value of this timeout is replaced.
            HardwareConfiguration.HeadBoardConfiguration.FpgaUpdateTimeout = TimeSpan.FromSeconds(300);
        }

        private void MigrateTo120()
        {
            // Unlike the other hardware steps, this one writes a top-level HardwareConfiguration
            // value rather than a board sub-configuration.
            HardwareConfiguration.PrinterStatusPollingInterval = TimeSpan.FromMilliseconds(500);
        }

        private void MigrateTo121()
        {
        }
        
        private void MigrateTo122()
        {
            HardwareConfiguration.HeadBoardConfiguration.DebugProgramming = false;
        }

        private void MigrateTo123()
        {
        }

        private void MigrateTo124()
        {
        }

        private void MigrateTo125()
        {
            // do nothing
        }

        private void MigrateTo126()
        {
            // Builds the path under the shared application data folder; on Windows that is usually
            // C:\ProgramData\Brisavia\Cyclone\Packages.dat.
            LicenseDataFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Brisavia", "Cyclone", "Packages.dat");
        }

        private void MigrateTo127()
        {
            HardwareConfiguration.HeadBoardConfiguration.PcieRegisterLogLevel = LogLevel.Minimal;
        }

        private void MigrateTo128()
        {
            StateTransitionTimeout = TimeSpan.FromSeconds(120);
        }
        
        private void MigrateTo129()
        {
            HardwareConfiguration.HeadBoardConfiguration.WriteTravelTimeout = TimeSpan.FromSeconds(5);
        }
        
        /// <summary>
        /// This step and the two after it are public, so they can also be called directly, outside
        /// the migration chain.
        /// </summary>
        public void MigrateTo130()
        {
            WetWasteInterval = TimeSpan.FromSeconds(1);
        }

        public void MigrateTo131()
        {
            // do nothing
        }

        public void MigrateTo132()
        {
            // The doubled backslashes are C# escapes, so the stored path holds single backslashes.
            MaterialsUpdateHookFilePath = "C:\\Temp\\gMmaterials.txt";
            GmEngineType = GmEngineType.Golden;
        }
    }
}
