using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;

namespace Common.Business.Configuration.Primitives
{
    /// <summary>
    /// Configuration for disabling platter theta. It has no settings of its own.
    /// </summary>
    public sealed class DisablePlatterThetaConfiguration : Operation.OperationConfiguration, IDisablePlatterThetaConfiguration
    {
        private static readonly System.Version Version = new System.Version(1, 0);
        /// <summary>
        /// Default alias, index 1 and next index -1, as with the other primitives.
        /// </summary>
        public DisablePlatterThetaConfiguration()
            : base(Version, OperationPrimitive.DisablePlatterTheta.ToString(), 1, -1)
        {
            this.Primitive = OperationPrimitive.DisablePlatterTheta;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="DisablePlatterThetaConfiguration" /> class.
        /// </summary>
        /// <param name="alias">Passed on to the configuration.</param>
        /// <param name="index">This operation's index in a sequence.</param>
        /// <param name="nextOperationIndex">The next operation to advance to in the given sequence.</param>
        public DisablePlatterThetaConfiguration(string alias, int index, int nextOperationIndex)
             : base(Version, alias, index,  nextOperationIndex)
        {
            this.Primitive = OperationPrimitive.DisablePlatterTheta;
        }
    }
}
