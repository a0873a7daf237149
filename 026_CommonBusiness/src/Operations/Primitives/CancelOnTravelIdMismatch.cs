/*
 * Counts travel ID mismatches for the current job on the print manager and raises the threshold
 * event once the count exceeds the configured maximum. The step reports success whether or not the
 * event was raised; only an exception makes it return false.
 */
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Hardware.Interfaces.Printer;
using Common.Hardware.Interfaces.Printer.BofaPrinthead;
using Common.Services;
using Common.Services.Errors;
using Common.Services.Interfaces;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities.Logging;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Common.Business.Operations.Primitives
{
    public class CancelOnTravelIdMismatch : Primitive
    {
        private readonly IPrintManagerPrimitiveApi _printManagerApi;
        private readonly ICancelOnTravelIdMismatchConfiguration _configuration;

        public CancelOnTravelIdMismatch(
            ICancelOnTravelIdMismatchConfiguration configuration,
            IPrintManager printManager,
            IErrorHandler errorHandler,
            IParameterManager parameterManager)
            : base(OperationPrimitive.CancelOnTravelIdMismatch, configuration, printManager.Printer, errorHandler, parameterManager)
        {
            _printManagerApi = printManager;
            _configuration = configuration;
        }

        protected override Task<bool> DoWork(CancellationToken cancellationToken)
        {
            try
            {
                // The pre-increment writes back through the property, so the print manager's count
                // grows by one on every run and later runs see the new value. The incremented
                // value is kept locally for the comparison and the logs.
                var travelIdMistCnt = ++_printManagerApi.TravelIdMismatchCount; //increment once, locally
                // The comparison is strictly greater: with MaxTravelIdMismatches 2, runs one and
                // two only log, and the third raises the event.
                if (travelIdMistCnt > _configuration.MaxTravelIdMismatches)
                {
                    Logger.Log(LogLevel.Error, $"{travelIdMistCnt} travel ID mismatch(es) in current job > configured max ({_configuration.MaxTravelIdMismatches})");
                    // DoWork still returns true after raising the event.
                    RaiseEvent(CycloneErrorsAlerts.TravelIdMismatchThresholdExceeded.Code);
                }
                else
                {
                    Logger.Log(LogLevel.Debug, $"{travelIdMistCnt} travel ID mismatch(es) in current job <= configured max ({_configuration.MaxTravelIdMismatches}), continuing print job");
                }
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown during CancelOnTravelIdMismatch");
                Logger.Log(ex);
                return Task.FromResult(false);
            }

            return Task.FromResult(true);
        }
    }
}
