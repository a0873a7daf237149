using System;
using Common.Business.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;
using static Common.Hardware.Configuration.VersionedConfiguration;

namespace Common.Business.Configuration.Primitives
{
    /// <summary>
    /// Primitive Configuration class to move maint to SS
    /// </summary>
    /// <seealso cref="Common.Business.Configuration.Operation.OperationConfiguration" />
    /// <seealso cref="Common.Business.Interfaces.Configuration.Primitives.IMaintMoveToSsConfiguration" />
    public sealed class MaintMoveToSsConfiguration : OperationConfiguration, IMaintMoveToSsConfiguration
    {
        /// <summary>
        /// Schema version for this move, passed to OperationConfiguration.
        /// </summary>
        private static readonly Version Version = new Version(1, 0);

        /// <summary>
        ///     Gets the timeout.
        /// </summary>
        /// <value>The timeout.</value>
        public TimeSpan Timeout { get; set; }

        /// <summary>
        ///     Initializes a new instance of the <see cref="MaintMoveToSsConfiguration" /> class.
        /// </summary>
        public MaintMoveToSsConfiguration() : base(Version, OperationPrimitive.MaintMoveToSs.ToString(), 1, -1)
        {
            // Timeout stays TimeSpan.Zero here. This class adds no IsValid check on it.
            Primitive = OperationPrimitive.MaintMoveToSs;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MaintMoveToSsConfiguration" /> class.
        /// </summary>
        /// <param name="alias">The alias.</param>
        /// <param name="index">The index.</param>
        /// <param name="nextIndex">Index of the next operation.</param>
        /// <param name="timeout">The timeout.</param>
        public MaintMoveToSsConfiguration(string alias, int index, int nextIndex, TimeSpan timeout)  : base(Version, alias, index, nextIndex)
        {
            // The primitive is set in the body because the base constructor does not take it.
            Primitive = OperationPrimitive.MaintMoveToSs;
            // Stored as given, with no range check here.
            Timeout = timeout;
        }
    }
}
