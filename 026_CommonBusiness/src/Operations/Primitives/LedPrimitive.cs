/*
 * Base for LED primitives that copies a duty cycle and a duration from a validated configuration
 * into read-only properties.
 */
using System;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Hardware.Interfaces.Printer;
using Common.Services.Interfaces.Errors;
using Common.Utilities;

namespace Common.Business.Operations.Primitives
{
    public abstract class LedPrimitive : Primitive, ILed
    {
        protected LedPrimitive(OperationPrimitive uniquePrimitive, ILedConfiguration configuration, IPrinter printer, 
            IErrorHandler errorHandler, IParameterManager parameterManager) 
            : base(uniquePrimitive, configuration, printer, errorHandler, parameterManager)
        {
            if (!configuration.IsValid)
                throw new ArgumentOutOfRangeException(nameof(configuration));

            // Both values are read once here, so later changes to the configuration object do not
            // reach this primitive.
            DutyCycle = configuration.DutyCycle;
            Duration = configuration.Duration;
        }

        /// <summary>
        /// The Units attributes tag DutyCycle as a percentage and Duration as seconds.
        /// </summary>
        [Units(Services.Units.Percent)]
        public int DutyCycle { get; }
        [Units(Services.Units.Seconds)]
        public TimeSpan Duration { get; }
    }
}
