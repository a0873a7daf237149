/*
 * Marks the active bay as suspicious through the material manager as one step of an operation
 * sequence, optionally tagging it with an error id. Initialize derives that id from the error
 * status handed to the step, and DoWork passes it to SetActiveBaySuspicious on a worker task, so
 * Initialize must run before DoWork for the id to match the current error.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Interfaces;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Hardware.Interfaces.Printer;
using Common.Services.Errors;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.Operations.Primitives
{
    public class DisableActiveBay : Primitive, IDisableActiveBay
    {
        #region Fields

        private IMaterialManager _materialManager;
        /// <summary>
        /// Taken from configuration; when false, Initialize ignores any error status it is given.
        /// </summary>
        private readonly bool _useErrorModuleId;

        /// <summary>
        /// An id of -1 with error code 0 is the no-error state, set both by the constructor and by
        /// Initialize.
        /// </summary>
        private int _errorId;
        private uint _errorCode;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="configuration">The parameters specific to this primitive</param>
        /// <param name="materialManager">The material manager</param>
        /// <param name="printer"></param>
        /// <param name="errorHandler"></param>
        /// <param name="parameterManager"></param>
        /// <param name="printManager"></param>
        public DisableActiveBay(IDisableActiveBayConfiguration configuration, IPrinter printer, IErrorHandler errorHandler,
            IParameterManager parameterManager, IPrintManager printManager, IMaterialManager materialManager)
            : base(OperationPrimitive.DisableActiveBay, configuration, printer, errorHandler, parameterManager)
        {
            // handle all known exceptions with our standard error handling
            if (configuration == null)
                throw new ArgumentNullException("configuration");
            // An invalid configuration is rejected at construction with
            // ArgumentOutOfRangeException rather than failing at run time.
            if (!configuration.IsValid)
                throw new ArgumentOutOfRangeException("configuration");
            if (printManager == null)
                throw new ArgumentNullException("printManager");

            _materialManager = materialManager;

            _useErrorModuleId = configuration.UseErrorModuleId;
            _materialManager = materialManager;

            _errorId = -1;
            _errorCode = 0u;
        }

        #endregion Constructors

        #region Operation Methods

        public override void Initialize(string sequenceName, Guid guid, CancellationToken cancellationToken, IMaintenanceOperationData maintenanceOperationData, IErrorStatus errorStatus = null)
        {
            base.Initialize(sequenceName, guid, cancellationToken, maintenanceOperationData);

            // The error code is mapped to an id through ErrorEvaluator only when an error status
            // is given and the configuration asks for it; otherwise both values are reset, so a
            // reused instance never keeps the previous run's error.
            if (errorStatus != null && _useErrorModuleId)
            {
                _errorCode = errorStatus.ErrorCode;
                _errorId = ErrorEvaluator.ErrorId(_errorCode);

            }
            else
            {
                _errorCode = 0u;
                _errorId = -1;
            }
        }

        protected override async Task<bool> DoWork(CancellationToken cancellationToken)
        {
            Logger.Log(LogLevel.Info, $"Running {DisplayName} ");
            Logger.Log(LogLevel.Info, $"errorId = {_errorId}, errorCode = {_errorCode}");
            try
            {
                await Task.Run(() =>
                {
                    Logger.Log(LogLevel.Info, "DisableActiveBay()");

                    // Receives -1 when no error id applies.
                    _materialManager.SetActiveBaySuspicious(_errorId);

                }, cancellationToken);
            }
            catch (Exception ex)
            {
                // Any exception, including cancellation of the worker task, is logged and reported
                // as a false result instead of propagating.
                Logger.Log(LogLevel.Critical, $"Exception thrown during {DisplayName}");
                Logger.Log(ex);
                return false;
            }
            return true;
        }

        #endregion //Operation Methods
    }
}
