/*
 * Copies a last-operation flag from the configuration into the maintenance manager when the
 * operation runs. The constructor validates its inputs and keeps the print manager under its
 * primitive API interface. DoWork writes IsLastOperation to the maintenance manager, logs the new
 * value, waits two seconds and reports success.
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

namespace Common.Business.Operations.Primitives {
    internal class SetIsLastOperation : Primitive, ISetIsLastOperation {
        private readonly IPrintManagerPrimitiveApi _printManagerApi;
        private readonly IMaintenanceManager _maintenanceManager;

        /// <summary>
        /// Initializes a new instance of the SetIsLastOperation class.
        /// </summary>
        /// <param name="configuration">The configuration.</param>
        /// <param name="printer">The printer.</param>
        /// <param name="errorHandler">The error handler.</param>
        /// <param name="parameterManager">The parameter manager.</param>
        /// <param name="printManager">The print manager.</param>
        /// <param name="maintenanceManager">The maintenance manager.</param>
        /// <exception cref="ArgumentNullException">When the configuration or the print manager is null.</exception>
        /// <exception cref="ArgumentOutOfRangeException">When the configuration is not valid.</exception>
        public SetIsLastOperation(ISetIsLastOperationConfiguration configuration, IPrinter printer,
            IErrorHandler errorHandler, IParameterManager parameterManager, IPrintManager printManager, IMaintenanceManager maintenanceManager) :
                base(OperationPrimitive.SetIsLastOperation, configuration, printer, errorHandler, parameterManager) {
            // These checks run after the base constructor call. A null or invalid configuration,
            // or a null print manager, stops construction with an exception. The maintenance
            // manager may be null.
            if (configuration == null)
                throw new ArgumentNullException("configuration");
            if (!configuration.IsValid)
                throw new ArgumentOutOfRangeException("configuration");
            if (printManager == null)
                throw new ArgumentNullException("printManager");
            _printManagerApi = printManager;
            _maintenanceManager = maintenanceManager;
            IsLastOperation = configuration.IsLastOperation;
        }

        public bool IsLastOperation { get; set; }

        protected override async Task<bool> DoWork(CancellationToken cancellationToken) {
            Logger.Log(LogLevel.Debug, $"Running {DisplayName} IsLastOperation : {IsLastOperation}");
            // This zero-length delay still observes the token. If cancellation was already
            // requested, it throws here before the flag is changed.
            await Task.Delay(0, cancellationToken);
            // With no maintenance manager the flag is not stored anywhere, yet the method still
            // returns true.
            if (_maintenanceManager != null) {
                _maintenanceManager.IsLastOperation = IsLastOperation;
                Logger.Log(LogLevel.Debug, $"IsLastOperation of MaintenanceManager changed to {_maintenanceManager.IsLastOperation}");
            }
            // This two-second wait is given no token, so once reached it always runs to the end
            // before true is returned.
            await Task.Delay(2000);
            return true;
        }
    }
}
