/*
 * Sets a headboard's high-voltage level as an asynchronous primitive. The constructor copies head,
 * volts and timeout from the configuration. DoStart converts the volts to millivolts, passes them
 * to the printer, and keeps the identifier the printer returns in AsyncId.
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
    public class SetHeadboardVpp : AsyncPrimitive, ISetHeadboardVpp {
        protected const string PrintMode = "SingleDrop";
        protected readonly IPrintManager PrintManager;

        public SetHeadboardVpp(ISetHeadboardVppConfiguration configuration, IPrinter printer,
            IErrorHandler errorHandler, IParameterManager parameterManager, IPrintManager printManager) :
                base(OperationPrimitive.SetHeadboardVpp, configuration, printer, errorHandler,
                    parameterManager) {
            PrintManager = printManager;
            Head = configuration.Head;
            Volts = configuration.Volts;
            Timeout = configuration.Timeout;
        }

        /// <summary>
        /// Sets the high-voltage level of the headboard in Volts.
        /// </summary>
        protected override async Task<bool> DoStart(CancellationToken cancellationToken) {
            try {
                Logger.Log(LogLevel.Debug, "Running operation " + DisplayName);
                // The printer call runs on a thread-pool task. If the token is already cancelled,
                // the awaited task throws, and the catch below turns that into a false result like
                // any other failure.
                await Task.Run(() => {
                    Logger.Log(LogLevel.Debug, $"Setting head {Head} to {Volts} volts");
                    AsyncId = Printer.SetHeadboardVpp(Head, VoltsToMillivolts(Volts));
                }, cancellationToken);
            } catch (Exception e) {
                Logger.Log(LogLevel.Error, "Exception thrown during SetHeadboardVpp");
                Logger.Log(e);
                return false;
            }
            return true;
        }

        public int Head { get; set; }

        [Units(Services.Units.Volts)]
        public float Volts { get; set; }

        private int VoltsToMillivolts(float volts) {
            // Scales the volts by 1000 and rounds to the nearest millivolt. For example, 12.3456 V
            // becomes 12345.6 and then 12346. Math.Round uses its default midpoint rule.
            return (int)Math.Round(volts * 1000);
        }
    }
}
