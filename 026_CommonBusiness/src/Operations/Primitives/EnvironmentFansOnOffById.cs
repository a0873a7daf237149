/*
 * Sets the printer's environment control state and, when switching it on, the duty cycle of a
 * single fan chosen by id, then waits one second before reporting success. The configuration is
 * checked for null and validity at construction. DoWork sends the commands on a worker task and
 * reports any failure as false.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Hardware;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.Interfaces.Errors;
using Common.Utilities;
using Jaldetia.Common.Utilities.Logging;
using Common.Business.Interfaces.Configuration.Primitives;

namespace Common.Business.Operations.Primitives
{
    public class EnvironmentFansOnOffById : Primitive, IEnvironmentFansOnOffById
    {
        #region Private Data

        private readonly IPrinter _printer;
        public EnvironmentControlState State { get; set; }
        public int FanId { get; set; }
        [Units(Units.Percent)]
        public int DutyCycle { get; set; }

        #endregion Private Data

        public EnvironmentFansOnOffById(IEnvironmentFansOnOffByIdConfiguration configuration, IPrinter printer, IErrorHandler errorHandler, IParameterManager parameterManager)
            : base(OperationPrimitive.EnvironmentFansOnOffById, configuration, printer, errorHandler, parameterManager)
        {
            if (configuration == null)
                throw new ArgumentNullException("configuration");
            // An invalid configuration fails construction with ArgumentOutOfRangeException.
            if (!configuration.IsValid)
                throw new ArgumentOutOfRangeException("configuration");

            _printer = printer;
            State = configuration.State;
            FanId = configuration.FanId;
            DutyCycle = configuration.DutyCycle;
        }

        protected override async Task<bool> DoWork(CancellationToken cancellationToken)
        {
            // Logged before the try, so the values appear even when the commands fail.
            Logger.Log(LogLevel.Info, $"Running {DisplayName}, State = {State}, FanId = {FanId}, DutyCycle = {DutyCycle}");
            try
            {
                await Task.Run(() =>
                {
                    Logger.Log(LogLevel.Info, $"Setting fans state to {State}");
                    _printer.SetEnvironmentControlState(State);

                    // Only in the On state is the duty cycle sent, and only to fan FanId rather
                    // than to a zone.
                    if (State == EnvironmentControlState.On)
                        _printer.SetFanDutyCycle(FanId, DutyCycle);

                }, cancellationToken);

                // Fixed one-second wait after the commands; cancelling during it ends in the catch
                // and a false result.
                await Task.Delay(1000, cancellationToken);
            }

            catch (Exception ex)
            {
                Logger.Log(LogLevel.Critical, "Exception thrown during EnvironmentFansOnOffById");
                Logger.Log(ex);
                return false;
            }
            return true;
        }
    }
}
