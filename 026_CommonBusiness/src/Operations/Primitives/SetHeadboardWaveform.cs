/*
 * Sends a complete pulse waveform for one head in a single printer call. The constructor copies
 * the head, the pulse count and seven timing values from the configuration into settable
 * properties. DoWork forwards all nine to the printer on a thread-pool task and reports false if
 * anything throws.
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
using Common.Utilities;

namespace Common.Business.Operations.Primitives {
    public class SetHeadboardWaveform : Primitive, ISetHeadboardWaveform {
        public SetHeadboardWaveform(ISetHeadboardWaveformConfiguration configuration, IPrinter printer,
            IErrorHandler errorHandler, IParameterManager parameterManager) :
                base(OperationPrimitive.SetHeadboardWaveform, configuration, printer, errorHandler, parameterManager) {
            Head = configuration.Head;
            NumPulses = configuration.NumPulses;
            Fall1TenNs = configuration.Fall1TenNs;
            Dwell1TenNs = configuration.Dwell1TenNs;
            Delay1TenNs = configuration.Delay1TenNs;
            Width2TenNs = configuration.Width2TenNs;
            Mn2TenNs = configuration.Mn2TenNs;
            Hin2TenNs = configuration.Hin2TenNs;
            StatesDelayTenNs = configuration.StatesDelayTenNs;
        }

        public int Head { get; set; }
        public int NumPulses { get; set; }

        /// <summary>
        /// The timing properties carry the TenNanoseconds unit, so a value of 150 means 1.5
        /// microseconds. They are passed to the printer as they are, with no scaling or range check
        /// here.
        /// </summary>
        [Units(Services.Units.TenNanoseconds)]
        public int Fall1TenNs { get; set; }

        [Units(Services.Units.TenNanoseconds)]
        public int Dwell1TenNs { get; set; }

        [Units(Services.Units.TenNanoseconds)]
        public int Delay1TenNs { get; set; }

        [Units(Services.Units.TenNanoseconds)]
        public int Width2TenNs { get; set; }

        [Units(Services.Units.TenNanoseconds)]
        public int Mn2TenNs { get; set; }

        [Units(Services.Units.TenNanoseconds)]
        public int Hin2TenNs { get; set; }

        [Units(Services.Units.TenNanoseconds)]
        public int StatesDelayTenNs { get; set; }

        protected override async Task<bool> DoWork(CancellationToken cancellationToken) {
            try {
                await Task.Run(() => {
                    Logger.Log(LogLevel.Debug, $"Setting head {Head} waveform");
                    // The argument order must match the printer's SetHeadboardWaveform signature
                    // exactly. Every value after Head is an int, so two swapped arguments would
                    // still compile.
                    Printer.SetHeadboardWaveform(Head, NumPulses, Fall1TenNs, Dwell1TenNs, Delay1TenNs, Width2TenNs, Mn2TenNs, Hin2TenNs, StatesDelayTenNs);
                }, cancellationToken);
            } catch (Exception e) {
                // Both a cancelled token and an exception from the printer end here, and the
                // method returns false instead of rethrowing.
                Logger.Log(LogLevel.Error, "Exception thrown during SetHeadboardWaveform");
                Logger.Log(e);
                return false;
            }
            return true;
        }
    }
}
