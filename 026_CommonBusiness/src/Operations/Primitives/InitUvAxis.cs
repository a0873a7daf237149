/*
 * Binds InitAxisPrimitive to OperationPrimitive.InitUvAxis; the base constructor checks the
 * configuration, and its DoStart starts initialisation of Axis.Uv on the printer.
 */
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.Interfaces.Errors;
using static Jaldetia.Common.Utilities.Logging.Logger;

namespace Common.Business.Operations.Primitives
{
    public class InitUvAxis : InitAxisPrimitive
    {
        public InitUvAxis(IInitAxisPrimitiveConfiguration configuration,
            IPrinter printer,
            IErrorHandler errorHandler,
            IParameterManager parameterManager)
            : base(OperationPrimitive.InitUvAxis, configuration, printer, errorHandler, parameterManager)
        {
        }
    }
}
