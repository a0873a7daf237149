using System;
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Hardware.Interfaces.Printer;
using Common.Services.Interfaces.Errors;
using Common.Hardware;
using Jaldetia.Common.Utilities.Logging;


namespace Common.Business.Operations.Primitives {

    /// <summary>
    /// Represents the SetHeaterState operation.
    /// </summary>
    public class SetHeaterState : Primitive, ISetHeaterState {

        /// <summary>
        /// Gets or sets the state.
        /// </summary>
        /// <value>
        /// The state.
        /// </value>
        public Hardware.HeaterState State { get; set; }

        /// <summary>
        /// Initializes a new instance of the SetHeaterState class.
        /// </summary>
        /// <param name="configuration">The configuration.</param>
        /// <param name="printer">The printer.</param>
        /// <param name="errorHandler">The error handler.</param>
        /// <param name="parameterManager">The parameter manager.</param>
        /// <param name="printManager">The Print Manager.</param>
        /// <exception cref="System.ArgumentNullException">When the configuration or the print manager is null.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">When the configuration is not valid.</exception>
        public SetHeaterState(ISetHeaterStateConfiguration configuration, IPrinter printer, IErrorHandler errorHandler,
            IParameterManager parameterManager, IPrintManager printManager) :
                base(OperationPrimitive.SetHeaterState, configuration, printer, errorHandler, parameterManager) {
            // These checks run only after the base constructor has already received the
            // configuration, so a null configuration may fail in the base before reaching here.
            if (configuration == null)
                throw new ArgumentNullException("configuration");
            if (!configuration.IsValid)
                throw new ArgumentOutOfRangeException("configuration");
            // The print manager is required but never stored or used afterwards.
            if (printManager == null)
                throw new ArgumentNullException("printManager");

            // Always true at this point because null was rejected above.
            if (configuration != null) {
                this.State = configuration.State;
            }
        }

        #region Overrides of PrinterOperation

        protected override async Task<bool> DoWork(CancellationToken cancellationToken) {
            try {
                await Task.Run(() => {
                    // The heater state enum goes to the printer as its underlying integer, so the
                    // enum values must match what the printer expects.
                    Printer.SetHeaterState((int)State);
                }, cancellationToken);
            } catch (Exception e) {
                Logger.Log(LogLevel.Error, "Exception thrown during " + DisplayName);
                Logger.Log(e);
                return false;
            }
            return true;
        }

        #endregion
    }
}
