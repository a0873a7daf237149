/*
 * Binds InitAxisPrimitive to OperationPrimitive.InitPlatterAxis, so starting it initialises
 * Axis.Platter; all validation and the printer call live in the base class.
 */
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Hardware.Interfaces.Printer;
using Common.Services.Interfaces.Errors;

namespace Common.Business.Operations.Primitives {

    public class InitPlatterAxis : InitAxisPrimitive {

        public InitPlatterAxis(IInitAxisPrimitiveConfiguration configuration,
                               IPrinter printer,
                               IErrorHandler errorHandler,
                               IParameterManager parameterManager)
            : base(OperationPrimitive.InitPlatterAxis, configuration, printer, errorHandler, parameterManager)
        {
        }
    }
}
