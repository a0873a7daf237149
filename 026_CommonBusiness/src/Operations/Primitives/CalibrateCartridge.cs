/*
 * Starts a cartridge calibration on the printer, either of the level sensors or of the needles, as
 * the configuration says. The value the printer call returns is stored in AsyncId. Any exception
 * while starting is logged and reported as a false start.
 */
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Hardware.Interfaces.Printer;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities.Logging;
using System;
using System.Threading;
using System.Threading.Tasks;


namespace Common.Business.Operations.Primitives
{
    public class CalibrateCartridge : AsyncPrimitive
    {
        private readonly bool _calibrateLevelSensors;

        public CalibrateCartridge(
            ICalibrateCartridgeConfiguration configuration,
            IPrinter printer,
            IErrorHandler errorHandler,
            IParameterManager parameterManager)
            : base(OperationPrimitive.CalibrateCartridge, configuration, printer, errorHandler, parameterManager)
        {
            // A null configuration also throws ArgumentOutOfRangeException, not
            // ArgumentNullException, so callers see one exception type for both cases.
            if (configuration == null || !configuration.IsValid) throw new ArgumentOutOfRangeException(nameof(configuration));

            _calibrateLevelSensors = configuration.CalibrateLevelSensors;
        }

        protected override async Task<bool> DoStart(CancellationToken cancellationToken)
        {
            try
            {
                Logger.Log(LogLevel.Debug, $"Running primitive {DisplayName}");
                await Task.Run(() =>
                {
                    // Chosen once at construction, so one primitive never switches between the two
                    // calibrations.
                    if (_calibrateLevelSensors)
                    {
                        AsyncId = Printer.CalibrateCartridgeLevelSensors();
                    }
                    else
                    {
                        AsyncId = Printer.CalibrateCartridgeNeedles();
                    }
                }, cancellationToken);
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, $"Exception thrown starting {DisplayName}");
                Logger.Log(ex);
                return false;
            }
            return true;
        }
    }
}
