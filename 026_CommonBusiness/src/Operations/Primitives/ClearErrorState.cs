/*
 * Clears error states on a worker task, by settings taken from configuration. It reads the stored
 * error from the shutdown state repository. It then clears the repository and resets the error on
 * the printer, either for any non-zero error or only for errors with the offline bit. When active
 * errors are requested, it registers itself as a printer client and asks the printer for active
 * errors. It then blocks for up to 2 seconds on an event that UpdateActiveErrorReady sets after
 * resetting each reported error. The wait always unregisters the client and resets the event
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Configuration.Primitives;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Operations;
using Common.DataAccess.Interfaces;
using Common.Hardware.Interfaces.Printer;
using Common.Services.Errors;
using Jaldetia.Common.Utilities.Logging;
using Common.Business.Interfaces.Managers;
using Common.Services.Interfaces.Errors;

namespace Common.Business.Operations.Primitives
{

    public class ClearErrorState : Primitive, IClearErrorState, IPrinterClient
    {
        #region fields
        private readonly IShutdownStateRepository _repository;
        /// <summary>
        /// Starts unsignalled. UpdateActiveErrorReady signals it, and it is reset after every wait
        /// so that the next request waits again.
        /// </summary>
        private readonly ManualResetEventSlim _operationCompleteEvent;
        private readonly TimeSpan _timeout;

        /// <summary>
        /// The full name of this class is used as PrinterClientName.
        /// </summary>
        private readonly String _registeredClassName;
        #endregion

        #region constructor
        public ClearErrorState(IClearErrorStateConfiguration configuration, IPrinter printer, IShutdownStateRepository repository, IErrorHandler errorHandler, IParameterManager parameterManager)
            : base(OperationPrimitive.ClearErrorState, configuration, printer, errorHandler, parameterManager)
        {
            if (configuration.IsValid != true) { throw new ArgumentOutOfRangeException("configuration"); }
            if (repository == null) { throw new ArgumentOutOfRangeException("repository"); }

            _repository = repository;
            ClearAnyError = configuration.ClearAnyError;
            ClearOfflineErrors = configuration.ClearOfflineErrors;
            ClearActiveErrors = configuration.ClearActiveErrors;
            _timeout = TimeSpan.FromMilliseconds(2000);
            _operationCompleteEvent = new ManualResetEventSlim(false);
            _registeredClassName = MethodBase.GetCurrentMethod().DeclaringType.FullName;
        }
        #endregion

        #region IPrinterClient
        public string PrinterClientName { get { return _registeredClassName; } }
        #endregion

        #region public
        protected override async Task<bool> DoWork(CancellationToken cancellationToken)
        {
            try
            {
                // When both flags are set, the log shows Clear Active Errors, which wins over the
                // other two labels.
                String runningMsg = ClearAnyError ? "Clear Any Error" : "Clear Offline Errors";
                runningMsg = ClearActiveErrors ? "Clear Active Errors" : runningMsg;
                Logger.Log(LogLevel.Trace, "Running operation ClearErrorState - " + runningMsg);

                Action action = () =>
                {
                    int error = _repository.GetError();

                    // A stored value of 0 means no error, so neither clear path runs.
                    if (error != 0)
                    {
                        // ClearAnyError wins over ClearOfflineErrors. Both paths clear the
                        // repository and reset the same error code on the printer.
                        if (ClearAnyError)
                        {
                            _repository.ClearError();
                             Printer.ResetError((uint)error);
                        }
                        else if (ClearOfflineErrors)
                        {
                            const uint offlineMask = 0x10000000;
                            // Only errors with every bit of offlineMask set are cleared. Any other
                            // error stays in the repository.
                            if ((error & offlineMask) == offlineMask)
                            {
                                _repository.ClearError();
                                Printer.ResetError((uint)error);
                            }

                        }
                    }
                    // This runs even when the repository holds no error. Registering before the
                    // request ensures that the printer's reply is delivered to this instance.
                    if (ClearActiveErrors)
                    {
                        Subscribe();
                        Printer.GetActiveErrors();
                        WaitForOperationComplete(_timeout, cancellationToken);
                    }
                };

                await Task.Run(action, cancellationToken);
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown during ClearErrorState");
                Logger.Log(ex);
                return false;
            }

            return true;
        }

        public bool ClearAnyError  { get; set; }
        public bool ClearOfflineErrors  { get; set; }
        public bool ClearActiveErrors { get; set; }

        #endregion

        #region private

        private void Subscribe()
        {
            Printer.RegisterToPrinterClients(this);
        }

        private void UnSubscribe()
        {
            Printer.RemoveFromPrinterClients(this);
        }

        /// <summary>
        /// Waits for the active errors response from printer
        /// </summary>
        /// <param name="timeout">Maximum wait time</param>
        private void WaitForOperationComplete(TimeSpan timeout, CancellationToken cancellationToken)
        {
            try
            {
                // A signalled event returns early, but the finally block still runs first. A
                // cancelled token throws OperationCanceledException, which the catch block logs.
                if (_operationCompleteEvent.Wait(timeout, cancellationToken)) { return; }
            }
            catch (Exception ex)
            {
                Logger.Log("Exception caught while waiting for GetActiveErrors operation");
                Logger.Log(ex);
            }
            finally
            {
                UnSubscribe();
                _operationCompleteEvent.Reset();
            }

            // This is reached on a timeout or after an exception. The token decides whether the
            // outcome is logged as a cancellation or as a timeout, and DoWork still returns true
            // in both cases.
            if (cancellationToken.IsCancellationRequested) { Logger.Log(LogLevel.Info, "Operation cancelled while waiting for GetActiveErrors response from printer in " + DisplayName); }
            else
            {

                Logger.Log(LogLevel.Error, "Timeout waiting for GetActiveErrors response from printer in " + DisplayName);
            }
        }

        /// <summary>
        /// Resets every reported error whose code is not 0. It signals the waiting thread even when
        /// the table is null, so the wait ends without a timeout.
        /// </summary>
        public override void UpdateActiveErrorReady(IDictionary<uint, Error> errorTable)
        {
            if (errorTable != null)
            {
                foreach (KeyValuePair<uint, Error> item in errorTable)
                {
                    if (item.Value.Code == 0) { continue; }
                    Logger.Log(LogLevel.Info, "Resetting active error " + ToHex(item.Value.Code));
                    Printer.ResetError(item.Value.Code);
                }
            }

            _operationCompleteEvent.Set();
        }

        private string ToHex(uint value)
        {
            // Formats the code as eight lowercase hex digits with a 0x prefix, for example 255
            // becomes 0x000000ff.
            return $"0x{value:x8}";
        }
        #endregion
    }
}
