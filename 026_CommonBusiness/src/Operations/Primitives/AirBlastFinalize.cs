/*
 * An asynchronous primitive that sends the printer's air blast finalize command with no arguments.
 * It records the returned id in AsyncId so the base class can wait for the matching completion
 * message.
 */
using Common.Business.Interfaces.Operations;
using Common.Business.Interfaces.Managers;
using System;
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Hardware.Interfaces.Printer;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.Operations.Primitives
{
    public class AirBlastFinalize : AsyncPrimitive, IAirBlastFinalize 
    {
        public AirBlastFinalize(IAirBlastFinalizeConfiguration configuration, 
                                IPrinter printer,
                                IErrorHandler errorHandler,
                                IParameterManager parameterManager)
            : base(OperationPrimitive.AirBlastFinalize, configuration, printer, errorHandler, parameterManager)
        {
        }

        /// <summary>
        /// Any exception, including cancellation before the worker task runs, is logged and
        /// returned as false. The base DoWork treats that as a failed start and does not wait.
        /// </summary>
        protected override async Task<bool> DoStart(CancellationToken cancellationToken)
        {
            try
            {
                await Task.Run(() =>
                {
                    this.AsyncId = Printer.AirBlastFinalize();
                }, cancellationToken);
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown during Air Blast Finalization");
                Logger.Log(ex);
                return false;
            }

            return true;
        }

    }
}
