using System;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;

namespace Common.Business.Configuration.Primitives
{
    /// <summary>
    ///     Asynchronous Primitive configuration class to initialize the service station axis.
    /// </summary>
    public sealed class InitServiceStationAxisConfiguration : InitAxisPrimitiveConfiguration, IInitServiceStationAxisConfiguration
    {
        /// <summary>
        /// Schema version handed to the base constructor. Each configuration class keeps its own
        /// static copy, so raising it here changes only this class and not the other axis
        /// initialisations.
        /// </summary>
        private static readonly Version Version = new Version(1, 0);

        /// <summary>
        ///     Initializes a new instance of the <see cref="InitServiceStationAxisConfiguration" /> class.
        /// </summary>
        public InitServiceStationAxisConfiguration() : base(
            Version,
            OperationPrimitive.InitServiceStationAxis,
            OperationPrimitive.InitServiceStationAxis.ToString(), 1, -1, TimeSpan.Zero)
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="InitServiceStationAxisConfiguration" /> class.
        /// </summary>
        public InitServiceStationAxisConfiguration(string alias, int id, int nextOperationId, TimeSpan timeout) : base(Version, OperationPrimitive.InitServiceStationAxis, alias, id, nextOperationId, timeout)
        {
        }
    }
}
