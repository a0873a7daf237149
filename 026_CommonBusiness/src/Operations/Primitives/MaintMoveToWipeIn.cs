/*
 * Starts the printer's wipe-in move as an asynchronous maintenance step, storing the printer's id
 * for the command in the inherited AsyncId.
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
    public class MaintMoveToWipeIn : AsyncPrimitive, IMaintMoveToWipeIn
    {
        public MaintMoveToWipeIn(IMaintMoveToWipeInConfiguration configuration, IPrinter printer,
            IErrorHandler errorHandler,
            IParameterManager parameterManager)
            : base(OperationPrimitive.MaintMoveToWipeIn, configuration, printer, errorHandler, parameterManager)
        {
            // Null and invalid configuration are rejected alike with ArgumentOutOfRangeException.
            // No value is read from the configuration afterwards.
            if (configuration == null || !configuration.IsValid)
                throw new ArgumentOutOfRangeException(nameof(configuration));
        }

        protected override async Task<bool> DoStart(CancellationToken cancellationToken)
        {
            try
            {
                Logger.Log(LogLevel.Trace, "Running operation " + DisplayName);
                // The printer call runs on a worker thread. A cancelled token, or any exception
                // from the printer, ends in the catch below, and the step then returns false
                // instead of throwing.
                await Task.Run(() =>
                {
                    AsyncId = Printer.MaintMoveToWipeInAsync();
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
