/*
 * Holds the settings for running a roller: a speed in Rps, a run time, a timeout, and On and
 * Variable switches. The settings version is 1.1, reached through a chain of empty migration
 * steps. IsValid requires both times to be positive and the speed to be non-negative.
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
    public sealed class RollerConfiguration : OperationConfiguration, IRollerConfiguration,IRoller
    {
        private static readonly Version Version = new (1, 1);

        /// <summary>
        /// Rps, RunTime and Timeout stay at zero here, so a configuration built this way fails
        /// IsValid until both times are set.
        /// </summary>
        public RollerConfiguration() : base(Version, OperationPrimitive.RunRoller.ToString(), 1, -1)
        {
            Primitive = OperationPrimitive.RunRoller;
        }

        public RollerConfiguration(string alias, int index, int nextIndex, float rps, TimeSpan runtime, TimeSpan timeout,
            bool on, bool variable) : base(Version, alias, index, nextIndex)
        {
            Primitive = OperationPrimitive.RunRoller;
            Rps = rps;
            RunTime = runtime;
            Timeout = timeout;
            On = on;
            Variable = variable;
        }

        public float Rps { get; set; }

        public TimeSpan RunTime { get; set; }

        public bool On { get; set; }

        public bool Variable { get; set; }

        public TimeSpan Timeout { get; set; }

        /// <summary>
        /// A speed of 0 is accepted but a negative speed is not, and a NaN Rps fails because NaN
        /// compares false with 0. On and Variable are never checked. For example, Rps 2.5 with
        /// RunTime 500 ms and Timeout 0 is invalid.
        /// </summary>
        public override bool IsValid => Rps >= 0
                                        && RunTime.TotalMilliseconds > 0
                                        && Timeout.TotalMilliseconds > 0
                                        && base.IsValid;

        protected override System.Collections.Generic.IEnumerable<Hardware.Configuration.VersionedConfiguration.ConfigMigration> GetMigrations()
        {
            // The steps go from 0.0 to 1.0 and then to 1.1, ending at this class's Version; both
            // actions are empty.
            return new[]
            {
                new ConfigMigration(new Version(0, 0), new Version(1, 0),
                    () => {
                    }),
	    
              new ConfigMigration(new Version(1, 0), new Version(1, 1),
                    () => {
                    }),
            };
        }
    }
}
