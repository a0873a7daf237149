/*
 * Runs a read-write test between the headboard and the mainboard as an asynchronous printer
 * command and records the pass or fail outcome in the BIT diagnostic report. The constructor
 * checks its inputs and sets the operation timeout from the cycle count. DoStart issues the
 * printer command and keeps its AsyncId. When the command finishes, OnOperationComplete reads the
 * failure count from the response, compares it with the configured limit and sets the BIT result
 * before handing on to the base class.
 */
using Common.Business.Helpers;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Hardware.Interfaces.Printer;
using Common.Hardware.Printer;
using Common.Services.Interfaces;
using Common.Services.Interfaces.Errors;
using Common.Services.Interfaces.Operations.Exceptions;
using MTConnectCycloneAdapter.Operations;
using Newtonsoft.Json.Linq;
using System;
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Interfaces.Operations;
using Common.Hardware.Interfaces.Hardware;
using Jaldetia.Common.Utilities.Logging;

using LogLevel = Jaldetia.Common.Utilities.Logging.LogLevel;

namespace Common.Business.Operations.Primitives
{
    public class BitCheckHeadboardConnectionToMainboard : AsyncPrimitive, Interfaces.Operations.IBitCheckHeadboardConnectionToMainboard
    {
        /// <summary>
        /// Number of read-write cycles passed to the printer command; it also sets the timeout.
        /// </summary>
        private int _numberOfRWCycles;
        /// <summary>
        /// Highest failure count that still passes; the comparison in OnOperationComplete is
        /// strictly greater-than.
        /// </summary>
        private int _maxNumberOfAcceptableFailures;
        /// <summary>
        /// Manager associated.
        /// </summary>
        private readonly IDiagnosticReport _diagnosticReportManager;
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="configuration">Configuration of this operation</param>
        /// <param name="printer">Printer involved.</param>
        /// <param name="errorHandler">Error handler instance involved.</param>
        /// <param name="parameterManager">Parameter manager involved.</param>
        /// <param name="printManager">Print manager involved.</param>
        /// <param name="diagnosticReportManager">Diagnostic report manager involved.</param>
        public BitCheckHeadboardConnectionToMainboard(IBitCheckHeadboardConnectionToMainboardConfiguration configuration, IPrinter printer, IErrorHandler errorHandler, IParameterManager parameterManager, IPrintManager printManager, IDiagnosticReport diagnosticReportManager)
            : base(OperationPrimitive.BitCheckHeadboardConnectionToMainboard, configuration, printer, errorHandler, parameterManager)
        {
            if (configuration == null) throw new ArgumentNullException(nameof(configuration));
            if (!configuration.IsValid) throw new ArgumentOutOfRangeException(nameof(configuration));
            if (printManager == null) throw new ArgumentNullException(nameof(printManager));
            _diagnosticReportManager = diagnosticReportManager ?? throw new ArgumentNullException("diagnosticReportManager");
            // The timeout below uses integer division, so 250 cycles gives 2 seconds and the
            // remainder of 50 is dropped.
            _numberOfRWCycles = configuration.NumberOfRWCycles;
            _maxNumberOfAcceptableFailures = configuration.MaxNumberOfAcceptableFailures;

            //assign timeout to operation based on _numberOfRWCycles
            Timeout = TimeSpan.FromSeconds(_numberOfRWCycles / 100);
        }

        /// <summary>
        /// Returning true only means the command was issued; the test outcome arrives later in
        /// OnOperationComplete.
        /// </summary>
        protected override async Task<bool> DoStart(CancellationToken cancellationToken)
        {
            LogLevel logLevel = LogLevel.Info;
            Logger.Log(logLevel, $"Running {DisplayName}, NumberOfRWCycles = {_numberOfRWCycles}, MaxNumberOfAcceptableFailures = {_maxNumberOfAcceptableFailures}, Timeout = {Timeout.TotalMilliseconds} ms");
            try
            {                
                // Any exception thrown here is logged and turned into false, including the
                // cancellation raised when the token is already cancelled.
                await Task.Run(() =>
                {
                    // Call the asynchronous command to check the connection between the headboard and the mainboard
                    AsyncId = Printer.HeadboardBitSerDes(_numberOfRWCycles);
                }, cancellationToken);
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown during BitCheckHeadboardConnectionToMainboard");
                Logger.Log(ex);
                return false;
            }
            return true;
        }

        protected override void OnOperationComplete(JObject response)
        {
            // If the response is null or lacks the failure key, the count falls back to 0 and the
            // check passes.
            int numberOfFailures = (int?)response?[OperationFinishedResponses.BitSerDesRWFailed] ?? 0;
            Logger.Log(LogLevel.Info, $"Operation {DisplayName} finished: NumberOfFailures = {numberOfFailures} out of NumberOfRWCycles = {_numberOfRWCycles} (MaxNumberOfAcceptableFailures = {_maxNumberOfAcceptableFailures}) ");

            // With a limit of 2, a response of 2 failures passes and 3 fails, giving a failure
            // message built from the count and the cycle total.
            if (numberOfFailures > _maxNumberOfAcceptableFailures)
                _diagnosticReportManager.SetBitResult(false, BitMessages.HeadboardConnectionToMainboardFailed(numberOfFailures, _numberOfRWCycles));
            else
                _diagnosticReportManager.SetBitResult(true, null);

            // The BIT result is set before the base completion handling runs.
            base.OnOperationComplete(response);
        }
    }
}
