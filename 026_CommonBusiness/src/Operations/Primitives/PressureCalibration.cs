/*
 * Starts the printer's pressure calibration as an asynchronous primitive. It takes no settings
 * beyond those handled by the AsyncPrimitive base. DoStart makes the call on a pool thread and
 * stores the returned id in AsyncId for the base to track.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Hardware.Interfaces.Printer;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.Operations.Primitives
{
    public class PressureCalibration : AsyncPrimitive, IPressureCalibration, IAsyncPrimitive
    {
        public PressureCalibration(IPressureCalibrationConfiguration configuration,
            IPrinter printer,
            IErrorHandler errorHandler,
            IParameterManager parameterManager)
            : base(OperationPrimitive.PressureCalibration, configuration, printer, errorHandler, parameterManager)
        {
        }

        protected override async Task<bool> DoStart(CancellationToken cancellationToken)
        {
            try
            {
                Logger.Log(LogLevel.Trace, "Running operation Pressure Calibration");
                await Task.Run(
                    () =>
                    {
                            // Only the returned id is kept here; completion is left to the async
                            // base.
                            AsyncId = Printer.CalibratePressure();
                    }, cancellationToken);
            }
            catch (Exception ex)
            {
                // Exceptions, including cancellation before the task starts, are logged and turned
                // into false rather than propagated.
                Logger.Log(LogLevel.Error, "Exception thrown starting PressureCalibration");
                Logger.Log(ex);
                return false;
            }
            return true;
        }
    }
}
