/*
 * An LED primitive that runs the printer's along-waste cure on a worker thread, using the duty
 * cycle and duration it inherits from its LED configuration.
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
    public class AlongWasteCure : LedPrimitive
    {
        public AlongWasteCure(ILedConfiguration configuration,
                              IPrinter printer,
                              IErrorHandler errorHandler,
                              IParameterManager parameterManager)
            : base(OperationPrimitive.AlongWasteCure, configuration, printer, errorHandler, parameterManager)
        {
        }

        /// <summary>
        /// No async id is stored here. The result is true once the printer call returns without
        /// throwing, and false if it or the task throws, including on cancellation before the task
        /// starts. Duration is sent in whole milliseconds.
        /// </summary>
        protected override async Task<bool> DoWork(CancellationToken cancellationToken)
        {
            try
            {
                await Task.Run(() =>
                {
                    Printer.AlongWasteCure(DutyCycle, (int)Duration.TotalMilliseconds);
                }, cancellationToken);
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, $"Exception thrown during {DisplayName}");
                Logger.Log(ex);
                return false;
            }

            return true;
        }
    }
}
