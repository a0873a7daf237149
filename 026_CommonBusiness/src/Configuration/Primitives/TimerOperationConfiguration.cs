using System;

using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;

namespace Common.Business.Configuration.Primitives
{
    /// <summary>
    /// Defines the configuration for the TimerOperation operation.
    /// </summary>
    /// <seealso cref="Operation.OperationConfiguration" />
    /// <seealso cref="ITimerOperationConfiguration" />
    public sealed class TimerOperationConfiguration : Operation.OperationConfiguration, ITimerOperationConfiguration
    {
        #region Public types/data

        /// <summary>
        /// Schema version for saved configurations; still 1.0, so no migrations are defined.
        /// </summary>
        private static readonly Version Version = new Version(1, 0);

        #endregion
        #region Public methods

        /// <summary>
        /// Initializes a new instance of the <see cref="TimerOperationConfiguration"/> class.
        /// </summary>
        public TimerOperationConfiguration()
            : base(Version, OperationPrimitive.TimerOperation.ToString(), 1, -1)
        {
            // With no IsValid override, a zero Timeout is accepted.
            Primitive = OperationPrimitive.TimerOperation;
            // A fresh instance starts as a Set timer with a zero timeout.
            TimerOperationType = TimerOperationType.Set;
            Timeout = TimeSpan.FromSeconds(0);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TimerOperationConfiguration" /> class.
        /// </summary>
        /// <param name="alias">The alias.</param>
        /// <param name="index">The index.</param>
        /// <param name="nextOperationIndex">Index of the next operation.</param>
        /// <param name="type">The type.</param>
        /// <param name="timeout">The timeout.</param>
        public TimerOperationConfiguration(string alias, int index, int nextOperationIndex, TimerOperationType type, TimeSpan timeout)
            : base(Version, alias, index, nextOperationIndex)
        {
            Primitive = OperationPrimitive.TimerOperation;
            TimerOperationType = type;
            Timeout = timeout;
        }

        #endregion

        #region ITimerOperationConfiguration Members

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>The type.</value>
        public TimerOperationType TimerOperationType { get; set; }


        /// <summary>
        /// Gets or sets the timeout.
        /// </summary>
        /// <value>
        /// The timeout.
        /// </value>
        public TimeSpan Timeout { get; set; }

        #endregion
    }
}
