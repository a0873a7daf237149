using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;
using System;

namespace Common.Business.Configuration.Primitives
{
    /// <summary>
    /// Configuration for clearing active errors, bounded by a timeout.
    /// </summary>
    public sealed class ClearActiveErrorsConfiguration : Operation.OperationConfiguration, IClearActiveErrorsConfiguration
    {

        private static readonly Version Version = new Version(1, 0);
        /// <summary>
        /// Timeout stays TimeSpan.Zero here because only the other constructor sets it.
        /// </summary>
        public ClearActiveErrorsConfiguration()
            : base(Version, OperationPrimitive.ClearActiveErrors.ToString(), 1, -1)
        {
            this.Primitive = OperationPrimitive.ClearActiveErrors;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="ClearActiveErrorsConfiguration" /> class.
        /// </summary>
        /// <param name="alias">Passed on to the configuration.</param>
        /// <param name="index">This operation's index in a sequence.</param>
        /// <param name="nextIndex">The next operation to advance to in the given sequence.</param>
        /// <param name="timeout">The maximum amount of time expected for the operation to take before failing.</param>
        public ClearActiveErrorsConfiguration(string alias, int index, int nextIndex, TimeSpan timeout)
             : base(Version, alias, index, nextIndex)
        {
            this.Primitive = OperationPrimitive.ClearActiveErrors;
            this.Timeout = timeout;
        }

        /// <summary>
        /// Gets or sets the timeout for this primitive.
        /// </summary>
        public TimeSpan Timeout { get; set; }
    }
}
