/*
 * Starts an MRW print as a specialised print job in step with the MRW manager. If that manager
 * says the MRW is intended without a flush, DoWork only tells it the run started and completed,
 * and skips printing. Otherwise it runs the inherited print job and, on success, reports the start
 * to the MRW manager along with the print manager.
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
    public class StartMrwPrint : RunPrintJob, IStartMrwPrint {
        private readonly IMrwManager _mrwManager;

        public StartMrwPrint(IStartMrwPrintConfiguration configuration, IPrinter printer, IErrorHandler errorHandler,
            IParameterManager parameterManager, IPrintManager printManager, IMrwManager mrwManager) :
                base(configuration, printer, errorHandler, parameterManager, printManager) {
            if (configuration == null)
                throw new ArgumentNullException(nameof(configuration));
            if (!configuration.IsValid)
                throw new ArgumentOutOfRangeException(nameof(configuration));
            if (mrwManager == null)
                throw new ArgumentNullException(nameof(mrwManager));
            // Set after the base constructor has run, so this instance is recorded as
            // StartMrwPrint.
            Primitive = OperationPrimitive.StartMrwPrint;
            _mrwManager = mrwManager;
        }

        #region Overrides of PrinterOperation

        protected override async Task<bool> DoWork(CancellationToken cancellationToken) {
            Logger.Log(LogLevel.Debug, "Running " + DisplayName);
            if (_mrwManager.IntendedMrwWithoutFlush) {
                _mrwManager.MrwWithoutFlushStartedAndCompleted();
                return true;
            }
            // The start is reported only after the base print job returns true. A false result
            // returns false without telling the MRW manager.
            if (await base.DoWork(cancellationToken)) {
                _mrwManager.ReportStartMrwPrint(_printManager);
                return true;
            }
            return false;
        }

        #endregion
    }
}
