/*
 * Holds the shared settings for purge-style operation steps: a build duration, a dwell duration,
 * an overall timeout and a purge sequence. Derived classes supply their own Version and
 * OperationPrimitive, so this one base can serve more than one primitive. IsValid puts the three
 * time checks ahead of OperationConfiguration's own check.
 */
using System;
using Common.Business.Configuration.Operation;
using Common.Business.Configuration.Primitives.Subsystems;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;
using static Common.Hardware.Configuration.VersionedConfiguration;

namespace Common.Business.Configuration.Primitives
{
    public abstract class PurgeConfigurationBase : OperationConfiguration, IPurgeConfiguration, IBuildDwell
    {
        /// <summary>
        /// This short path sets Primitive but leaves the durations and PurgeSeqConfiguration at
        /// their defaults. IsValid is false until both durations and the timeout are set above
        /// zero.
        /// </summary>
        protected PurgeConfigurationBase(Version version, OperationPrimitive primitive) : base(version, primitive.ToString(), 1, -1)
        {
            Primitive = primitive;
        }

        protected PurgeConfigurationBase(Version version, OperationPrimitive primitive, string alias, int index, int nextOperationIndex, TimeSpan timeout,
            TimeSpan buildDuration, TimeSpan dwellDuration, PurgeSequenceConfiguration purgeConfiguration) : base(version, alias, index, nextOperationIndex)
        {
            Primitive = primitive;
            Alias = alias;
            BuildDuration = buildDuration;
            DwellDuration = dwellDuration;
            Timeout = timeout;
            PurgeSeqConfiguration = purgeConfiguration;
        }

        public TimeSpan BuildDuration { get; set; }

        public TimeSpan DwellDuration { get; set; }

        public TimeSpan Timeout { get; set; }

        public PurgeSequenceConfiguration PurgeSeqConfiguration { get; set; }

        /// <summary>
        /// The checks run left to right and stop at the first failure, so base.IsValid is reached
        /// only when all three times are positive; for example, a 2 s build, a 0 s dwell and a 30 s
        /// timeout is invalid. PurgeSeqConfiguration is not inspected here.
        /// </summary>
        public override bool IsValid => BuildDuration > TimeSpan.Zero && DwellDuration > TimeSpan.Zero && Timeout.TotalMilliseconds > 0 && base.IsValid;
    }
}
