using System;
using System.Collections.Generic;
using Common.Business.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;
using Common.Hardware.Configuration;
using Common.Business.Interfaces.Operations;

namespace Common.Business.Configuration.Primitives
{
    /// <summary>
    /// The concrete class that implements the "Air Blast Configuration Primitive" in the Crux Service Interface
    /// </summary>
    public sealed class AirBlastFinalizeConfiguration : OperationConfiguration, IAirBlastFinalizeConfiguration, IAirBlastFinalize
    {
        /// <summary>
        /// The default constructor gives the alias AirBlast. Both constructors set Primitive to
        /// AirBlastFinalize.
        /// </summary>
        private static readonly Version Version = new Version(1, 0);

        /// <summary>
        /// Creates a default configuration object
        /// </summary>
        public AirBlastFinalizeConfiguration() : base(Version, OperationPrimitive.AirBlast.ToString(), 1, -1)
        {
            Primitive = OperationPrimitive.AirBlastFinalize;
        }

        /// <summary>
        /// Creates a configuration object for the primitive
        /// </summary>
        /// <param name="alias">The name of the primitive</param>
        /// <param name="index">The current operation index</param>
        /// /// <param name="nextIndex">The next operation index</param>
        /// <param name="timeout">The amount of time that should be delayed before continuing after the purge completes</param>
        public AirBlastFinalizeConfiguration(string alias, int index, int nextIndex, TimeSpan timeout) : base(Version, alias, index, nextIndex)
        {
            // The alias is free text. Only this assignment marks the primitive as a finalize step.
            Primitive = OperationPrimitive.AirBlastFinalize;
            Timeout = timeout;
        }

        /// <summary>
        /// This property will be the amount of time that should be delayed before continuing after the purge completes
        /// </summary>
        public TimeSpan Timeout { get; set; }

        /// <summary>
        /// There is only one migration step, so nothing is filled in for older files.
        /// </summary>
        protected override IEnumerable<ConfigMigration> GetMigrations()
        {
            return new[]
            {
                new ConfigMigration(new Version(0, 0), new Version(1, 0), () => { })
            };
        }

        /// <summary>
        /// A zero Timeout makes the configuration invalid, and so does the default constructor's
        /// value.
        /// </summary>
        public override bool IsValid => Timeout.TotalMilliseconds > 0 && base.IsValid;
    }
}
