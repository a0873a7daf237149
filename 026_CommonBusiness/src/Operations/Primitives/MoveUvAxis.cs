/*
 * Binds the linear-axis move primitive to the UV axis, passing the fixed MoveUvAxis id and its
 * dependencies to MoveLinearAxisPrimitive, which supplies all of the behaviour.
 */
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Hardware.Interfaces.Printer;
using Common.Services.Interfaces.Errors;

namespace Common.Business.Operations.Primitives
{
    public class MoveUvAxis : MoveLinearAxisPrimitive
    {
        public MoveUvAxis(
            IAxisMoveConfiguration configuration,
            IPrinter printer,
            IErrorHandler errorHandler,
            IParameterManager parameterManager
        ) : base(OperationPrimitive.MoveUvAxis, configuration, printer, errorHandler, parameterManager)
        { }
    }
}
