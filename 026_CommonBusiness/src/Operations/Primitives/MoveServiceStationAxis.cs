/*
 * Binds the rotary-axis move primitive to the service station axis: the constructor passes the
 * fixed MoveServiceStationAxis id and its dependencies to MoveRotaryAxisPrimitive, which supplies
 * all behaviour.
 */
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Hardware.Interfaces.Printer;
using Common.Services.Interfaces.Errors;

namespace Common.Business.Operations.Primitives
{
    public class MoveServiceStationAxis : MoveRotaryAxisPrimitive
    {
        public MoveServiceStationAxis(
            IAxisMoveConfiguration configuration,
            IPrinter printer,
            IErrorHandler errorHandler,
            IParameterManager parameterManager
            ) : base(OperationPrimitive.MoveServiceStationAxis, configuration, printer, errorHandler, parameterManager)
        { }
    }
}
