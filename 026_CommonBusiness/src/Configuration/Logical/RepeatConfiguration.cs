/*
 * Holds the settings of a repeat step: a target index to repeat, a repeat count, an optional
 * parameter that supplies the count, and a progress-update flag, alongside the shared index and
 * next-index fields. The validity check keeps the three indexes distinct and requires a known
 * parameter when the parameter option is on. The 1.0-to-1.1 migration gives migrated records a
 * false progress flag.
 */
using System;
using System.Collections.Generic;
using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Operations;
using static Common.Hardware.Configuration.VersionedConfiguration;
using Common.Services;

namespace Common.Business.Configuration.Logical
{
    public sealed class RepeatConfiguration : Operation.OperationConfiguration, IRepeatConfiguration
    {
        private static readonly Version Version = new Version(1, 1);

        /// <summary>
        /// Defaults are repeat target -1, one repeat, parameter option off with Unknown, and no
        /// progress updates.
        /// </summary>
        public RepeatConfiguration()
            : base(Version, OperationPrimitive.Repeat.ToString())
        {
            this.Primitive = OperationPrimitive.Repeat;
            this.RepeatOperationIndex = -1;
            this.NumRepeats = 1;
            this.UseParameter = false;
            this.Parameter = ParameterIDs.Unknown;
            this.IsUpdateProgress = false;
        }

        public RepeatConfiguration(
            string alias,
            int index,
            int nextOperationIndex,
            int repeatOperationIndex,
            int numRepeats,
            bool useParameter,
            ParameterIDs parameter,
            bool isUpdateProgress)
            : base(Version, alias, index, nextOperationIndex)
        {
            this.Primitive = OperationPrimitive.Repeat;
            this.RepeatOperationIndex = repeatOperationIndex;
            this.NumRepeats = numRepeats;
            this.UseParameter = useParameter;
            this.Parameter = parameter;
            this.IsUpdateProgress = isUpdateProgress;
        }

        public bool UseParameter { get; set; }

        public ParameterIDs Parameter { get; set; }

        public int NumRepeats { get; set; }

        public int RepeatOperationIndex { get; set; }

        public bool IsUpdateProgress { get; set; }

        public override bool IsValid
        {
            get
            {
                // NumRepeats may be 0. The three indexes must all differ, so a repeat target of -1
                // fails when the next index is also -1. The last clause reduces to this rule: when
                // UseParameter is on, Parameter must not be Unknown.
                return this.Index > 0 &&
                       this.NumRepeats > -1 &&
                       this.NextOperationIndex >= -1 &&
                       this.RepeatOperationIndex >= -1 &&
                       this.Index != this.NextOperationIndex &&
                       this.Index != this.RepeatOperationIndex &&
                       this.RepeatOperationIndex != this.NextOperationIndex &&
                       (!this.UseParameter || (this.UseParameter && this.Parameter != ParameterIDs.Unknown));
            }
        }

        protected override IEnumerable<ConfigMigration> GetMigrations()
        {
            return new[]
            {
                new ConfigMigration(new Version(0, 0), new Version(1, 0), () => { }),
                new ConfigMigration(new Version(1, 0), new Version(1, 1), () =>
                {
                    // Records migrated from 1.0 get the progress flag set to false.
                    this.IsUpdateProgress = false;
                })
            };
        }
    }
}
