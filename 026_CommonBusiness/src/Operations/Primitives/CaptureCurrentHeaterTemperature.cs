/*
 * Records a heater temperature into the diagnostic report for the heater named in the
 * configuration. The constructor reads the heater and the capture mode once from the
 * configuration. DoWork then sends exactly one call to the diagnostic report manager, choosing
 * between two calls by the mode.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Configuration.Primitives;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Hardware.Interfaces.Printer;
using Jaldetia.Common.Utilities.Logging;
using Common.Services.Interfaces.Errors;

namespace Common.Business.Operations.Primitives
{
    public class CaptureCurrentHeaterTemperature : Primitive, ICaptureCurrentHeaterTemperature
    {
        private readonly IDiagnosticReport _diagnosticReportManager;
        private readonly Heaters _currentHeater;
        private readonly CaptureHeaterTemperatureLogicTypes _captureHeaterTemperatureLogic;

        public CaptureCurrentHeaterTemperature(ICaptureCurrentHeaterTemperatureConfiguration configuration,
            IPrinter printer, IErrorHandler errorHandler, IParameterManager parameterManager, IDiagnosticReport diagnosticReportManager)
            : base(OperationPrimitive.CaptureCurrentHeaterTemperature, configuration, printer, errorHandler, parameterManager)
        {
            if (diagnosticReportManager == null) throw new ArgumentNullException("diagnosticReportManager");

            _diagnosticReportManager = diagnosticReportManager;
            _currentHeater = configuration.CurrentHeater;
            _captureHeaterTemperatureLogic = configuration.CaptureHeaterTemperatureLogic;
        }

        /// <summary>
        /// Both logic values send one call to the report manager, and any other value does nothing.
        /// All of them return true, so a run never fails here because of the mode.
        /// </summary>
        protected override async Task<bool> DoWork(CancellationToken cancellationToken)
        {
            Logger.Log(LogLevel.Info,
                $"Running {DisplayName} for Heater: {_currentHeater}, Logic = {_captureHeaterTemperatureLogic}");

            // Awaiting a zero delay with the token makes a token that is already cancelled stop
            // the run before any temperature is captured.
            await Task.Delay(0, cancellationToken);

            // The first mode captures the temperature only. The second also sets a difference,
            // which is computed inside the diagnostic report manager.
            switch (_captureHeaterTemperatureLogic)
            {
                case (CaptureHeaterTemperatureLogicTypes.CaptureFirstHeaterTemperatureOnly):
                    _diagnosticReportManager.CaptureFirstHeaterTemperature(_currentHeater);
                    break;
                case (CaptureHeaterTemperatureLogicTypes.CaptureHeaterTemperatureAndCalculateDifference):
                    _diagnosticReportManager.CaptureHeaterTemperatureAndSetDifference(_currentHeater);
                    break;
            }

            return true;
        }
    }

}
