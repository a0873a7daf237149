/*
 * Lowers the Z axis in response to theta encoder errors, or stops once the error count exceeds the
 * configured maximum. The move speed comes from the InkJetEncoderCorrectionTolerance parameter,
 * which the constructor requires to be positive. DoStart raises ThetaEncoderErrorThresholdExceeded
 * and fails when the count is over the limit. It also fails without moving when the new Z position
 * is -1. Otherwise it starts an asynchronous Z move whose returned value is kept in AsyncId.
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
    public class CancelOnThetaEncoderError : AsyncPrimitive
    {
        private readonly ICancelOnThetaEncoderErrorConfiguration _configuration;
        private readonly int _speed;
        private readonly IPrintManagerPrimitiveApi _printManagerApi;

        public CancelOnThetaEncoderError(
            ICancelOnThetaEncoderErrorConfiguration configuration,
            IPrintManager printManager,
            IErrorHandler errorHandler,
            IParameterManager parameterManager)
            : base(OperationPrimitive.CancelOnThetaEncoderError, configuration, printManager.Printer, errorHandler, parameterManager)
        {
            if (parameterManager == null) throw new ArgumentNullException(nameof(parameterManager));
            if (configuration == null) throw new ArgumentNullException(nameof(configuration));
            _configuration = configuration;
            _speed = parameterManager.GetIntegerValue(ParameterIDs.InkJetEncoderCorrectionTolerance);
            if (_speed <= 0) throw new ArgumentOutOfRangeException(nameof(_speed));

            _printManagerApi = printManager;
        }

        protected override async Task<bool> DoStart(CancellationToken cancellationToken)
        {
            try
            {
                float zPosition;
                var EncoderErrorCount = _printManagerApi.GetThetaEncoderErrorCount();
                // The comparison is strict: with MaxThetaEncoderErrors 5, six errors fail the
                // start, while five still allow the move.
                if (EncoderErrorCount > _configuration.MaxThetaEncoderErrors)
                {
                    // Called only for its query to the print manager; the returned flag and
                    // position are not used before the event is raised.
                    UpdatePrintJobDataNewZPosition(out zPosition);
                    RaiseEvent(CycloneErrorsAlerts.ThetaEncoderErrorThresholdExceeded.Code);
                    return false;
                }

                if (!UpdatePrintJobDataNewZPosition(out zPosition))
                    return false;

                // The token is passed to Task.Run, so cancellation before the task starts makes
                // the await throw, and the catch reports false.
                await Task.Run(() =>
                {
                    Logger.Log(LogLevel.Debug, $"Lowering Z axis to {zPosition} due to theta encoder errors");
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

        /// <summary>
        /// Maps a -1 position to false, so DoStart fails instead of moving the axis to -1.
        /// </summary>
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
