/*
 * Switches the printer's service-station LED on or off according to the mode fixed in
 * configuration. Cancel always switches the LED off, whatever the mode. The print manager is only
 * checked for null and is not stored.
 */
namespace Common.Business.Operations.Primitives
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using Common.Business.Interfaces.Configuration.Primitives;
    using Common.Business.Interfaces.Managers;
    using Common.Business.Interfaces.Operations;
    using Common.Hardware.Interfaces.Printer;
    using Common.Services.Interfaces.Errors;
    using Jaldetia.Common.Utilities.Logging;

    public class ServiceStationLed : Primitive, IServiceStationLed
    {
        private readonly IPrinter _printer;
        /// <summary>
        /// Fixed at construction; only Off and On are handled by DoWork.
        /// </summary>
        private readonly ServiceStationLedMode _mode;

        public ServiceStationLed(IServiceStationLedConfiguration configuration, IPrinter printer, IErrorHandler errorHandler,
            IParameterManager parameterManager, IPrintManager printManager)
            : base(OperationPrimitive.ServiceStationLed, configuration, printer, errorHandler, parameterManager)
        {
            if (configuration == null) throw new ArgumentNullException(nameof(configuration));
            if (!configuration.IsValid) throw new ArgumentOutOfRangeException(nameof(configuration));
            if (printManager == null) throw new ArgumentNullException(nameof(printManager));

            _mode = configuration.ServiceStationLedMode;
            _printer = printer;
        }

        /// <summary>
        /// Ignores all of its arguments and just switches the LED off. Cancelling an On run
        /// therefore leaves the LED off.
        /// </summary>
        public override void Cancel(CancellationToken token, bool userCancel, bool runPrintJobCancel = false, bool timeoutCancel = false)
        {
            Logger.Log(LogLevel.Trace, "Cancel - Off operation");
            _printer.ServiceStationLed( false);
        }

        protected override async Task<bool> DoWork(CancellationToken cancellationToken)
        {
            try
            {
                Logger.Log(LogLevel.Trace, $"Running operation ServiceStationLed with mode: {_mode}");

                // The switch runs on a pool thread. Any exception, including cancellation and the
                // error for an unhandled mode, is logged and returns false.
                await Task.Run(() =>
                {
                    switch (_mode)
                    {
                        case ServiceStationLedMode.Off:
                            Logger.Log(LogLevel.Trace, $"Off operation");
                            _printer.ServiceStationLed(false);
                            break;
                        case ServiceStationLedMode.On:
                            Logger.Log(LogLevel.Trace, $"On operation");
                            _printer.ServiceStationLed(true);
                            break;
                        default:
                            // Reached for any mode value other than Off or On, for example an
                            // integer cast to the enum.
                            throw new InvalidOperationException();
                    }
                }, cancellationToken);
            }
            catch (Exception e)
            {
                Logger.Log(LogLevel.Error, $"Exception thrown starting ServiceStationLed primitive");
                Logger.Log(e);
                return false;
            }

            return true;
        }

    }
}
