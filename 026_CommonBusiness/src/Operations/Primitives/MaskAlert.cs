/*
 * Masks the alert for the error code carried in the current maintenance data, first translating
 * that code into its pump error code through the error manager. A code of zero means there is
 * nothing to mask, and the step does nothing. The step reports success whether or not masking
 * worked, and the outcome only reaches the log.
 */
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Business.Managers;
using Common.Hardware.Interfaces.Printer;
using static Common.Services.Errors.Alert;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.Operations.Primitives
{
    public class MaskAlert : Primitive
    {
        readonly IAlertManager _alertManager;


        public MaskAlert(IMaskAlertConfiguration configuration, IPrinter printer,
            IErrorHandler errorHandler,
            IParameterManager parameterManager, IAlertManager alertManager)
            : base(OperationPrimitive.MaskAlert, configuration, printer, errorHandler, parameterManager)
        {
            // The alert manager is the only dependency checked here; configuration goes to the
            // base unchecked.
            if (alertManager == null)
                throw new System.ArgumentNullException(nameof(alertManager));
            _alertManager = alertManager;
        }

        protected override async Task<bool> DoWork(CancellationToken cancellationToken)
        {
            Logger.Log(LogLevel.Debug, "Running operation " + DisplayName);
            // Throws at once if the token is already cancelled, before any alert is touched.
            await Task.Delay(0, cancellationToken);

            if (MaintenanceOperationData.ErrorCode != 0)
            {
                // getErrorManager must return an ErrorManager, or this cast throws
                // InvalidCastException, which is not caught in this method.
                uint errocodeForPumps = ((ErrorManager)_alertManager.getErrorManager()).PumpErrorCode(MaintenanceOperationData.ErrorCode);
                bool maskSuccessful = _alertManager.MaskAlert(errocodeForPumps, true, ClearSource.Maintenance); 
                // The log reports the original maintenance code, not the translated pump code that
                // was masked.
                Logger.Log(LogLevel.Debug,
                    maskSuccessful
                        ? $"Masking alert with code {MaintenanceOperationData.ErrorCode} successful"
                        : $"Masking alert with code {MaintenanceOperationData.ErrorCode} failed");
            }
            return true;
        }
    }
}
