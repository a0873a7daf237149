using System;
using Common.Business.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;
using static Common.Hardware.Configuration.VersionedConfiguration;

namespace Common.Business.Configuration.Primitives
{
    /// <summary>
    ///     Primitive configuration class to move the absolute theta value
    /// </summary>
    public class MoveThetaAbsConfiguration : OperationConfiguration, IMoveThetaAbsConfiguration
    {
        /// <summary>
        /// Schema version for this class. Unlike the sibling classes, it has no parameterless
        /// constructor.
        /// </summary>
        private static readonly Version Version = new Version(1, 0);

        /// <summary>
        ///     Gets the timeout.
        /// </summary>
        public TimeSpan Timeout { get; set; }

        /// <summary>
        /// Gets a value indicating whether this <see cref="MoveThetaAbsConfiguration" /> is valid.
        /// </summary>
        /// <value><c>true</c> if valid; otherwise, false.</value>
        public override bool IsValid => Timeout.TotalMilliseconds > 0 && base.IsValid;

        /// <summary>
        /// Getter-only, so it can be set only in the constructor.
        /// </summary>
        public int SpeedMicroRps { get; }
        /// <summary>
        /// Getter-only, fixed at construction.
        /// </summary>
        public int DelayMs { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="MoveThetaAbsConfiguration" /> class.
        /// </summary>
        public MoveThetaAbsConfiguration(string alias, int index, int nextOperationIndex, TimeSpan timeout, int speedMicroRps, int delayMs) : base(Version, alias, index, nextOperationIndex)
        {
            // The primitive is set in the body because the base constructor does not take it.
            Primitive = OperationPrimitive.MoveThetaAbs;
            // The base constructor already received this index, and it is assigned again here.
            Index = index;
            // The base constructor already received this value, and it is assigned again here.
            NextOperationIndex = nextOperationIndex;
            // Must be greater than zero, or IsValid returns false.
            Timeout = timeout;
            // Stored without a range check.
            SpeedMicroRps = speedMicroRps;
            // Stored without a range check.
            DelayMs = delayMs;
        }
    }
}
