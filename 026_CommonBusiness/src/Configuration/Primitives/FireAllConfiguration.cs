/*
 * Configures the FireAll primitive: which channel parity to fire, frequency, fire count, duration,
 * timeout and whether to use the error module id. The schema is at version 1.2, and GetMigrations
 * lists the steps from 0.0 up to it. IsValid adds range checks on frequency, count and duration.
 */
using System;
using System.Collections.Generic;
using Common.Business.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;
using Common.Hardware.Configuration;

namespace Common.Business.Configuration.Primitives
{
    public class FireAllConfiguration : OperationConfiguration, IFireAllConfiguration
    {
        /// <summary>
        /// The last migration step in GetMigrations ends at 1.2, which is the same value as this
        /// one.
        /// </summary>
        private static readonly Version Version = new Version(1, 2);

        public FireAllConfiguration()
            : base(Version, OperationPrimitive.FireAll.ToString(), 1, -1)
        {
            Primitive = OperationPrimitive.FireAll;
        }

        /// <summary>
        /// Lets a derived type pass its own version. Primitive is not assigned here, so the derived
        /// type sets it.
        /// </summary>
        protected FireAllConfiguration(Version version, string alias, int index, int nextIndex)
            : base(version, alias, index, nextIndex)
        {
        }

        public FireAllConfiguration(string alias, int index, int nextIndex, bool oddChannels, bool evenChannels, int frequencyHz, int numFires,
            TimeSpan duration, bool useErrorModuleId, TimeSpan timeout)
            : base(Version, alias, index, nextIndex)
        {
            Primitive = OperationPrimitive.FireAll;

            OddChannels = oddChannels;
            EvenChannels = evenChannels;
            FrequencyHz = frequencyHz;
            NumFires = numFires;
            Duration = duration;
            UseErrorModuleId = useErrorModuleId;
            Timeout = timeout;
        }

        /// <summary>
        /// There are three chained steps, each going from one version to the next. Only the step
        /// from 1.1 to 1.2 changes any state.
        /// </summary>
        protected override IEnumerable<ConfigMigration> GetMigrations()
        {
            return new[]
            {
                new ConfigMigration(new Version(0, 0), new Version(1, 0), () =>
                {
                }),
                new ConfigMigration(new Version(1, 0), new Version(1, 1), () =>
                {
                }),
                new ConfigMigration(new Version(1, 1), new Version(1, 2), () =>
                {
                    // UseErrorModuleId gets an explicit false when moving to 1.2, so an older
                    // config arrives with the flag off.
                    UseErrorModuleId = false;
                })
            };
        }

        public bool OddChannels { get; set; }

        public bool EvenChannels { get; set; }

        public int FrequencyHz { get; set; }

        public int NumFires { get; set; }

        public TimeSpan Duration { get; set; }


        public bool UseErrorModuleId { get; set; }


        public TimeSpan Timeout { get; set; }

        /// <summary>
        /// Each of the three range checks must hold, and so must the base check. The parameterless
        /// constructor leaves FrequencyHz at 0, so such an instance fails until it is set. NumFires
        /// may be -1, and the value -2 fails. A Duration of TimeSpan.Zero passes. Timeout is not
        /// checked.
        /// </summary>
        public override bool IsValid => FrequencyHz > 0 && 
                                        NumFires >= -1 && 
                                        Duration >= TimeSpan.Zero && base.IsValid;
    }
}
