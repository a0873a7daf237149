/*
 * Configures the FreezeWaste primitive by reusing LedConfiguration, giving it the FreezeWaste
 * primitive, schema version 1.0, a duty cycle and a duration.
 */
using System;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;

namespace Common.Business.Configuration.Primitives
{
    public sealed class FreezeWasteConfiguration : LedConfiguration, IFreezeWasteConfiguration
    {
        private static readonly Version Version = new Version(1, 0);

        /// <summary>
        /// Passes a duty cycle of 100 and a zero duration to the LED base, along with the enum name
        /// as alias, index 1 and next index -1.
        /// </summary>
        public FreezeWasteConfiguration()
            : base(Version, OperationPrimitive.FreezeWaste, OperationPrimitive.FreezeWaste.ToString(), 1, -1, 100, TimeSpan.Zero)
        {
        }

        public FreezeWasteConfiguration(string alias, int index, int nextIndex, int dutyCycle, TimeSpan duration)
            : base(Version, OperationPrimitive.FreezeWaste, alias, index, nextIndex, dutyCycle, duration)
        {
        }
    }
}
