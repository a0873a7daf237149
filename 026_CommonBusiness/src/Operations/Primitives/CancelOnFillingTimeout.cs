/*
 * Decides whether a filling timeout on one printhead channel should stop the job. Initialize turns
 * the error code into an id, which is then used as the channel index. DoWork checks the reservoirs
 * of that channel and its neighbours. When that check passes, it compares the all-channel
 * filling-timeout count with the configured maximum and, if the maximum is exceeded, raises the
 * threshold event and returns false. Any exception is logged and returns false.
 */
using Common.Business.Interfaces;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Hardware.Interfaces.Printer;
using Common.Hardware.Interfaces.Printer.BofaPrinthead;
using Common.Services.Errors;
using Common.Services.Interfaces;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities.Logging;
using System;
using System.Threading;
using System.Threading.Tasks;


namespace Common.Business.Operations.Primitives
{
    public class CancelOnFillingTimeout : Primitive
    {
        private readonly IPrintManagerPrimitiveApi _printManagerApi;
        private readonly ICancelOnFillingTimeoutConfiguration _configuration;
        /// <summary>
        /// Set from _errorId on every DoWork call and used to index Printer.Printheads.
        /// </summary>
        private int _channelNumber;
        private int _errorId;

        public CancelOnFillingTimeout(
            ICancelOnFillingTimeoutConfiguration configuration,
            IPrintManager printManager,
            IErrorHandler errorHandler,
            IParameterManager parameterManager)
            : base(OperationPrimitive.CancelOnFillingTimeout, configuration, printManager.Printer, errorHandler, parameterManager)
        {
            if (parameterManager == null) throw new ArgumentNullException(nameof(parameterManager));
            if (configuration == null) throw new ArgumentNullException(nameof(configuration));
            _configuration = configuration;
            _printManagerApi = printManager;
        }

        public override void Initialize(string sequenceName,
            Guid guid, CancellationToken cancellationToken,
            IMaintenanceOperationData maintenanceOperationData,
            IErrorStatus errorId = null)
        {
            base.Initialize(sequenceName, guid, cancellationToken, maintenanceOperationData, errorId);

            // The error id derived from the code doubles as the channel number; -1 stands for no
            // error status.
            if (errorId != null) _errorId =ErrorEvaluator.ErrorId(errorId.ErrorCode);
            else _errorId = -1;
        }

        protected override Task<bool> DoWork(CancellationToken cancellationToken)
        {
            try
            {
                // When this check is false, the counts are skipped and the run returns true.
                if (CheckingFaultyChannelStatus())
                {
                    var channelFillingTimeouts = _printManagerApi.GetFillingTimeoutCount(_channelNumber);
                    var allChannelsFillingTimeouts = _printManagerApi.GetFillingTimeoutAllChannelsCount();
                    Logger.Log(LogLevel.Debug, $"Number of errors discovered is: {allChannelsFillingTimeouts}");

                    // The comparison is strictly greater: with MaxFillingTimeouts 3, a count of 3
                    // passes and a count of 4 raises the event.
                    if (allChannelsFillingTimeouts > _configuration.MaxFillingTimeouts)
                    { 
                        RaiseEvent(CycloneErrorsAlerts.FillingTimeoutThresholdExceeded.Code);
                        return Task.FromResult(false);
                    }
                }
            }
            catch (Exception exception)
            {
                Logger.Log(LogLevel.Error, $"Exception thrown starting {DisplayName}");
                Logger.Log(exception);
                return Task.FromResult(false);
            }

            return Task.FromResult(true);
        }

        /// <summary>
        /// Returns true when the faulty channel is not full or at least one adjacent channel is
        /// full, which sends DoWork on to the threshold check.
        /// </summary>
        private bool CheckingFaultyChannelStatus()
        {
            _channelNumber = _errorId;
            Logger.Log(LogLevel.Debug, $"Refilling faulty channel {_channelNumber}");

            var channelIsFull = Printer.Printheads[_channelNumber].MaterialReservoirStatus.IsFull;
            var neighboursAreFull = false;

            Logger.Log(LogLevel.Debug, $"Checking the channel and its neighbors");
            // Channels 0 and 5 are the ends and have one neighbour each; channels 1 to 4 check
            // both sides. Any other index leaves neighboursAreFull false.
            switch (_channelNumber)
            {
                case 0:
                    neighboursAreFull = Printer.Printheads[_channelNumber + 1].MaterialReservoirStatus.IsFull;
                    break;
                case (1):
                case (2):
                case (3):
                case (4):
                    neighboursAreFull =
                        Printer.Printheads[_channelNumber + 1].MaterialReservoirStatus.IsFull ||
                        Printer.Printheads[_channelNumber - 1].MaterialReservoirStatus.IsFull;
                    break;
                case (5):
                    neighboursAreFull = Printer.Printheads[_channelNumber - 1].MaterialReservoirStatus.IsFull;
                    break;
            }

            // Non-short-circuit OR over two values already computed. Example: channel 3 full, 2
            // empty and 4 full gives !true | true = true; channel 3 full with both neighbours
            // empty gives false.
            return !channelIsFull |  neighboursAreFull;
        }
    }
}
