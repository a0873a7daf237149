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
    /// <summary>
    /// Starts the printer's wipe-in at a configured speed as an asynchronous step. Unlike the plain
    /// wipe-in move, it passes a speed to the printer.
    /// </summary>
    public class MaintWipeIn : AsyncPrimitive
    {
        /// <summary>
        /// Fixed at construction from the validated configuration and passed unchanged on each run.
        /// </summary>
        private readonly int _speed;

        public MaintWipeIn(IMaintWipeInConfiguration configuration, IPrinter printer,
            IErrorHandler errorHandler,
            IParameterManager parameterManager)
            : base(OperationPrimitive.MaintWipeIn, configuration, printer, errorHandler, parameterManager)
        {
            if (configuration == null || !configuration.IsValid)
                throw new ArgumentOutOfRangeException(nameof(configuration));
            _speed = configuration.Speed;
        }


        protected override async Task<bool> DoStart(CancellationToken cancellationToken)
        {
            try
            {
                Logger.Log(LogLevel.Trace, "Running operation " + DisplayName);
                // Exceptions from the worker task, including one from a cancelled token, are
                // caught and logged with the display name, and the step returns false.
                await Task.Run(() =>
                {
                    AsyncId = Printer.MaintWipeInAsync(_speed);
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
