using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;

namespace Common.Business.Configuration.Primitives
{
    /// <summary>
    /// Configuration for disabling the service station axis. It has no extra settings.
    /// </summary>
    public sealed class DisableServiceStationAxisConfiguration : Operation.OperationConfiguration, IDisableServiceStationAxisConfiguration
    {
        private static readonly System.Version Version = new System.Version(1, 0);
        /// <summary>
        /// Default alias, index 1 and next index -1, like the other disable primitives.
        /// </summary>
        public DisableServiceStationAxisConfiguration()
            : base(Version, OperationPrimitive.DisableServiceStationAxis.ToString(), 1, -1)
        {
            this.Primitive = OperationPrimitive.DisableServiceStationAxis;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="DisableServiceStationAxisConfiguration" /> class.
        /// </summary>
        /// <param name="alias">Passed on to the configuration.</param>
        /// <param name="index">This operation's index in a sequence.</param>
        /// <param name="nextIndex">The next operation to advance to in the given sequence.</param>
        public DisableServiceStationAxisConfiguration(string alias, int index, int nextIndex)
             : base(Version, alias, index,  nextIndex)
        {
            this.Primitive = OperationPrimitive.DisableServiceStationAxis;
        }
    }
}
