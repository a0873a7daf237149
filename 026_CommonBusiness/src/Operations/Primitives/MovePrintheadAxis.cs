/*
 * Binds the linear axis move to the printhead, so each run moves PrintheadR to the configured
 * position at the configured speed.
 */
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Hardware.Interfaces.Printer;
using Common.Services.Interfaces.Errors;

namespace Common.Business.Operations.Primitives
{
    public class MovePrintheadAxis : MoveLinearAxisPrimitive
    {
        public MovePrintheadAxis(IAxisMoveConfiguration configuration, IPrinter printer,
            IErrorHandler errorHandler, IParameterManager parameterManager)
            : base(OperationPrimitive.MovePrintheadAxis, configuration, printer, errorHandler, parameterManager)
        {
        }
    }
}
