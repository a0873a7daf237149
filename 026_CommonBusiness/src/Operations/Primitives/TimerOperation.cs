/*
 * Drives a printer-side operation timer in one of three stages chosen by the configuration. Set
 * starts the timer with the configured timeout, Reset clears it, and CheckExpired calls the
 * printer's expiry check. The constructor validates its inputs and copies stage and timeout into
 * private fields. DoWork dispatches on the stage, and Cancel resets the timer.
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

namespace Common.Business.Operations.Primitives {
    public class TimerOperation : Primitive, ITimerOperation {
        private TimerOperationType _type;
        private TimeSpan _timeout;

        /// <summary>
        /// Initializes a new instance of the TimerOperation class.
        /// </summary>
        /// <param name="configuration">The configuration.</param>
        /// <param name="printer">The printer.</param>
        /// <param name="errorHandler">The error handler.</param>
        /// <param name="parameterManager">The parameter manager.</param>
        /// <param name="printManager">The print manager.</param>
        /// <exception cref="ArgumentNullException">When the configuration or the print manager is null.</exception>
        /// <exception cref="ArgumentOutOfRangeException">When the configuration is not valid.</exception>
        public TimerOperation(ITimerOperationConfiguration configuration, IPrinter printer,
            IErrorHandler errorHandler, IParameterManager parameterManager, IPrintManager printManager) :
                base(OperationPrimitive.TimerOperation, configuration, printer, errorHandler, parameterManager) {
            // These checks run after the base constructor call. A null or invalid configuration,
            // or a null print manager, stops construction with an exception.
            if (configuration == null)
                throw new ArgumentNullException("configuration");
            if (!configuration.IsValid)
                throw new ArgumentOutOfRangeException("configuration");
            if (printManager == null)
                throw new ArgumentNullException("printManager");

            _type = configuration.TimerOperationType;
            _timeout = configuration.Timeout;
        }

        /// <summary>
        /// Cancel ignores its token and flags and does not call the base implementation. Every
        /// cancellation only resets the printer timer, synchronously on the caller's thread.
        /// </summary>
        public override void Cancel(CancellationToken token, bool userCancel, bool runPrintJobCancel = false, bool timeoutCancel = false) {
            Logger.Log(LogLevel.Trace, "Cancel - reset timer");
            Reset();
        }

        #region Overrides of PrinterOperation

        protected override async Task<bool> DoWork(CancellationToken cancellationToken) {
            Logger.Log(LogLevel.Trace, $"Running operation {DisplayName}, stage = {_type}");
            await Task.Run(() => {
                // The stage is fixed at construction. For example, a Set configuration with a
                // 30-second timeout calls SetTimerOperation with that TimeSpan each time this
                // runs.
                switch (_type) {
                    case TimerOperationType.Set:
                        Set();
                        break;
                    case TimerOperationType.Reset:
                        Reset();
                        break;
                    case TimerOperationType.CheckExpired:
                        CheckExpired();
                        break;
                    default:
                        // An unknown stage throws inside the task. This method has no catch, so
                        // the exception leaves DoWork instead of becoming a false result.
                        throw new ArgumentOutOfRangeException();
                }
            }, cancellationToken);
            // CheckExpired returns nothing, so this true result never reflects whether the timer
            // has expired.
            return true;
        }

        private void Set() {
            Printer.SetTimerOperation(_timeout);
        }

        private void Reset() {
            Printer.ResetTimerOperation();
        }

        private void CheckExpired() {
            Printer.CheckTimerOperationExpired();
        }
        #endregion
    }
}
