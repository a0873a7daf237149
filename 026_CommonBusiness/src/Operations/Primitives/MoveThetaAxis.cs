/*
 * Binds the rotary-axis move primitive to the theta axis by passing the fixed MoveThetaAxis id and
 * its dependencies to MoveRotaryAxisPrimitive, which supplies all of the behaviour.
 */
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Hardware.Interfaces.Printer;
using Common.Services.Interfaces.Errors;

namespace Common.Business.Operations.Primitives
{
    public class MoveThetaAxis : MoveRotaryAxisPrimitive
    {
        public MoveThetaAxis(
                IAxisMoveConfiguration configuration,
                IPrinter printer,
                IErrorHandler errorHandler,
                IParameterManager parameterManager
                ) : base(OperationPrimitive.MoveThetaAxis, configuration, printer, errorHandler, parameterManager)
        { }
    }
}
