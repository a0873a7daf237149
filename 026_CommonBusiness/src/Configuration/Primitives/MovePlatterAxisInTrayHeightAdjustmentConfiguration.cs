using System;
using Common.Business.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;
using static Common.Hardware.Configuration.VersionedConfiguration;

namespace Common.Business.Configuration.Primitives
{
    /// <summary>
    /// Configuration class for MovePlatterAxisInTrayHeightAdjustment
    /// </summary>
    /// <seealso cref="OperationConfiguration" />
    /// <seealso cref="IMovePlatterAxisInTrayHeightAdjustmentConfiguration" />
    public sealed class MovePlatterAxisInTrayHeightAdjustmentConfiguration : OperationConfiguration, IMovePlatterAxisInTrayHeightAdjustmentConfiguration
    {
        /// <summary>
        /// Schema version for this class, passed to OperationConfiguration.
        /// </summary>
        private static readonly Version Version = new Version(1, 0);

        /// <summary>
        /// Initializes a new instance of the <see cref="MovePlatterAxisInTrayHeightAdjustmentConfiguration" /> class.
        /// </summary>
        public MovePlatterAxisInTrayHeightAdjustmentConfiguration() : base(
            Version, OperationPrimitive.MovePlatterAxisInTrayHeightAdjustment.ToString(), 1, -1)
        {
            // The primitive is set in the body because the base constructor does not take it.
            Primitive = OperationPrimitive.MovePlatterAxisInTrayHeightAdjustment;
            // Uses 10 ms rather than zero, so the default instance passes the positive-timeout
            // check in IsValid.
            Timeout = TimeSpan.FromMilliseconds(10);
            // Speed is not part of IsValid, so 0 is accepted.
            Speed = 0;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MovePlatterAxisInTrayHeightAdjustmentConfiguration" /> class.
        /// </summary>
        /// <param name="alias">The alias.</param>
        /// <param name="index">The index.</param>
        /// <param name="nextOperationIndex">Index of the next operation.</param>
        /// <param name="timeout">The timeout.</param>
        /// <param name="speed">The speed.</param>
        public MovePlatterAxisInTrayHeightAdjustmentConfiguration(string alias, int index, int nextOperationIndex, TimeSpan timeout, int speed) : base(
            Version, alias, index, nextOperationIndex)
        {
            // Each constructor must set the primitive itself.
            Primitive = OperationPrimitive.MovePlatterAxisInTrayHeightAdjustment;
            // Must be greater than zero for IsValid. For example, TimeSpan.Zero makes the
            // configuration invalid.
            Timeout = timeout;
            // Stored as given, without bounds.
            Speed = speed;
        }

        /// <summary>
        /// Gets or sets the speed.
        /// </summary>
        /// <value>The speed.</value>
        public int Speed { get; set; }

        /// <summary>
        ///     Gets the timeout.
        /// </summary>
        /// <value>The timeout.</value>
        public TimeSpan Timeout { get; set; }

        /// <summary>
        /// Gets a value indicating whether this <see cref="MovePlatterAxisInTrayHeightAdjustmentConfiguration" /> is valid.
        /// </summary>
        /// <value><c>true</c> if valid; otherwise, false.</value>
        public override bool IsValid => Timeout.TotalMilliseconds > 0 && base.IsValid;
    }
}
