using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;

namespace Common.Business.Configuration.Primitives
{
    /// <summary>
    /// Configuration for disabling the roller. It has no extra settings.
    /// </summary>
    public sealed class DisableRollerConfiguration : Operation.OperationConfiguration, IDisableRollerConfiguration
    {
        private static readonly System.Version Version = new System.Version(1, 0);
        /// <summary>
        /// Default alias, index 1 and next index -1, following the shared pattern.
        /// </summary>
        public DisableRollerConfiguration()
            : base(Version, OperationPrimitive.DisableRoller.ToString(), 1, -1)
        {
            this.Primitive = OperationPrimitive.DisableRoller;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="DisableRollerConfiguration" /> class.
        /// </summary>
        /// <param name="alias">Passed on to the configuration.</param>
        /// <param name="index">This operation's index in a sequence.</param>
        /// <param name="nextOperationIndex">The next operation to advance to in the given sequence.</param>
        public DisableRollerConfiguration(string alias, int index, int nextOperationIndex)
             : base(Version, alias, index,  nextOperationIndex)
        {
            this.Primitive = OperationPrimitive.DisableRoller;
        }
    }
}
