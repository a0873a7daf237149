/*
 * Applies a heater state and two setpoints taken from configuration. The constructor copies State,
 * BlockSetpointMillidegC and PreheatSetpointMillidegC only when the configuration is an
 * IHeatersOnOffConfiguration. DoWork then sends the setpoints, and afterwards the state, to the
 * printer on a thread-pool task. Any exception, including one from a token cancelled before the
 * task starts, is logged and returns false; otherwise it returns true.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using Jaldetia.Common.Utilities.Logging;

using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Hardware.Interfaces.Printer;
using Common.Services.Interfaces.Errors;
using Common.Utilities;
using Common.Services;

namespace Common.Business.Operations.Primitives
{
    public class HeatersOnOff : Primitive, IHeatersOnOff
    {
        public HeatersOnOff(IOperationConfiguration configuration, IPrinter printer, IErrorHandler errorHandler, IParameterManager parameterManager)
            : base(OperationPrimitive.HeatersOnOff, configuration, printer, errorHandler, parameterManager)
        {
            // For null or any other configuration type the match fails, leaving State at its
            // default enum value and both setpoints at 0.
            if (configuration is IHeatersOnOffConfiguration boilerConfiguration)
            {
                State = boilerConfiguration.State;
                BlockSetpointMillidegC = boilerConfiguration.BlockSetpointMillidegC;
                PreheatSetpointMillidegC = boilerConfiguration.PreheatSetpointMillidegC;
            }
        }

        public Hardware.HeaterState State { get; }

        /// <summary>
        /// Settable after construction, so a caller can change the setpoints before DoWork runs;
        /// State is fixed once built.
        /// </summary>
        [Units(Units.Millidegrees_C)]
        public int BlockSetpointMillidegC { get; set; }

        [Units(Units.Millidegrees_C)]
        public int PreheatSetpointMillidegC { get; set; }

        protected override async Task<bool> DoWork(CancellationToken cancellationToken)
        {
            try
            {
                await Task.Run(() => 
                {
                    Printer.SetHeaterSetpoints(BlockSetpointMillidegC, PreheatSetpointMillidegC);
                    Printer.SetHeaterState((int)State);
                }, cancellationToken);
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown during " + DisplayName);
                Logger.Log(ex);
                return false;
            }

            return true;
        }
    }
}
