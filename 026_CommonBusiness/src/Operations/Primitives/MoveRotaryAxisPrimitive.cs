/*
 * Base for axis moves whose Position is in degrees. A subclass passes one of five primitive kinds.
 * DoStart either spins or stops the theta axis, or starts a positioned move on the platter, UV,
 * printhead or service station axis. Speed alone decides the theta case, and Position drives the
 * other axes. For the service station, the dock height parameter can replace Position when the
 * move starts.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.Interfaces.Errors;
using Common.Utilities;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.Operations.Primitives
{
    public class MoveRotaryAxisPrimitive : AsyncPrimitive, IMoveAxisPrimitive
    {
        private readonly IParameterManager _parameterManager;
        /// <summary>
        /// Accepts the four linear kinds plus MoveThetaAxis. Any other kind throws
        /// ArgumentOutOfRangeException named after the primitive.
        /// </summary>
        protected MoveRotaryAxisPrimitive(OperationPrimitive primitive, IAxisMoveConfiguration configuration,
            IPrinter printer,
            IErrorHandler errorHandler, IParameterManager parameterManager)
            : base(primitive, configuration, printer, errorHandler, parameterManager)
        {
            if (Primitive != OperationPrimitive.MovePlatterAxis &&
                Primitive != OperationPrimitive.MoveUvAxis &&
                Primitive != OperationPrimitive.MovePrintheadAxis &&
                Primitive != OperationPrimitive.MoveServiceStationAxis &&
                Primitive != OperationPrimitive.MoveThetaAxis)
                throw new ArgumentOutOfRangeException(primitive.ToString());
            Position = configuration.Position;
            Speed = configuration.Speed;
            PositionFromParameter = configuration.PositionFromParameter;
            this._parameterManager = parameterManager;
        }

        /// <summary>
        /// Degrees per the Units attribute. It is not used for the theta axis.
        /// </summary>
        [Units(Units.Degrees)]
        public float Position { get; }

        /// <summary>
        /// Microdegrees per second per the Units attribute. Its sign selects spin or stop for
        /// theta.
        /// </summary>
        [Units(Units.MicrodegreesPerSecond)]
        public int Speed { get; }

        public bool PositionFromParameter { get; }


        protected override async Task<bool> DoStart(CancellationToken cancellationToken)
        {
            try
            {
                // Exceptions from the worker task, including one from a token cancelled before
                // start, are caught below and turned into false.
                await Task.Run(() =>
                {
                    switch (Primitive)
                    {
                        case OperationPrimitive.MoveThetaAxis:
                            // A positive Speed spins the axis, and zero or any negative value
                            // stops it.
                            if (Speed > 0)
                            {
                                // Speed is divided by one million in double and narrowed to float.
                                // For example, Speed 2500000 gives 2.5, which is logged as rps and
                                // passed to SpinAxisAsync.
                                var rps = (float) (Speed/Math.Pow(10, 6));
                                Logger.Log(LogLevel.Debug, $"spin theta axis, rps = {rps}");
                                AsyncId = Printer.SpinAxisAsync(Axis.ThetaDegrees, rps);
                            }
                            else
                            {
                                Logger.Log(LogLevel.Debug, "stop theta axis");
                                AsyncId = Printer.StopSpinAxisAsync(Axis.ThetaDegrees);
                            }
                            break;
                        // The positioned axes use the same mapping as the linear base, with Speed
                        // passed on unchanged.
                        case OperationPrimitive.MovePlatterAxis:
                            AsyncId = Printer.MoveAxisAsync(Axis.Platter_Z, Position, Speed);
                            break;
                        case OperationPrimitive.MoveUvAxis:
                            AsyncId = Printer.MoveAxisAsync(Axis.Uv, Position, Speed);
                            break;
                        case OperationPrimitive.MovePrintheadAxis:
                            AsyncId = Printer.MoveAxisAsync(Axis.PrintheadR, Position, Speed);
                            break;
                        case OperationPrimitive.MoveServiceStationAxis:
                            if (PositionFromParameter)
                            {
                                // Read when the move starts. The integer dock height replaces the
                                // configured Position.
                                var position = _parameterManager.GetIntegerValue(ParameterIDs.MaintDockHeight, false);
                                AsyncId = Printer.MoveAxisAsync(Axis.ServiceStation, position, Speed);
                            }
                            else
                                AsyncId = Printer.MoveAxisAsync(Axis.ServiceStation, Position, Speed);
                            break;
                    }

                }, cancellationToken);
            }
            catch (Exception ex)
            {
                // The step reports failure as false, and the exception goes only to the log.
                Logger.Log(LogLevel.Error, $"Exception thrown starting {DisplayName}");
                Logger.Log(ex);
                return false;
            }

            return true;
        }
    }
}
