/*
 * Handles roller knocks by lowering the Z axis to the position the print manager computes, or
 * stops once the knock count passes the configured maximum. The constructor reads the axis speed
 * from the InkJetEncoderCorrectionTolerance parameter and rejects zero or negative values. DoStart
 * raises the threshold event and returns false when the count is too high, and returns false when
 * no new Z position is available. Otherwise it starts the asynchronous axis move and stores the
 * returned value in AsyncId.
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
    public class CancelOnRollerKnock : AsyncPrimitive
    {
        private readonly ICancelOnRollerKnockConfiguration _configuration;
        private readonly int _speed;
        private readonly IPrintManagerPrimitiveApi _printManagerApi;

        public CancelOnRollerKnock(
            ICancelOnRollerKnockConfiguration configuration,
            IPrintManager printManager,
            IErrorHandler errorHandler,
            IParameterManager parameterManager)
            : base(OperationPrimitive.CancelOnRollerKnock, configuration, printManager.Printer, errorHandler, parameterManager)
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
                var knockCount = _printManagerApi.GetRollerKnockCount();
                // The comparison is strictly greater: with MaxRollerKnocks 2, a third knock raises
                // the event and no axis move is started.
                if (knockCount > _configuration.MaxRollerKnocks)
                {
                    // The result is ignored here; the call still queries the print manager for a
                    // new Z position before the event is raised.
                    UpdatePrintJobDataNewZPosition(out zPosition);
                    RaiseEvent(CycloneErrorsAlerts.RollerKnockThresholdExceeded.Code);
                    return false;
                }
                if (!UpdatePrintJobDataNewZPosition(out zPosition))
                    return false;

                await Task.Run(() =>
                {
                    Logger.Log(LogLevel.Debug, $"Lowering Z axis to {zPosition} due to roller knocking");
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
        /// A value of -1 is treated as no new position: the method returns false and DoStart starts
        /// no move.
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
