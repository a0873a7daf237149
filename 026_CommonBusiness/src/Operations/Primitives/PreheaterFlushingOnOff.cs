/*
 * Work runs synchronously from the caller's view but on a pool thread. It writes the flag
 * parameter before touching the alert, then either raises the warning through the error handler or
 * clears it through the parameter manager's error manager. The constructor validates the
 * configuration and the print manager and copies TurnOn.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.Errors;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.Operations.Primitives
{
    /// <summary>
    /// Sets or clears the "Preheater flushing is required" flag and shows or clears the matching warning.
    /// </summary>
    public class PreheaterFlushingOnOff : Primitive, IPreheaterFlushingOnOff
    {
        #region Constructors

        public PreheaterFlushingOnOff(IPreheaterFlushingOnOffConfiguration configuration,
                                      IPrinter printer,
                                      IErrorHandler errorHandler,
                                      IParameterManager parameterManager,
                                      IPrintManager printManager)
            : base(OperationPrimitive.PreheaterFlushingOnOff, configuration, printer, errorHandler,
                   parameterManager)
        {
            if (configuration == null)
                throw new ArgumentNullException(nameof(configuration));
            if (!configuration.IsValid)
                throw new ArgumentOutOfRangeException(nameof(configuration));
            // The print manager is only checked for null; nothing here keeps it.
            if (printManager == null)
                throw new ArgumentNullException(nameof(printManager));

            // Initial value only: TurnOn is publicly settable and is read when DoWork runs.
            TurnOn = configuration.TurnOn;
        }

        #endregion

        #region Overrides of Primitive

        protected override async Task<bool> DoWork(CancellationToken cancellationToken)
        {
            try
            {
                Logger.Log(LogLevel.Debug, $"Running {DisplayName}; TurnOn = {TurnOn}");
                await Task.Run(
                    () =>
                    {
                        // The flag is written first, so an exception in the alert step below
                        // leaves the new flag value in place and the method returns false.
                        ParameterManager.SetValue(ParameterIDs.PreheaterFlushingRequiredFlag, TurnOn);
                        if (TurnOn)
                        {
                            Logger.Log(LogLevel.Debug, "Display \"Preheater flushing is required\" warning");
                            ErrorHandler.OnError(
                                this, new ErrorEventArgs(CycloneErrorsAlerts.PreheaterFlushingIsRequiredWarning.Code));
                        }
                        else
                        {
                            Logger.Log(LogLevel.Debug, "Clear \"Preheater flushing is required\" warning");
                            // With no error manager reference the clear is skipped silently, yet
                            // the flag is still cleared and the method returns true.
                            ParameterManager.ErrorManagerReference?.ClearWarningAlert(
                                CycloneErrorsAlerts.PreheaterFlushingIsRequiredWarning.Code);
                        }

                    }, cancellationToken);
            }
            catch (Exception ex)
            {
                // Any exception, including cancellation before the task starts, is logged and
                // reported as false.
                Logger.Log(LogLevel.Error, "Exception thrown during " + DisplayName);
                Logger.Log(ex);
                return false;
            }
            return true;
        }

        #endregion

        #region Implementation of IPreheaterFlushingOnOff

        public bool TurnOn { get; set; }

        #endregion
    }
}
