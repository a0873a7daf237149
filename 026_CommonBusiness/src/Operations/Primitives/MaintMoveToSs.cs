/*
 * Starts the printer's MaintMoveToSS motion as an asynchronous step and keeps the id the printer
 * returns for it.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Hardware.Interfaces.Printer;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.Operations.Primitives
{
    public class MaintMoveToSs : AsyncPrimitive
    {
        public MaintMoveToSs(IMaintMoveToSsConfiguration configuration, IPrinter printer,
            IErrorHandler errorHandler,
            IParameterManager parameterManager)
            : base(OperationPrimitive.MaintMoveToSs, configuration, printer, errorHandler, parameterManager)
        {
            // A null configuration and an invalid one both raise ArgumentOutOfRangeException, not
            // ArgumentNullException.
            if (configuration == null || !configuration.IsValid)
                throw new ArgumentOutOfRangeException(nameof(configuration));
        }

        protected override async Task<bool> DoStart(CancellationToken cancellationToken)
        {
            try
            {
                // With a token cancelled beforehand, the printer call never runs and the await
                // throws. That exception is logged below and reported as false.
                await Task.Run(() =>
                {
                    AsyncId = Printer.MaintMoveToSSAsync();
                }, cancellationToken);
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown starting " + DisplayName);
                Logger.Log(ex);
                return false;
            }

            return true;
        }
    }
}
