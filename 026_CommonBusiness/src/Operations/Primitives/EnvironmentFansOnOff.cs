/*
 * Sets the printer's environment control state and, when switching it on, the fan duty cycle of
 * one zone, then waits one second before reporting success. The values come from configuration at
 * construction and can be changed through the public properties before DoWork runs.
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
    public class EnvironmentFansOnOff : Primitive, IEnvironmentFansOnOff
    {
        #region Private Data

        private readonly IPrinter _printer;
        public EnvironmentControlState State { get; set; }
        public int Zone { get; set; }
        [Units(Units.Percent)]
        public int DutyCycle { get; set; }

        #endregion Private Data

        public EnvironmentFansOnOff(IEnvironmentFansOnOffConfiguration configuration, IPrinter printer, IErrorHandler errorHandler, IParameterManager parameterManager)
            : base(OperationPrimitive.EnvironmentFansOnOff, configuration, printer, errorHandler, parameterManager)
        {
            _printer = printer;
            State = configuration.State;
            Zone = configuration.Zone;
            DutyCycle = configuration.DutyCycle;

        }

        protected override async Task<bool> DoWork(CancellationToken cancellationToken)
        {
            try
            {
                await Task.Run(() =>
                {
                    Logger.Log(LogLevel.Info, $"Setting fans state to {State}");
                    _printer.SetEnvironmentControlState(State);

                    // The duty cycle is sent only when switching on; for any other state, Zone and
                    // DutyCycle are ignored.
                    if (State == EnvironmentControlState.On)
                        _printer.SetEnvironmentZoneFanDutyCycle(Zone, DutyCycle);

                }, cancellationToken);
                 // Fixed one-second wait after the commands; cancelling during it ends in the
                 // catch and a false result.
                 await Task.Delay(1000, cancellationToken);
            }

            catch (Exception ex)
            {
                // Any failure, including cancellation, is logged and reported as false instead of
                // propagating.
                Logger.Log(LogLevel.Critical, "Exception thrown during EnvironmentFansOnOff");
                Logger.Log(ex);
                return false;
            }
            return true;
        }
    }
}
