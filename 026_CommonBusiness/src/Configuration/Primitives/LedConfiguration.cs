using System;
using Common.Business.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;

namespace Common.Business.Configuration.Primitives
{
    /// <summary>
    ///     Configuration class for setting the tower lights to a certain pattern.
    /// </summary>
    public abstract class LedConfiguration : OperationConfiguration, ILedConfiguration
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="LedConfiguration" /> class.
        /// </summary>
        protected LedConfiguration(Version version) : base(version, string.Empty, 1, -1)
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="LedConfiguration" /> class.
        /// </summary>
        protected LedConfiguration(Version version, OperationPrimitive primitive, string alias, int index, int nextIndex, int dutyCycle, TimeSpan duration) : base(version, alias, index,
            nextIndex)
        {
            // The parameterless constructor never sets Primitive, DutyCycle or Duration, so
            // subclasses using it must assign them.
            Primitive = primitive;
            // IsValid accepts only values from 0 to 100 inclusive.
            DutyCycle = dutyCycle;
            // IsValid needs a strictly positive duration, so TimeSpan.Zero makes the configuration
            // invalid.
            Duration = duration;
        }

        /// <summary>
        ///     Gets or sets the duty cycle %
        /// </summary>
        /// <value>The duty cycle.</value>
        public int DutyCycle { get; set; }

        /// <summary>
        ///     Gets or sets the duration.
        /// </summary>
        /// <value>The duration.</value>
        public TimeSpan Duration { get; set; }

        /// <summary>
        ///     Gets a value indicating whether this <see cref="LedConfiguration" /> is valid.
        /// </summary>
        /// <value><c>true</c> if valid; otherwise, <c>false</c>.</value>
        public override bool IsValid => DutyCycle >= 0 && DutyCycle <= 100 && Duration.TotalMilliseconds > 0 && base.IsValid;
    }
}
