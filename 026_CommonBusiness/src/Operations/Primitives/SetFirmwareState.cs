/*
 * Moves the printer into primitive mode or back to normal through the primitive mode manager,
 * depending on State. It then waits one second before reporting success. Any other state throws
 * inside the task, and that exception, like cancellation, is logged and returns false.
 */
namespace Common.Business.Operations.Primitives
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using Common.Business.Interfaces.Configuration.Primitives;
    using Common.Business.Interfaces.Managers;
    using Common.Business.Interfaces.Operations;
    using Common.Hardware;
    using Common.Hardware.Interfaces.Printer;
    using Common.Services.Interfaces.Errors;
    using Jaldetia.Common.Utilities.Logging;

    public class SetFirmwareState : Primitive, ISetFirmwareState
    {
        private readonly IPrimitiveModeManager _primitiveModeManager;

        /// <summary>
        /// Taken from configuration at construction, but it can be changed before DoWork because it
        /// is settable.
        /// </summary>
        public PrinterStatus State { get; set; }

        public SetFirmwareState(ISetFirmwareStateConfiguration configuration, IPrinter printer, IPrimitiveModeManager primitiveModeManager, IErrorHandler errorHandler, IParameterManager parameterManager)
            : base(OperationPrimitive.SetFirmwareState, configuration, printer, errorHandler, parameterManager)
        {
            _primitiveModeManager = primitiveModeManager;
            State = configuration.State;
        }

        protected override async Task<bool> DoWork(CancellationToken cancellationToken)
        {
            try
            {
                await Task.Run(
                    () =>
                    {
                        switch (State)
                        {
                            case PrinterStatus.Primitive:
                                _primitiveModeManager.EnterPrimitiveMode();
                                break;
                            case PrinterStatus.Normal:
                                _primitiveModeManager.LeavePrimitiveMode();
                                break;
                            default:
                                // Reached for any PrinterStatus other than Primitive or Normal.
                                // The catch below turns it into a false result.
                                throw new Exception($"Invalid printer state {State}!");
                        }
                    }, cancellationToken);

                // A fixed 1000 ms wait after the mode change. If the token is cancelled during the
                // wait, the method returns false even though the mode change was already issued.
                await Task.Delay(1000, cancellationToken);
            }
            catch (Exception e)
            {
                Logger.Log(LogLevel.Error, $"Exception thrown during SetFirmwareState");
                Logger.Log(e);
                return false;
            }

            return true;
        }
    }
}
