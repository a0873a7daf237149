/*
 * Starts an absolute theta move on the printer as an asynchronous primitive. Speed and delay are
 * copied from the configuration once at construction and cannot change afterwards. DoStart issues
 * the printer call on a pool thread and records the returned id in AsyncId. Any exception,
 * including cancellation before the task starts, is logged and reported as false rather than
 * thrown.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.Interfaces.Errors;
using Common.Utilities;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.Operations.Primitives
{
    public class MoveThetaAbs : AsyncPrimitive, IMoveThetaAbs
    {
        public MoveThetaAbs(OperationPrimitive primitive,
            IMoveThetaAbsConfiguration configuration,
            IPrinter printer,
            IErrorHandler errorHandler,
            IParameterManager parameterManager)
            : base(primitive, configuration, printer, errorHandler, parameterManager)
        {
            // Checks the Primitive value stored by the base constructor, so any id other than
            // MoveThetaAbs is rejected before the configuration is read.
            if (Primitive != OperationPrimitive.MoveThetaAbs)
                throw new ArgumentOutOfRangeException((primitive.ToString()));
            SpeedMicroRps = configuration.SpeedMicroRps;
            DelayMs = configuration.DelayMs;
        }

        [Units(Units.MicroRotationsPerSec)]
        public int SpeedMicroRps { get; }

        [Units(Units.Milliseconds)]
        public int DelayMs { get; }

        protected override async Task<bool> DoStart(CancellationToken cancellationToken)
        {
            try
            {
                await Task.Run(
                    () =>
                    {
                        switch (Primitive)
                        {
                            case OperationPrimitive.MoveThetaAbs:
                                // The printer returns a command id, which is kept in AsyncId so
                                // the async base can track the started move.
                                AsyncId = Printer.MoveThetaAbsAsync(SpeedMicroRps, DelayMs);
                            break;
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
