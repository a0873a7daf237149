using System;
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Hardware.Interfaces.Printer;
using Common.Services.Interfaces.Errors;
using Common.Hardware;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.Operations.Primitives {

    /// <summary>
    /// Represents the SetLevelSenseState operation.
    /// </summary>
    public class SetLevelSenseState : Primitive, ISetLevelSenseState {

        /// <summary>
        /// Initializes a new instance of the SetLevelSenseState class.
        /// </summary>
        /// <param name="configuration">The configuration.</param>
        /// <param name="printer">The printer.</param>
        /// <param name="errorHandler">The error handler.</param>
        /// <param name="parameterManager">The parameter manager.</param>
        public SetLevelSenseState(ISetLevelSenseStateConfiguration configuration, IPrinter printer,
            IErrorHandler errorHandler, IParameterManager parameterManager) :
                base(OperationPrimitive.SetLevelSenseState, configuration, printer, errorHandler, parameterManager) {
            // No null check here, so a null configuration throws a NullReferenceException unless
            // the base constructor has already rejected it.
            State = configuration.State;
        }

        #region Overrides of PrinterOperation

        protected override async Task<bool> DoWork(CancellationToken cancellationToken) {
            try {
                await Task.Run(() => {
                    // The level-sense state is passed to the printer in its enum form without
                    // conversion.
                    Printer.SetLevelSenseState(State);
                }, cancellationToken);
            } catch (Exception e) {
                Logger.Log(LogLevel.Error, "Exception thrown during SetLevelSenseState");
                Logger.Log(e);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Gets or sets the state.
        /// </summary>
        /// <value>
        /// The state.
        /// </value>
        public MdsLevelSenseState State { get; set; }
        #endregion
    }
}
