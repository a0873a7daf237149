/*
 * Turns the print manager's stop capability on or off as a sequence step. The constructor fixes
 * the stage from configuration, and DoWork calls EnableStop(true) or EnableStop(false) according
 * to it on a worker task. A stage other than Enable or Disable throws inside the task and, like
 * any other failure, ends as a false result after logging.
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

namespace Common.Business.Operations.Primitives
{
    public class EnableStop : Primitive, IEnableStop
    {
        #region FIELDS

        /// <summary>
        /// Read once at construction, so each instance always performs the same action.
        /// </summary>
        private readonly EnableStopStageId _currentEnableStopStage;
        /// <summary>
        /// The print manager is held only through this interface, which covers the one call this
        /// class makes.
        /// </summary>
        private readonly IPrintManagerPrimitiveApi _printManagerApi;

        #endregion

        public EnableStop(IEnableStopConfiguration configuration, IPrinter printer, IErrorHandler errorHandler,
            IParameterManager parameterManager, IMaintenanceDataManager maintenanceDataManager, IMaintenanceManager maintenanceManager, IPrintManager printManager)
            : base(OperationPrimitive.EnableStop, configuration, printer, errorHandler, parameterManager)
        {
            // handle all known exceptions with our standard error handling

            if (configuration == null)
                throw new ArgumentNullException("configuration");

            // Each of these null dependencies fails construction with ArgumentNullException.
            if (printer == null)
                throw new ArgumentNullException("printer");

            if (parameterManager == null)
                throw new ArgumentNullException("parameterManager");

            if (printManager == null)
                throw new ArgumentNullException("printManager");

            _printManagerApi = printManager;

            _currentEnableStopStage = configuration.EnableStopStage;
        }

        #region HELPERS

        private void SetEnableStop()
        {
            _printManagerApi.EnableStop(true);
        }

        private void SetDisableStop()
        {
            _printManagerApi.EnableStop(false);
        }

        #endregion

        protected override async Task<bool> DoWork(CancellationToken cancellationToken)
        {
            try
            {
                Logger.Log(LogLevel.Trace, $"Running operation {DisplayName}");
                
                await Task.Run(() =>
                {
                    switch (_currentEnableStopStage)
                    {
                        case EnableStopStageId.Enable:
                            Logger.Log(LogLevel.Info, $"Enable stop.");
                            SetEnableStop();
                            break;
                        case EnableStopStageId.Disable:
                            Logger.Log(LogLevel.Info, $"Disable stop.");
                            SetDisableStop();
                            break;
                        // Any other stage value reaches here; the catch below turns the exception
                        // into a false result.
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                }, cancellationToken);

            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Critical, $"Exception thrown during {DisplayName}");
                Logger.Log(ex);
                return false;
            }
            return true;
        }
    }
}
