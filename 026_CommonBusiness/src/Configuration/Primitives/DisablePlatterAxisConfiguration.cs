using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;

namespace Common.Business.Configuration.Primitives
{
    /// <summary>
    /// Configuration for disabling the platter axis. It adds no settings.
    /// </summary>
    public sealed class DisablePlatterAxisConfiguration : Operation.OperationConfiguration, IDisablePlatterAxisConfiguration
    {
        private static readonly System.Version Version = new System.Version(1, 0);
        /// <summary>
        /// Parameterless form: the alias is the primitive name, index 1 and next index -1.
        /// </summary>
        public DisablePlatterAxisConfiguration()
            : base(Version, OperationPrimitive.DisablePlatterAxis.ToString(), 1, -1)
        {
            this.Primitive = OperationPrimitive.DisablePlatterAxis;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="DisablePlatterAxisConfiguration" /> class.
        /// </summary>
        /// <param name="alias">Passed on to the configuration.</param>
        /// <param name="index">This operation's index in a sequence.</param>
        /// <param name="nextIndex">The next operation to advance to in the given sequence.</param>
        public DisablePlatterAxisConfiguration(string alias, int index, int nextIndex)
             : base(Version, alias, index,  nextIndex)
        {
            this.Primitive = OperationPrimitive.DisablePlatterAxis;
        }
    }
}
