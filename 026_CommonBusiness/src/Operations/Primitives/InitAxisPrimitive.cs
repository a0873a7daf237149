/*
 * Base class for the four axis-initialisation primitives. The constructor rejects any other
 * primitive kind and any invalid configuration. DoStart maps the primitive kind to an Axis, starts
 * the printer's asynchronous init for it and stores the returned id in AsyncId. Subclasses only
 * pass their own OperationPrimitive value.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities.Logging;
using static Jaldetia.Common.Utilities.Logging.Logger;

namespace Common.Business.Operations.Primitives
{
    public abstract class InitAxisPrimitive : AsyncPrimitive
    {
        protected InitAxisPrimitive(OperationPrimitive operationPrimitive, IInitAxisPrimitiveConfiguration configuration,
                                    IPrinter printer,
                                    IErrorHandler errorHandler,
                                    IParameterManager parameterManager)
            : base(operationPrimitive, configuration, printer, errorHandler, parameterManager)
        {
            // Checks the Primitive value set by the base constructor; because only these four
            // kinds pass, the switch in DoStart always finds a matching case.
            if (Primitive != OperationPrimitive.InitPlatterAxis &&
                Primitive != OperationPrimitive.InitUvAxis &&
                Primitive != OperationPrimitive.InitPrintheadAxis &&
                Primitive != OperationPrimitive.InitServiceStationAxis)
                throw new ArgumentOutOfRangeException(operationPrimitive.ToString());

            if (configuration == null || !configuration.IsValid)
                throw new ArgumentOutOfRangeException(nameof(configuration));
        }

        protected override async Task<bool> DoStart(CancellationToken cancellationToken)
        {
            try
            {
                // The printer call runs on a pool thread. If the token is already cancelled,
                // Task.Run yields a cancelled task and the await throws, which the catch turns
                // into false.
                await Task.Run(() =>
                {
                    switch (Primitive)
                    {
                        case OperationPrimitive.InitPlatterAxis:
                            AsyncId = Printer.InitAxisAsync(Axis.Platter);
                            break;

                        case OperationPrimitive.InitUvAxis:
                            AsyncId = Printer.InitAxisAsync(Axis.Uv);
                            break;

                        case OperationPrimitive.InitPrintheadAxis:
                            AsyncId = Printer.InitAxisAsync(Axis.PrintHead);
                            break;

                        case OperationPrimitive.InitServiceStationAxis:
                            AsyncId = Printer.InitAxisAsync(Axis.ServiceStation);
                            break;
                    }
                }, cancellationToken);
            }
            catch (Exception e)
            {
                // Any exception from the printer call or from cancellation ends up here and is
                // reported as false, and in that case no new id is assigned to AsyncId.
                Log(LogLevel.Error, $"Exception thrown starting {DisplayName}");
                Log(e);
                return false;
            }

            return true;
        }
    }
}
