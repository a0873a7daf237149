/*
 * Resets the main board by delegating to the print manager on a thread-pool task, as a synchronous
 * primitive. The constructor requires a valid configuration and a print manager. DoWork returns
 * true once the reset call returns, and false when it throws or the token is already cancelled.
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
    public class ResetMainboard : Primitive, IResetMainboard
    {
        private readonly IPrintManager _printManager;
        public ResetMainboard(IResetMainboardConfiguration configuration, 
            IPrinter printer, IErrorHandler errorHandler, 
            IParameterManager parameterManager, 
            IPrintManager printManager) : base(OperationPrimitive.ResetMainboard, configuration, printer, errorHandler, parameterManager)
        {
            if (configuration == null)
            { 
                throw new ArgumentNullException(nameof(configuration));
            }

            if (!configuration.IsValid)
            {
                throw new ArgumentOutOfRangeException(paramName: nameof(configuration));
            }
            
            if (printManager == null)
            {
                throw new ArgumentNullException(nameof(printManager));
            }

            // Stored for DoWork; the printer passed to the base class is not used for the reset.
            _printManager = printManager;
        }

        protected override async Task<bool> DoWork(CancellationToken cancellationToken)
        {
            try
            {
                Logger.Log(LogLevel.Debug, "Running " + DisplayName + " ");

                // The lambda's true is discarded; the outcome depends only on whether this await
                // throws.
                await Task.Run(() =>
                {
                    _printManager.ResetMainboard();
                    return true;
                }, cancellationToken);
            }
            catch(Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown starting " + DisplayName);
                Logger.Log(ex);
                return false;
            }
            return true;
        }
    }
}
