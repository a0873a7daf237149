/*
 * Binds InitAxisPrimitive to OperationPrimitive.InitServiceStationAxis; the base constructor
 * validates the configuration, and its DoStart initialises Axis.ServiceStation on the printer.
 */
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Hardware.Interfaces.Printer;
using Common.Services.Interfaces.Errors;

namespace Common.Business.Operations.Primitives {

    public class InitServiceStationAxis : InitAxisPrimitive {

        public InitServiceStationAxis(IInitAxisPrimitiveConfiguration configuration,
                                      IPrinter printer,
                                      IErrorHandler errorHandler,
                                      IParameterManager parameterManager)
            : base(OperationPrimitive.InitServiceStationAxis, configuration, printer, errorHandler, parameterManager)
        {
        }
    }
}
