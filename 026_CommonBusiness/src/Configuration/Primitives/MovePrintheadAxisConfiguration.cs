using System;
using Common.Business.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;

namespace Common.Business.Configuration.Primitives
{
    /// <summary>
    ///     Primitive configuration class to move the Remote printhead (PH) axis
    /// </summary>
    public sealed class MovePrintheadAxisConfiguration : AxisMoveConfiguration, IMovePrintheadAxisConfiguration
    {
        /// <summary>
        /// The default instance uses a 10 ms timeout, position 0, speed 0, and a position not taken
        /// from a parameter.
        /// </summary>
        private static readonly Version Version = new Version(1, 0);

        /// <summary>
        ///     Initializes a new instance of the <see cref="MovePrintheadAxisConfiguration" /> class.
        /// </summary>
        public MovePrintheadAxisConfiguration() : base(Version, OperationPrimitive.MovePrintheadAxis, OperationPrimitive.MovePrintheadAxis.ToString(), 1, -1,
            TimeSpan.FromMilliseconds(10), 0,0, false)
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="MovePrintheadAxisConfiguration" /> class.
        /// </summary>
        public MovePrintheadAxisConfiguration(string alias, int index, int nextOperationIndex, TimeSpan timeout, float position, int speed, bool positionFromParameter) : base(
            Version, OperationPrimitive.MovePrintheadAxis,
            alias, index, nextOperationIndex, timeout, position, speed, positionFromParameter)
        {
        }
    }
}
