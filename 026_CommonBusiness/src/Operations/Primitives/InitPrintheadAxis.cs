/*
 * Binds InitAxisPrimitive to OperationPrimitive.InitPrintheadAxis, so DoStart in the base class
 * calls the printer's axis init with Axis.PrintHead after the base constructor has checked the
 * configuration.
 */
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Hardware.Interfaces.Printer;
using Common.Services.Interfaces.Errors;

namespace Common.Business.Operations.Primitives
{
    public class InitPrintheadAxis : InitAxisPrimitive
    {
        public InitPrintheadAxis(IInitAxisPrimitiveConfiguration configuration,
            IPrinter printer,
            IErrorHandler errorHandler,
            IParameterManager parameterManager)
            : base(OperationPrimitive.InitPrintheadAxis, configuration, printer, errorHandler, parameterManager)
        {
        }
    }
}
