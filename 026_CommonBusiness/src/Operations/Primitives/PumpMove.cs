/*
 * Moves one pump by a configured number of steps through the printer's level-sense interface, as
 * an asynchronous primitive whose DoStart only issues the move. Pump and Steps come from the
 * configuration at construction but stay publicly settable, so the values used are the ones
 * present when DoStart runs. Any exception, including cancellation of the task, is logged and
 * reported as false.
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
    public class PumpMove : AsyncPrimitive, IPumpMove
    {
        public PumpMove(IPumpMoveConfiguration configuration, IPrinter printer, IErrorHandler errorHandler, IParameterManager parameterManager) : base(OperationPrimitive.PumpMove, configuration, printer, errorHandler, parameterManager) 
        {
            if (configuration == null)
                throw new ArgumentNullException(nameof(configuration));
            
            Pump = configuration.Pump;
            Steps = configuration.Steps;
        }

        protected override async Task<bool> DoStart(CancellationToken cancellationToken)
        {
            try
            {
                await Task.Run(() =>
                {
                    Printer.LevelSenseMovePump(Pump, Steps);
                }, cancellationToken);
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown during Air Blast");
                Logger.Log(ex);
                return false;
            }

            return true;
        }

        public int Pump { get; set; }

        /// <summary>
        /// Unit metadata for the step count; the value is passed unchanged to LevelSenseMovePump.
        /// </summary>
        [Units(Units.Steps)]
        public int Steps { get; set; }
    }
}
