using System;
using Common.Business.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;
using static Common.Hardware.Configuration.VersionedConfiguration;

namespace Common.Business.Configuration.Primitives
{
    /// <summary>
    /// Primitive Configuration class to move maint to wipe in
    /// </summary>
    /// <seealso cref="Common.Business.Configuration.Operation.OperationConfiguration" />
    /// <seealso cref="Common.Business.Interfaces.Configuration.Primitives.IMaintMoveToWipeInConfiguration" />
    public sealed class MaintMoveToWipeInConfiguration : OperationConfiguration, IMaintMoveToWipeInConfiguration
    {
        /// <summary>
        /// Schema version for the move to wipe-in, passed to OperationConfiguration.
        /// </summary>
        private static readonly Version Version = new Version(1, 0);

        /// <summary>
        ///     Gets the timeout.
        /// </summary>
        /// <value>The timeout.</value>
        public TimeSpan Timeout { get; set; }

        /// <summary>
        ///     Initializes a new instance of the <see cref="MaintMoveToWipeInConfiguration" /> class.
        /// </summary>
        public MaintMoveToWipeInConfiguration() : base(Version, OperationPrimitive.MaintMoveToWipeIn.ToString(), 1, -1)
        {
            // Timeout stays TimeSpan.Zero here. This class adds no IsValid override to catch that.
            Primitive = OperationPrimitive.MaintMoveToWipeIn;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MaintMoveToWipeInConfiguration" /> class.
        /// </summary>
        /// <param name="alias">The alias.</param>
        /// <param name="index">The index.</param>
        /// <param name="nextIndex">Index of the next operation.</param>
        /// <param name="timeout">The timeout.</param>
        public MaintMoveToWipeInConfiguration(string alias, int index, int nextIndex, TimeSpan timeout)  : base(Version, alias, index, nextIndex)
        {
            // Every constructor has to set the primitive, because the base constructor does not.
            Primitive = OperationPrimitive.MaintMoveToWipeIn;
            // Stored as given, with no range check here.
            Timeout = timeout;
        }
    }
}
