/*
 * Holds the waste curing settings as a versioned configuration whose current version is 1.5.
 * GetMigrations returns an unbroken chain of steps from 0.0 up to 1.5, each assigning defaults to
 * some properties; for example the 1.2 to 1.3 step sets LogInterval to 30 seconds. The three inlet
 * settings share one shape, given by WasteInletConfiguration.
 */
using System;
using System.Collections.Generic;
using Common.Business.Interfaces.Configuration;
using Common.Hardware.Configuration;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.Configuration
{
    public sealed class WasteCuringConfiguration : VersionedConfiguration, IWasteCuringConfiguration
    {
        /// <summary>
        /// Equals the target of the last migration step, which closes the chain at 1.5.
        /// </summary>
        private static readonly Version Version = new Version(1, 5);

        public WasteCuringConfiguration() : base(Version) { }

        protected override IEnumerable<ConfigMigration> GetMigrations()
        {
            return new[]
            {
                new ConfigMigration(new Version(0, 0), new Version(1, 0), () => { }),
                new ConfigMigration(new Version(1, 0), new Version(1, 1), () => DosageUnitThreshold = 5.0f),
                new ConfigMigration(new Version(1, 1), new Version(1, 2), () => Comment = "WC_Parameters_Version_2.1"),
                new ConfigMigration(new Version(1, 2), new Version(1, 3), () => LogInterval = TimeSpan.FromSeconds(30)),
                new ConfigMigration(new Version(1, 3), new Version(1, 4), () =>
                {
                    // These three defaults are set together in one step: a 5-minute cure interval,
                    // a 60-minute pipeline continue time and a scaling factor of 1.2.
                    MaxCureInterval = TimeSpan.FromMinutes(5.0);
                    PipelineEmptyContinueTime = TimeSpan.FromMinutes(60.0);
                    ScalingFactor = 1.2f;
                })
                ,new ConfigMigration(new Version(1, 4), new Version(1, 5), () =>
                        PipelineLogLevel = LogLevel.Info)
            };
        }

        public string Comment { get; set; }

        public TimeSpan ShiftInterval { get; set; }

        public float DosageUnitThreshold { get; set; }

        /// <summary>
        /// The inlet settings are interface-typed and stay null until assigned; the constructor
        /// does not create them.
        /// </summary>
        public IWasteInletConfiguration ServiceStationHighRateInlet { get; set; }

        public IWasteInletConfiguration ServiceStationLowRateInlet { get; set; }

        public IWasteInletConfiguration RollerInlet { get; set; }

        public int MaxWasteVolume { get; set; }

        public float RollerWastePercentage { get; set; }

        /// <summary>
        /// Stays null until assigned; the constructor does not allocate it.
        /// </summary>
        public float[] DropVolumeByChannelMl { get; set; }

        public TimeSpan LogInterval { get; set; }

        public TimeSpan MaxCureInterval { get; set; }

        public TimeSpan PipelineEmptyContinueTime { get; set; }

        public float ScalingFactor { get; set; }

        public LogLevel PipelineLogLevel { get; set; }
    }
}
