/*
 * Starts a vacuum calibration on the printer as an asynchronous primitive and keeps the identifier
 * the printer returns in AsyncId. DoStart only issues the request, and true means the request was
 * issued without an exception.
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

namespace Common.Business.Operations.Primitives
{
    public class VacuumCalibration : AsyncPrimitive, IVacuumCalibration
    {        
        #region Constructor
        public VacuumCalibration(IVacuumCalibrationConfiguration configuration, IPrinter printer, IErrorHandler errorHandler, IParameterManager parameterManager) : base(OperationPrimitive.VacuumCalibration, configuration, printer, errorHandler, parameterManager)
        {
            if (configuration == null) throw new ArgumentNullException(nameof(configuration));
            if (!configuration.IsValid) throw new ArgumentOutOfRangeException(nameof(configuration));
        }

        protected override async Task<bool> DoStart(CancellationToken cancellationToken)
        {
            try
            {
                Logger.Log(LogLevel.Info, $"Running operation { DisplayName }");

                // Do all actions asynchronously
                await Task.Run(() =>
                {
                    // The printer call runs on a thread-pool task, and its returned identifier is
                    // stored in the base's AsyncId.
                    AsyncId = Printer.CalibrateVacuum();

                }, cancellationToken);

            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, $"Exception thrown during operation { DisplayName }");
                Logger.Log(ex);
                // Exceptions, including cancellation of the token before the task starts, become a
                // false result after logging.
                return false;
            }

            return true;
        }
        #endregion
    }
}
