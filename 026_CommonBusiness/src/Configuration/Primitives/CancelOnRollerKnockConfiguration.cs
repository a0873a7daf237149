using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;
using System;

namespace Common.Business.Configuration.Primitives
{
    /// <summary>
    /// Configuration for the step that cancels a job once roller knocks reach a limit. It is built
    /// as a platter axis move.
    /// </summary>
    public class CancelOnRollerKnockConfiguration : AxisMoveConfiguration, ICancelOnRollerKnockConfiguration
    {
        private static readonly Version Version = new Version(1, 0);
        /// <summary>
        /// Parameterless form with placeholder move settings: a 10 ms timeout, 0f and 0. It passes
        /// CancelOnRollerKnock as the primitive but MovePlatterAxis's name as the alias.
        /// </summary>
        public CancelOnRollerKnockConfiguration()
            : base(
                   Version,
                   OperationPrimitive.CancelOnRollerKnock,
                   OperationPrimitive.MovePlatterAxis.ToString(),
                   1, -1,
                   TimeSpan.FromMilliseconds(10),
                   0f,
                   0,
                   false)
        {
            Primitive = OperationPrimitive.CancelOnRollerKnock;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="CancelOnRollerKnockConfiguration" /> class.
        /// </summary>
        /// <param name="alias">Passed on to the configuration.</param>
        /// <param name="index">This operation's index in a sequence.</param>
        /// <param name="nextIndex">The next operation to advance to in the given sequence.</param>
        public CancelOnRollerKnockConfiguration(string alias, int index, int nextIndex, int maxRollerKnockes)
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
            Primitive = OperationPrimitive.CancelOnRollerKnock;

            MaxRollerKnocks = maxRollerKnockes;
        }

        /// <summary>
        /// Upper bound on roller knocks. No range check is made.
        /// </summary>
        public int MaxRollerKnocks { get; set; }
    }
}
