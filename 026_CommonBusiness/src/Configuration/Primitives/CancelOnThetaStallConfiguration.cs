using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;
using System;

namespace Common.Business.Configuration.Primitives
{
    /// <summary>
    /// Configuration for the step that cancels a job once theta stalls reach a limit. It is set up
    /// the same way as the other platter move cancel variants.
    /// </summary>
    public class CancelOnThetaStallConfiguration : AxisMoveConfiguration, ICancelOnThetaStallConfiguration
    {
        private static readonly Version Version = new Version(1, 0);
        /// <summary>
        /// Parameterless form with a 10 ms timeout and zeroed move settings. The alias comes from
        /// MovePlatterAxis.
        /// </summary>
        public CancelOnThetaStallConfiguration()
            : base(
                   Version,
                   OperationPrimitive.CancelOnThetaStall,
                   OperationPrimitive.MovePlatterAxis.ToString(),
                   1, -1,
                   TimeSpan.FromMilliseconds(10),
                   0f,
                   0,
                   false)
        {
            Primitive = OperationPrimitive.CancelOnThetaStall;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="CancelOnThetaStallConfiguration" /> class.
        /// </summary>
        /// <param name="alias">Passed on to the configuration.</param>
        /// <param name="index">This operation's index in a sequence.</param>
        /// <param name="nextIndex">The next operation to advance to in the given sequence.</param>
        /// <param name="maxThetaStalls">Maximum theta stalls before failing the job.</param>
        public CancelOnThetaStallConfiguration(string alias, int index, int nextIndex, int maxThetaStalls)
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
            Primitive = OperationPrimitive.CancelOnThetaStall;

            MaxThetaStalls = maxThetaStalls;
        }

        /// <summary>
        /// Upper bound on theta stalls. No range check is made.
        /// </summary>
        public int MaxThetaStalls { get; set; }
    }
}
