/*
 * Builds the list of steps that drive axis B as a roller, choosing them from the On and Variable
 * flags. DoStart does not move the axis itself. It fills DoStarts with delegates, and each
 * delegate stores the id of the printer command it issued in AsyncId.
 */
using System;
using System.Collections.Generic;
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
    public class RunRoller : MultiAsyncPrimitive, IRoller
    {
        public RunRoller(IRollerConfiguration configuration, IPrinter printer, IErrorHandler errorHandler, IParameterManager parameterManager)
            : base(OperationPrimitive.RunRoller, configuration, printer, errorHandler, parameterManager)
        {
            Rps = configuration.Rps;
            RunTime = configuration.RunTime;
            On = configuration.On;
            Variable = configuration.Variable;
        }

        protected override async Task<bool> DoStart(CancellationToken cancellationToken)
        {
            Logger.Log(LogLevel.Info, $"Running operation {nameof(RunRoller)}");
            // A zero delay waits for nothing, but it throws at once if the token is already
            // cancelled.
            await Task.Delay(0, cancellationToken);
            var doStartsList = new List<Func<bool>>();

            // On without Variable gives init then spin and no abort, so the roller is left
            // spinning. Variable gives init, spin, a timed wait and abort. Neither flag gives
            // abort alone.
            if (On || Variable)
            {
                doStartsList.Add(() =>
                {
                    AsyncId = Printer.InitAxisAsync(Axis.B);
                    return true;
                });
                doStartsList.Add(() =>
                {
                    AsyncId = Printer.SpinAxisAsync(Axis.B, Rps);
                    return true;
                });
            }
            if (Variable)
            {
                doStartsList.Add(() =>
                {
                    Logger.Log(LogLevel.Debug, $"Running {nameof(RunRoller)}; Delay for {RunTime}");
                    // This step issues no printer command, so AsyncId is set to the marker for a
                    // synchronous step. The delay then blocks the calling thread for RunTime, or
                    // throws if the token is cancelled first.
                    AsyncId = AsyncPrimitive.AsyncIdForSyncCmd;
                    Task.Delay(RunTime, cancellationToken).Wait();
                    return true;
                });
            }
            // Reached when Variable is set, to stop after the timed run, or when both flags are
            // off, to stop a roller left spinning by an earlier On run.
            if (Variable || (!On && !Variable))
                doStartsList.Add(() =>
                {
                    AsyncId = Printer.AbortSpinAxisAsync(Axis.B);
                    return true;
                });

            DoStarts = doStartsList.ToArray();

            return true;
        }


        /// <summary>
        /// Rps is in revolutions per second and goes to SpinAxisAsync. RunTime is used only by the
        /// Variable wait step.
        /// </summary>
        [Units(Units.Rps)]
        public float Rps { get; set; }
        [Units(Units.MilliSeconds)]
        public TimeSpan RunTime { get; set; }
        public bool On { get; set; }
        public bool Variable { get; }
    }
}
