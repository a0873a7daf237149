/*
 * Asks the printer to clear its active errors, as an asynchronous primitive. DoStart issues the
 * request on a worker task and keeps the returned identifier in AsyncId. It returns true once the
 * call has returned.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Hardware.Interfaces.Printer;
using Jaldetia.Common.Utilities.Logging;
using Common.Business.Configuration.Primitives;
using Common.Services;
using Common.Services.Errors;

using Common.Services.Interfaces.Errors;

namespace Common.Business.Operations.Primitives
{
    public class ClearActiveErrors : AsyncPrimitive
    {
        public ClearActiveErrors(IClearActiveErrorsConfiguration configuration, IPrinter printer, IErrorHandler errorHandler, IParameterManager parameterManager) : 
            base(OperationPrimitive.ClearActiveErrors, configuration, printer, errorHandler, parameterManager)
        {
            // A null configuration and an invalid configuration are both rejected with
            // ArgumentOutOfRangeException.
            if (configuration == null || !configuration.IsValid) throw new ArgumentOutOfRangeException("configuration");
        }

        protected override async Task<bool> DoStart(CancellationToken cancellationToken)
        {
            try
            {
                Logger.Log(LogLevel.Info, "Running primitive " + DisplayName);

                await Task.Run(() =>
                {
                    // The identifier returned by the printer call is kept in the inherited AsyncId
                    // property.
                    AsyncId = Printer.ClearActiveErrors();
                }, cancellationToken);
            }
            catch (Exception ex)
            {
                // Exceptions from the printer call and cancellation are logged, and the start is
                // reported as failed.
                Logger.Log(LogLevel.Error, "Exception thrown starting " + DisplayName);
                Logger.Log(ex);
                return false;
            }

            return true;
        }
    }
}
