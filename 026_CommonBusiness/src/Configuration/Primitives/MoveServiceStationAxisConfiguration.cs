using System;
using Common.Business.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;

namespace Common.Business.Configuration.Primitives
{
    /// <summary>
    ///     Primitive configuration class to move the Service station (SS) axis
    /// </summary>
    public sealed class MoveServiceStationAxisConfiguration : AxisMoveConfiguration, IMoveServiceStationAxisConfiguration
    {
        /// <summary>
        /// The default instance uses a 10 ms timeout, position 0, speed 0, and a position not taken
        /// from a parameter. All of these come through AxisMoveConfiguration.
        /// </summary>
        private static readonly Version Version = new Version(1, 0);

        /// <summary>
        ///     Initializes a new instance of the <see cref="MoveServiceStationAxisConfiguration" /> class.
        /// </summary>
        public MoveServiceStationAxisConfiguration() : base(Version, OperationPrimitive.MoveServiceStationAxis,
            OperationPrimitive.MoveServiceStationAxis.ToString(), 1, -1, TimeSpan.FromMilliseconds(10), 0,0, false)
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="MoveServiceStationAxisConfiguration" /> class.
        /// </summary>
        public MoveServiceStationAxisConfiguration(string alias, int index, int nextOperationIndex, TimeSpan timeout, float position, int speed, bool positionFromParameter) : base(
            Version, OperationPrimitive.MoveServiceStationAxis,
            alias, index, nextOperationIndex, timeout, position, speed, positionFromParameter)
        {
        }
    }
}
