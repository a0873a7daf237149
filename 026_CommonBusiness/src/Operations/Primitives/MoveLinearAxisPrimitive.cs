/*
 * Base for linear axis moves. A subclass passes one of four primitive kinds, and DoStart maps that
 * kind to a printer axis and starts an asynchronous move to Position at Speed. For the service
 * station, PositionFromParameter swaps the configured position for the maintenance dock height
 * parameter, which is read when the move starts. Position, Speed and that flag are fixed at
 * construction.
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
    public class MoveLinearAxisPrimitive : AsyncPrimitive, IMoveAxisPrimitive
    {
        private readonly IParameterManager _parameterManager;
        /// <summary>
        /// Protected, so only subclasses pick the primitive. Any kind other than the four listed
        /// throws ArgumentOutOfRangeException named after that primitive.
        /// </summary>
        protected MoveLinearAxisPrimitive(OperationPrimitive primitive, IAxisMoveConfiguration configuration,
            IPrinter printer,
            IErrorHandler errorHandler, IParameterManager parameterManager)
            : base(primitive, configuration, printer, errorHandler, parameterManager)
        {
            if (Primitive != OperationPrimitive.MovePlatterAxis &&
                Primitive != OperationPrimitive.MoveUvAxis &&
                Primitive != OperationPrimitive.MovePrintheadAxis &&
                Primitive != OperationPrimitive.MoveServiceStationAxis)
                throw new ArgumentOutOfRangeException(primitive.ToString());
            Position = configuration.Position;
            Speed = configuration.Speed;
            PositionFromParameter = configuration.PositionFromParameter;
            _parameterManager = parameterManager;
        }

        /// <summary>
        /// Millimetres per the Units attribute. It is ignored for the service station when
        /// PositionFromParameter is true.
        /// </summary>
        [Units(Units.Millimeters)]
        public float Position { get; }

        /// <summary>
        /// Millimetres per second, passed unchanged to every axis move.
        /// </summary>
        [Units(Units.MillimetersPerSecond)]
        public int Speed { get; }

        public bool PositionFromParameter { get; }


        protected override async Task<bool> DoStart(CancellationToken cancellationToken)
        {
            try
            {
                // The axis command runs on a worker thread. A cancelled token or a printer
                // exception lands in the catch and yields false.
                await Task.Run(() =>
                {
                    switch (Primitive)
                    {
                        // Each case stores the printer's id in AsyncId. The constructor check
                        // guarantees that one of these four cases matches.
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
                                // Read at start time, so a change to MaintDockHeight after
                                // construction still takes effect. The integer replaces Position.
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
                Logger.Log(LogLevel.Error, "Exception thrown starting " + DisplayName);
                Logger.Log(ex);
                return false;
            }

            return true;
        }
    }
}
