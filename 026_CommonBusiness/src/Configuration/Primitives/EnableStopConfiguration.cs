/*
 * Holds the settings for the EnableStop operation primitive: which stage to run and a timeout, on
 * top of the alias, index and next index that both constructors hand to the OperationConfiguration
 * base with schema version 1.0. The parameterless constructor uses the primitive's enum name as
 * alias, index 1 and next index -1, and starts at the Enable stage.
 */
using System;
using System.Collections.Generic;
using Common.Business.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;
using Common.Hardware.Configuration;

namespace Common.Business.Configuration.Primitives
{
    public sealed class EnableStopConfiguration : OperationConfiguration, IEnableStopConfiguration
    {
        private static readonly Version Version = new Version(1, 0);

        public EnableStopConfiguration()
            : base(Version, OperationPrimitive.EnableStop.ToString(), 1, -1)
        {
            Primitive = OperationPrimitive.EnableStop;

            // Timeout is not set here, so it stays at TimeSpan.Zero.
            EnableStopStage = EnableStopStageId.Enable;
        }

        public EnableStopConfiguration(string alias, int index, int nextIndex, TimeSpan timeout, EnableStopStageId enableStopStage)
            : base(Version, alias, index, nextIndex)
        {
            Primitive = OperationPrimitive.EnableStop;

            Timeout = timeout;
            EnableStopStage = enableStopStage;
        }

        public TimeSpan Timeout { get; set; }

        /// <summary>
        /// One migration step, from 0.0 to 1.0, whose body is empty, so no property changes between
        /// those versions.
        /// </summary>
        protected override IEnumerable<ConfigMigration> GetMigrations()
        {
            return new[]
            {
                new ConfigMigration(new Version(0, 0), new Version(1, 0), () =>
                {
                })
            };
        }

        /// <summary>
        /// Adds no check of its own: neither Timeout nor EnableStopStage is tested here, so a zero
        /// timeout passes whenever the base check passes.
        /// </summary>
        public override bool IsValid => base.IsValid;

        public EnableStopStageId EnableStopStage { get; set; }
    }
}
