using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;
using System;

namespace Common.Business.Configuration.Primitives
{
    /// <summary>
    /// Configuration for the step that cancels a job once travel id mismatches reach a limit. It
    /// holds only that limit.
    /// </summary>
    public class CancelOnTravelIdMismatchConfiguration : Operation.OperationConfiguration, ICancelOnTravelIdMismatchConfiguration
    {
        private static readonly Version Version = new Version(1, 0);
        /// <summary>
        /// Parameterless form: the alias is the primitive name, index 1 and next -1. The limit
        /// defaults to 0.
        /// </summary>
        public CancelOnTravelIdMismatchConfiguration()
            : base(Version, OperationPrimitive.CancelOnTravelIdMismatch.ToString(), 1, -1)
        {
            Primitive = OperationPrimitive.CancelOnTravelIdMismatch;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="CancelOnTravelIdMismatchConfiguration" /> class.
        /// </summary>
        /// <param name="alias">Passed on to the configuration.</param>
        /// <param name="index">This operation's index in a sequence.</param>
        /// <param name="nextIndex">The next operation to advance to in the given sequence.</param>
        /// <param name="maxTravelIdMismatches">Maximum travel id mismatches before failing the job.</param>
        public CancelOnTravelIdMismatchConfiguration(string alias, int index, int nextIndex, int maxTravelIdMismatches)
            : base(Version, alias, index, nextIndex)
        {
            Primitive = OperationPrimitive.CancelOnTravelIdMismatch;

            MaxTravelIdMismatches = maxTravelIdMismatches;
        }

        /// <summary>
        /// Upper bound on mismatches. The value is not validated.
        /// </summary>
        public int MaxTravelIdMismatches { get; set; }
    }
}
