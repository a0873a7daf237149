using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;

namespace Common.Business.Configuration.Primitives
{
    /// <summary>
    /// Configuration for disabling the printhead axis. Only the base fields are set.
    /// </summary>
    public sealed class DisablePrintheadAxisConfiguration : Operation.OperationConfiguration, IDisablePrintheadAxisConfiguration
    {
        private static readonly System.Version Version = new System.Version(1, 0);
        /// <summary>
        /// Default alias, index 1 and next index -1.
        /// </summary>
        public DisablePrintheadAxisConfiguration()
            : base(Version, OperationPrimitive.DisablePrintheadAxis.ToString(), 1, -1)
        {
            this.Primitive = OperationPrimitive.DisablePrintheadAxis;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="DisablePrintheadAxisConfiguration" /> class.
        /// </summary>
        /// <param name="alias">Passed on to the configuration.</param>
        /// <param name="index">This operation's index in a sequence.</param>
        /// <param name="nextIndex">The next operation to advance to in the given sequence.</param>
        public DisablePrintheadAxisConfiguration(string alias, int index, int nextIndex)
             : base(Version, alias, index,  nextIndex)
        {
            this.Primitive = OperationPrimitive.DisablePrintheadAxis;
        }
    }
}
