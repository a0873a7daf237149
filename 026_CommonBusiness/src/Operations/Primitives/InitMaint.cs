/*
 * Starts the printer's asynchronous maintenance initialisation and stores the id it returns in
 * AsyncId, after the constructor has rejected a null or invalid configuration.
 */
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.Interfaces.Errors;
using System;
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Interfaces.Configuration.Operation;
using Jaldetia.Common.Utilities.Logging;
using static Jaldetia.Common.Utilities.Logging.Logger;

namespace Common.Business.Operations.Primitives
{
    public class InitMaint : AsyncPrimitive
    {
        public InitMaint(IInitMaintConfiguration configuration,
                         IPrinter printer,
                         IErrorHandler errorHandler,
                         IParameterManager parameterManager)
            : base(OperationPrimitive.InitMaint, configuration, printer, errorHandler, parameterManager)
        {
            if (configuration == null || !configuration.IsValid)
                throw new ArgumentOutOfRangeException(nameof(configuration));
        }

        protected override async Task<bool> DoStart(CancellationToken cancellationToken)
        {
            try
            {
                // Runs the printer call on a pool thread; a token cancelled beforehand makes the
                // await throw, and the catch below reports false.
                await Task.Run(() => { AsyncId = Printer.InitMaintAsync(); }, cancellationToken);
            }

            catch (Exception e)
            {
                // Exceptions are logged rather than rethrown, so a failed start shows up only as a
                // false result.
                Log(LogLevel.Error, $"Exception thrown starting {DisplayName}");
                Log(e);
                return false;
            }

            return true;
        }
    }
}
