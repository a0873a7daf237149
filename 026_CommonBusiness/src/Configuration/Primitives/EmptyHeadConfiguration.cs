using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;
using static Common.Hardware.Configuration.VersionedConfiguration;
using System;
using System.Collections.Generic;

namespace Common.Business.Configuration.Primitives
{
    /// <summary>
    /// Purge configuration for emptying the head. It adds cycle count and delay to the purge base,
    /// at version 1.1.
    /// </summary>
    public sealed class EmptyHeadConfiguration : PurgeConfigurationBase, IEmptyHeadConfiguration
    {
        /// <summary>
        /// The current version of this configuration
        /// </summary>
        private static readonly Version Version = new Version(1, 1);

        /// <summary>
        /// Initializes a new instance of the <see cref="EmptyHeadConfiguration" /> class.
        /// </summary>
        public EmptyHeadConfiguration()
            : base(Version, OperationPrimitive.EmptyHead)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EmptyHeadConfiguration" /> class.
        /// </summary>
        /// <param name="alias">A unique name for the configuration</param>
        /// <param name="index">Index of the operation that this primitive configuration is used in</param>
        /// <param name="nextOperationIndex">Index of the next sequence operation after this primitive executes</param>
        /// <param name="timeout">Time duration this primitive must complete before throwing a timeout</param>
        /// <param name="purgeCycles">Number of times to repeat the purging process</param>
        /// <param name="buildDuration">Duration to extend the build before purging</param>
        /// <param name="dwellDuration">Duration to delay after before continuing</param>
        public EmptyHeadConfiguration(
            string alias,
            int index,
            int nextOperationIndex,
            TimeSpan timeout,
            int purgeCycles,
            TimeSpan buildDuration,
            TimeSpan dwellDuration,
            TimeSpan delay)
            : base(
                  Version,
                  OperationPrimitive.EmptyHead,
                  alias,
                  index,
                  nextOperationIndex,
                  timeout,
                  buildDuration,
                  dwellDuration,
                  PurgeSequenceConfiguration.Undefined)
        {
            // Cycles and delay are stored without range checks. Validity covers only cycles.
            PurgeCycles = purgeCycles;
            Delay = delay;
        }

        /// <summary>
        /// Number of times to repeat the purging process
        /// </summary>
        public int PurgeCycles { get; set; }

        /// <summary>
        /// Duration to delay after before continuing
        /// </summary>
        public TimeSpan Delay { get; set; }

        /// <summary>
        /// Indicates if the configuration is valid or not
        /// </summary>
        public override bool IsValid => PurgeCycles > 0 && base.IsValid;

        /// <summary>
        /// Migrations run in order from 0.0 to 1.1.
        /// </summary>
        protected override IEnumerable<ConfigMigration> GetMigrations()
        {
            return new[]
            {
                new ConfigMigration(new Version(0, 0), new Version(1, 0), () => { }),
                new ConfigMigration(new Version(1, 0),new Version(1, 1), () =>
                    {
                        // Configurations stored before 1.1 have no delay, so the upgrade sets it
                        // to 2 minutes and overwrites any prior value.
                        this.Delay = TimeSpan.FromMinutes(2);
                    })
            };
        }
    }
}
