using System;

using Common.Business.Operations;
using Common.Hardware.Interfaces.Drawing;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Operations;

namespace Common.Business.Configuration.Primitives
{
    /// <summary>
    /// The concrete class that implements the "Along Cartridge Waste Cure Primitive" in the Crux Service Interface
    /// </summary>
    public sealed class AlongWasteCureConfiguration : LedConfiguration, IAlongWasteCureConfiguration, ILed
    {
        /// <summary>
        /// The default has a duty cycle of 100 and a zero duration. The checks, if any, live in
        /// LedConfiguration.
        /// </summary>
        private static readonly Version Version = new Version(1, 0);

        /// <summary>
        /// Creates a default configuration object
        /// </summary>
        public AlongWasteCureConfiguration() : base(Version, OperationPrimitive.AlongWasteCure, OperationPrimitive.AlongWasteCure.ToString(), 1, -1, 100, TimeSpan.Zero) { }

        /// <summary>
        /// Creates a configuration object for the primitive
        /// </summary>
        /// <param name="alias">The name of the primitive</param>
        /// <param name="index">The current operation index</param>
        /// <param name="nextIndex">The next operation index</param>
        /// <param name="dutyCycle">The duty cycle of the waste UV LEDs</param>
        /// <param name="duration">The duration in which to turn on the LEDs</param>
        public AlongWasteCureConfiguration(string alias, int index, int nextIndex, int dutyCycle, TimeSpan duration)
            : base(Version, OperationPrimitive.AlongWasteCure, alias, index, nextIndex, dutyCycle, duration)
        {
        }
    }
}
