using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;
using System;

namespace Common.Business.Configuration.Primitives
{
    /// <summary>
    /// Configuration for the step that cancels a job once filling timeouts reach a limit. It
    /// carries only the limit; counting and cancelling happen wherever this configuration is
    /// consumed.
    /// </summary>
    public class CancelOnFillingTimeoutConfiguration : Operation.OperationConfiguration, ICancelOnFillingTimeoutConfiguration
    {
        private static readonly Version Version = new Version(1, 0);
        /// <summary>
        /// Parameterless form used before settings are loaded: the alias is the primitive's name,
        /// index 1 and next index -1. MaxFillingTimeouts stays 0 here.
        /// </summary>
        public CancelOnFillingTimeoutConfiguration()
            : base(Version, OperationPrimitive.CancelOnFillingTimeout.ToString(), 1, -1)
        {
            Primitive = OperationPrimitive.CancelOnFillingTimeout;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="CancelOnFillingTimeoutConfiguration" /> class.
        /// </summary>
        /// <param name="alias">Passed on to the configuration.</param>
        /// <param name="index">This operation's index in a sequence.</param>
        /// <param name="nextIndex">The next operation to advance to in the given sequence.</param>
        public CancelOnFillingTimeoutConfiguration(string alias, int index, int nextIndex, int maxFillingTimeouts)
            : base(Version, alias, index, nextIndex)
        {
            Primitive = OperationPrimitive.CancelOnFillingTimeout;

            MaxFillingTimeouts = maxFillingTimeouts;
        }

        /// <summary>
        /// Upper bound on filling timeouts. No range check is made, so zero or negative values are
        /// stored as given.
        /// </summary>
        public int MaxFillingTimeouts { get; set; }
    }
}
