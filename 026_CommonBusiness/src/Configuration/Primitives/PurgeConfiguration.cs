/*
 * Fixes PurgeConfigurationBase to the Purge primitive at settings version 1.0; the durations,
 * timeout, sequence and IsValid all live in the base class.
 */
using System;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;
using static Common.Hardware.Configuration.VersionedConfiguration;

namespace Common.Business.Configuration.Primitives
{
    public sealed class PurgeConfiguration : PurgeConfigurationBase
    {
        private static readonly Version Version = new (1, 0);

        public PurgeConfiguration() : base(Version, OperationPrimitive.Purge)
        {
        }

        /// <summary>
        /// Forwards every argument unchanged; purgeConfiguration becomes the base's
        /// PurgeSeqConfiguration.
        /// </summary>
        public PurgeConfiguration(string alias, int index, int nextOperationIndex, TimeSpan timeout, TimeSpan buildDuration,
            TimeSpan dwellDuration, PurgeSequenceConfiguration purgeConfiguration) : base(Version, OperationPrimitive.Purge, alias, index,
            nextOperationIndex, timeout, buildDuration, dwellDuration, purgeConfiguration)
        {
        }
    }
}
