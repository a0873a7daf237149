using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;
using System;

namespace Common.Business.Configuration.Primitives
{
    /// <summary>
    /// Configuration for the step that cancels a job once theta encoder errors reach a limit. It is
    /// built as a platter axis move and shares the move settings of the roller knock and theta
    /// stall variants.
    /// </summary>
    public class CancelOnThetaEncoderErrorConfiguration : AxisMoveConfiguration, ICancelOnThetaEncoderErrorConfiguration
    {
        private static readonly Version Version = new Version(1, 0);
        /// <summary>
        /// Parameterless form with placeholder move settings: a 10 ms timeout, 0f and 0. The alias
        /// is MovePlatterAxis's name, not this primitive's.
        /// </summary>
        public CancelOnThetaEncoderErrorConfiguration()
            : base(
                   Version,
                   OperationPrimitive.CancelOnThetaEncoderError,
                   OperationPrimitive.MovePlatterAxis.ToString(),
                   1, -1,
                   TimeSpan.FromMilliseconds(10),
                   0f,
                   0,
                   false)
        {
            Primitive = OperationPrimitive.CancelOnThetaEncoderError;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="CancelOnThetaEncoderErrorConfiguration" /> class.
        /// </summary>
        /// <param name="alias">Passed on to the configuration.</param>
        /// <param name="index">This operation's index in a sequence.</param>
        /// <param name="nextIndex">The next operation to advance to in the given sequence.</param>
        /// <param name="maxThetaEncoderErrors">Maximum theta encoder errors before failing the job.</param>
        public CancelOnThetaEncoderErrorConfiguration(string alias, int index, int nextIndex, int maxThetaEncoderErrors)
            : base(
                   Version,
                   OperationPrimitive.MovePlatterAxis,
                   alias,
                   index,
                   nextIndex,
                   TimeSpan.FromMilliseconds(5000),
                   0f,
                   7680,
                   false)
        {
            Primitive = OperationPrimitive.CancelOnThetaEncoderError;

            MaxThetaEncoderErrors = maxThetaEncoderErrors;
        }

        /// <summary>
        /// Upper bound on theta encoder errors. No range check is made.
        /// </summary>
        public int MaxThetaEncoderErrors { get; set; }
    }
}
