using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;

namespace Common.Business.Configuration.Primitives
{
    /// <summary>
    /// Configuration for disabling the UV axis. Only the base fields apply.
    /// </summary>
    public sealed class DisableUvAxisConfiguration : Operation.OperationConfiguration, IDisableUvAxisConfiguration
    {
        private static readonly System.Version Version = new System.Version(1, 0);
        /// <summary>
        /// Default alias, index 1 and next index -1.
        /// </summary>
        public DisableUvAxisConfiguration()
            : base(Version, OperationPrimitive.DisableUvAxis.ToString(), 1, -1)
        {
            this.Primitive = OperationPrimitive.DisableUvAxis;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="DisableUvAxisConfiguration" /> class.
        /// </summary>
        /// <param name="alias">Passed on to the configuration.</param>
        /// <param name="index">This operation's index in a sequence.</param>
        /// <param name="nextIndex">The next operation to advance to in the given sequence.</param>
        public DisableUvAxisConfiguration(string alias, int index, int nextIndex)
             : base(Version, alias, index,  nextIndex)
        {
            this.Primitive = OperationPrimitive.DisableUvAxis;
        }
    }
}
