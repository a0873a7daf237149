/*
 * Asks the print manager's error manager to cancel all jobs with the configured termination mode.
 * The constructor validates the configuration and the print manager. DoWork returns true whenever
 * it gets past the cancellation check.
 */
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities.Logging;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Common.Business.Operations.Primitives
{
    public class CancelAllJobs : Primitive, ICancelAllJobs
    {
        private readonly IPrintManager _printManager;
        private readonly ErrorTerminationDefaultMode _terminationMode;

        public CancelAllJobs(
            ICancelAllJobsConfiguration configuration,
            IPrinter printer,
            IErrorHandler errorHandler,
            IParameterManager parameterManager,
            IPrintManager printManager)
            : base(OperationPrimitive.CancelAllJobs, configuration, printer, errorHandler, parameterManager)
        {
            if (configuration == null) throw new ArgumentNullException(nameof(configuration));
            if (!configuration.IsValid) throw new ArgumentOutOfRangeException(nameof(configuration));
            if (printManager == null) throw new ArgumentNullException(nameof(printManager));

            _printManager = printManager;
            _terminationMode = configuration.ErrorDefaultTermination;
        }

        protected override async Task<bool> DoWork(CancellationToken cancellationToken)
        {
            Logger.Log(LogLevel.Debug, $"Running {DisplayName} with TerminationMode = {_terminationMode}");
            // Task.Delay with a cancelled token yields a cancelled task, so the await throws
            // before any job is cancelled. There is no catch here, so the exception reaches the
            // caller.
            await Task.Delay(0, cancellationToken);
            // If the error manager reference is null, nothing is cancelled and the method still
            // returns true.
            _printManager?.ErrorManagerReference?.CancelAllJobs(_terminationMode);
            return true;
        }
    }
}
