/*
 * Lowers the Z axis after theta stalls, or fails the step once the stall count passes the
 * configured limit. The constructor takes the move speed from the InkJetEncoderCorrectionTolerance
 * parameter and throws if it is not positive. DoStart checks the stall count first, then fetches
 * the new Z position. Only when that position is not -1 does it start the asynchronous move,
 * keeping the returned value in AsyncId. Exceptions are logged and give false.
 */
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.Errors;
using Common.Services.Interfaces;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities.Logging;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Common.Business.Operations.Primitives
{
    public class CancelOnThetaStall : AsyncPrimitive
    {
        private readonly ICancelOnThetaStallConfiguration _configuration;
        private readonly int _speed;
        private readonly IPrintManagerPrimitiveApi _printManagerApi;

        public CancelOnThetaStall(
            ICancelOnThetaStallConfiguration configuration,
            IPrintManager printManager,
            IErrorHandler errorHandler,
            IParameterManager parameterManager)
            : base(OperationPrimitive.CancelOnThetaStall, configuration, printManager.Printer, errorHandler, parameterManager)
        {
            if (parameterManager == null) throw new ArgumentNullException(nameof(parameterManager));
            if (configuration == null) throw new ArgumentNullException(nameof(configuration));
            _configuration = configuration;
            _speed = parameterManager.GetIntegerValue(ParameterIDs.InkJetEncoderCorrectionTolerance);
            // Checked here so that a zero or negative speed stops construction instead of reaching
            // MoveAxisAsync.
            if (_speed <= 0) throw new ArgumentOutOfRangeException(nameof(_speed));

            _printManagerApi = printManager;
        }

        protected override async Task<bool> DoStart(CancellationToken cancellationToken)
        {
            try
            {
                float zPosition;
                var stallCount = _printManagerApi.GetThetaStallCount();
                // With MaxThetaStalls 1, the second stall raises ThetaStallThresholdExceeded and
                // no move is started.
                if (stallCount > _configuration.MaxThetaStalls)
                {
                    UpdatePrintJobDataNewZPosition(out zPosition);
                    RaiseEvent(CycloneErrorsAlerts.ThetaStallThresholdExceeded.Code);
                    return false;
                }

                // A -1 position ends the start with false and no move, without raising any event.
                if (!UpdatePrintJobDataNewZPosition(out zPosition))
                    return false;

                await Task.Run(() =>
                {
                    Logger.Log(LogLevel.Debug, $"Lowering Z axis to {zPosition} due to theta stalling");
                    // AsyncId is assigned inside the task, after both checks above have passed.
                    AsyncId = Printer.MoveAxisAsync(Axis.Z, zPosition, _speed);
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

        private bool UpdatePrintJobDataNewZPosition(out float zPosition)
        {
            zPosition = _printManagerApi.GetNewZAxisPosition();
            if (zPosition.Equals(-1))
            {
                return false;
            }
            return true;
        }
    }
}
