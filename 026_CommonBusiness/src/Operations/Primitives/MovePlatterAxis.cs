/*
 * Binds the linear axis move to the platter, so each run moves Platter_Z to the configured
 * millimetre position at the configured speed.
 */
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Hardware.Interfaces.Printer;
using Common.Services.Interfaces.Errors;

namespace Common.Business.Operations.Primitives
{
    public class MovePlatterAxis : MoveLinearAxisPrimitive
    {
        public MovePlatterAxis(IAxisMoveConfiguration configuration, IPrinter printer,
            IErrorHandler errorHandler, IParameterManager parameterManager)
            : base(OperationPrimitive.MovePlatterAxis, configuration, printer, errorHandler, parameterManager)
        {
        }
    }
}
