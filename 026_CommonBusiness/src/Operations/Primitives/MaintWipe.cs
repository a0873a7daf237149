/*
 * Starts a maintenance wipe at a configured speed as an asynchronous printer command, keeping the
 * id the printer returns.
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
    public class MaintWipe : AsyncPrimitive
    {
        /// <summary>
        /// Read once from configuration at construction, so every run of this instance wipes at the
        /// same speed.
        /// </summary>
        private readonly int _speed;

        public MaintWipe(IMaintWipeConfiguration configuration, IPrinter printer,
            IErrorHandler errorHandler,
            IParameterManager parameterManager)
            : base(OperationPrimitive.MaintWipe, configuration, printer, errorHandler, parameterManager)
        {
            if (configuration == null || !configuration.IsValid)
                throw new ArgumentOutOfRangeException(nameof(configuration));
            _speed = configuration.Speed;
        }


        protected override async Task<bool> DoStart(CancellationToken cancellationToken)
        {
            try
            {
                // If the token is cancelled before the task starts, the printer is never called.
                // The await then throws, and the step is logged as failed.
                await Task.Run(() =>
                {
                    AsyncId = Printer.MaintWipeAsync(_speed);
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
