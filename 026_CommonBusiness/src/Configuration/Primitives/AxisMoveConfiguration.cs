using Common.Hardware.Configuration;
using System;
using Common.Business.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;
using Common.Business.Interfaces.Operations;

namespace Common.Business.Configuration.Primitives
{
    /// <summary>
    /// Base for primitives that drive an axis to a position at a speed. The cancel-on primitives
    /// listed in the constructor also use it.
    /// </summary>
    public abstract class AxisMoveConfiguration : OperationConfiguration, IAxisMoveConfiguration, IMoveAxisPrimitive
    {
        protected AxisMoveConfiguration(Version version, OperationPrimitive primitive, string alias, int index, int nextOperationIndex, TimeSpan timeout, float position, int speed, bool positionFromParameter)
            : base(version, alias, index, nextOperationIndex)
        {
            // The constructor accepts only the axis-move and cancel-on primitives. Any other
            // primitive throws ArgumentOutOfRangeException, and the primitive's name is passed
            // where a parameter name is expected.
            if(primitive != OperationPrimitive.MovePlatterAxis &&
               primitive != OperationPrimitive.MoveUvAxis &&
               primitive != OperationPrimitive.MovePrintheadAxis &&
               primitive != OperationPrimitive.MoveServiceStationAxis &&
               primitive != OperationPrimitive.MoveThetaAxis &&
               primitive != OperationPrimitive.CancelOnRollerKnock &&
               primitive != OperationPrimitive.CancelOnThetaStall &&
               primitive != OperationPrimitive.CancelOnThetaEncoderError)
                throw new ArgumentOutOfRangeException(primitive.ToString());
            
            Primitive = primitive;
            // The base constructor also receives index and next index. These assignments set them
            // again with the same values.
            Index = index;
            NextOperationIndex = nextOperationIndex;
            Timeout = timeout;
            Position = position;
            Speed = speed;
            PositionFromParameter = positionFromParameter;
        }

        /// <summary>
        /// This property will be used to get or set the speed of the axis
        /// </summary>
        public int Speed { get; set; } 
        /// <summary>
        /// This property will be used to get or set the position of the axis
        /// </summary>
        public float Position { get; set; }
        /// <summary>
        /// This property will be used to get or set the timeout of the primitive
        /// </summary>
        public TimeSpan Timeout { get; set; }

        /// <summary>
        /// This property will be used to indicate if the position should be read from the job parameters
        /// </summary>
        public bool PositionFromParameter { get; set; }

        /// <summary>
        /// Only Timeout is checked here. Position and Speed may be any value, including zero or
        /// negative ones.
        /// </summary>
        public override bool IsValid => Timeout.TotalMilliseconds > 0 && base.IsValid;
    }
}
