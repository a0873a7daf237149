using System;
using System.Collections.Generic;
using Common.Business.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;
using static Common.Hardware.Configuration.VersionedConfiguration;

namespace Common.Business.Configuration.Primitives
{
    /// <summary>
    /// Primitive Configuration class to move maint wipe in
    /// </summary>
    /// <seealso cref="Common.Business.Configuration.Operation.OperationConfiguration" />
    /// <seealso cref="Common.Business.Interfaces.Configuration.Primitives.IMaintWipeInConfiguration" />
    public sealed class MaintWipeInConfiguration : OperationConfiguration, IMaintWipeInConfiguration
    {
        /// <summary>
        /// Version 1.1 must equal the target of the last migration below. A new version needs its
        /// own migration step.
        /// </summary>
        private static readonly Version Version = new Version(1, 1);

        /// <summary>
        ///     Gets the timeout.
        /// </summary>
        /// <value>The timeout.</value>
        public TimeSpan Timeout { get; set; }

        /// <summary>
        /// Gets or sets the speed.
        /// </summary>
        /// <value>The speed.</value>
        public int Speed { get; set; }

        /// <summary>
        ///     Initializes a new instance of the <see cref="MaintWipeInConfiguration" /> class.
        /// </summary>
        public MaintWipeInConfiguration() : base(Version, OperationPrimitive.MaintWipeIn.ToString(), 1, -1)
        {
            // Speed stays 0 and Timeout stays TimeSpan.Zero for a default-constructed instance.
            Primitive = OperationPrimitive.MaintWipeIn;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MaintWipeInConfiguration" /> class.
        /// </summary>
        /// <param name="alias">The alias.</param>
        /// <param name="index">The index.</param>
        /// <param name="nextIndex">Index of the next operation.</param>
        /// <param name="timeout">The timeout.</param>
        /// <param name="speed">The speed.</param>
        public MaintWipeInConfiguration(string alias, int index, int nextIndex, TimeSpan timeout, int speed)  : base(Version, alias, index, nextIndex)
        {
            // The primitive is set in the body because the base constructor does not receive it.
            Primitive = OperationPrimitive.MaintWipeIn;
            // Not range checked here.
            Timeout = timeout;
            // Stored as given, without bounds.
            Speed = speed;
        }

        /// <summary>
        /// Gets the migrations.
        /// </summary>
        /// <returns>
        /// IEnumerable&lt;ConfigMigration&gt;.
        /// </returns>
        protected override IEnumerable<ConfigMigration> GetMigrations()
        {
            // Migration steps are chained from 0.0 to 1.0 and then from 1.0 to 1.1. The first step
            // changes nothing.
            return new[]
            {
                new ConfigMigration(new Version(0,0), new Version(1, 0), () =>
                {}),

                new ConfigMigration(new Version(1, 0), new Version(1, 1), () =>
                {
                    // Settings saved at 1.0 lack a speed, so the 1.1 step assigns this fixed
                    // value.
                    Speed = 11906;
                })
            };
        }
    }
}
