/*
 * Turns the printer's Bofa unit on or off as configured when the primitive runs. On a cancelled
 * teardown it sends an enable call to the printer if the unit is installed. The constructor
 * rejects a null or invalid configuration and a null print manager before reading the flag.
 */
using Common.Business.Interfaces;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Hardware.Interfaces.Printer;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities.Logging;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Common.Business.Operations.Primitives
{
    public class BofaEnable : Primitive, IBofaEnable
    {
        /// <summary>
        /// Seeded from the configuration in the constructor; the public setter lets callers change
        /// what DoWork sends.
        /// </summary>
        public bool IsBofaEnable
        {
            get;
            set;
        }

        public BofaEnable(
            IBofaEnableConfiguration configuration,
            IPrinter printer,
            IErrorHandler errorHandler,
            IParameterManager parameterManager,
            IPrintManager printManager)
            : base(OperationPrimitive.BofaEnable, configuration, printer, errorHandler, parameterManager)
        {
            if (configuration == null) throw new ArgumentNullException(nameof(configuration));
            if (!configuration.IsValid) throw new ArgumentOutOfRangeException(nameof(configuration));
            if (printManager == null) throw new ArgumentNullException(nameof(printManager));


            IsBofaEnable = configuration.IsBofaEnable;
        }

        protected override async Task<bool> DoWork(CancellationToken cancellationToken)
        {
            Logger.Log(LogLevel.Debug, $"Running {DisplayName} with  IsBofaEnable =  {IsBofaEnable}");
            try
            {
                // Task.Run moves the hardware call off the caller's thread. Any exception,
                // including cancellation before the task starts, is logged and reported as false.
                await Task.Run(() =>
                {
                    Printer.BofaEnable(IsBofaEnable);
                }, cancellationToken);
            }
            catch (Exception exception)
            {
                Logger.Log(LogLevel.Error, "Exception thrown during " + DisplayName);
                Logger.Log(exception);
                return false;
            }

            return true;
        }

        public override void Uninitialize(bool cancelled)
        {
            base.Uninitialize(cancelled);
            Logger.Log(LogLevel.Debug, $"Running {DisplayName} primitive cancelled = {cancelled} ");

            // Only the cancelled path acts, and cancelled is always true there, so the printer
            // receives BofaEnable(true) regardless of IsBofaEnable. A normal finish leaves the
            // unit as DoWork set it.
            if (cancelled)
            {
                // Skips the call on printers without the unit.
                if (Printer.BofaIsInstalled)
                {
                    Logger.Log(LogLevel.Debug, $" Send bofa enable {cancelled} ");
                    Printer.BofaEnable(cancelled);

                }
            }
        }
    }
}
