/*
 * Works out which channels to fill from the odd and even channel flags, and possibly the id of the
 * error that triggered the run. It passes that channel list to the material manager. Initialize
 * decides whether an error is used: it keeps the status's code and derives an id only when a
 * status is given and UseErrorModuleId is set, otherwise it resets to code 0 and id -1. DoWork
 * resets the printer error before the manager update, and only when an id was derived.
 */
namespace Common.Business.Operations.Primitives
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using Common.Business.Interfaces;
    using Common.Business.Interfaces.Configuration.Primitives;
    using Common.Business.Interfaces.Managers;
    using Common.Business.Interfaces.Operations;
    using Common.Hardware.Interfaces.Printer;
    using Common.Services.Interfaces.Errors;
    using Jaldetia.Common.Utilities.Logging;

    public class SetBlockAutofill : Primitive, ISetBlockAutofill
    {
        private readonly IParameterManager _parameterManager;
        private readonly IMaterialManager _materialManager;
        private readonly bool _useErrorModuleId;
        /// <summary>
        /// A value of -1 means no error is in use; otherwise it holds the id that ErrorEvaluator
        /// derived from _errorCode.
        /// </summary>
        private int _errorId;
        private uint _errorCode;

        public bool OddChannels { get; }
        public bool EvenChannels { get; }

        public SetBlockAutofill(ISetBlockAutofillConfiguration configuration, IPrinter printer, IErrorHandler errorHandler, IParameterManager parameterManager, IMaterialManager materialManager)
            : base(OperationPrimitive.SetBlockAutofill, configuration, printer, errorHandler, parameterManager)
        {
            if (!configuration.IsValid) throw new ArgumentOutOfRangeException(nameof(configuration));

            _useErrorModuleId = configuration.UseErrorModuleId;

            OddChannels = configuration.OddChannels;
            EvenChannels = configuration.EvenChannels;
            _parameterManager = parameterManager;
            _materialManager = materialManager;
            _errorId = -1;
            _errorCode = 0;
        }

        public override void Initialize(string sequenceName, Guid guid, CancellationToken cancellationToken,
            IMaintenanceOperationData maintenanceOperationData,
            IErrorStatus errorStatus = null)
        {
            base.Initialize(sequenceName, guid, cancellationToken, maintenanceOperationData);

            // Both conditions must hold. The else branch resets the values on each run so an error
            // from an earlier run is not reused.
            if (errorStatus != null && _useErrorModuleId)
            {
                _errorCode = errorStatus.ErrorCode;
                _errorId = Common.Services.Errors.ErrorEvaluator.ErrorId(_errorCode);
            }
            else
            {
                _errorCode = 0;
                _errorId = -1;
            }
        }

        protected override async Task<bool> DoWork(CancellationToken cancellationToken)
        {
            try
            {
                Logger.Log(LogLevel.Trace, $"Running operation {DisplayName}, OddChannels = {OddChannels}, EvenChannels = {EvenChannels}, Error code = {_errorCode}, Error id = {_errorId}");

                // The error id is passed even when it is -1.
                var fillChannels = Printer.GetChannelsArray(OddChannels, EvenChannels, _errorId);

                // The printer error is reset before the fill channels are updated. If the update
                // below then fails, the error has already been reset.
                if (_errorId != -1)
                {
                    Printer.ResetError(_errorCode);
                }

                Logger.Log(LogLevel.Trace, $"fillChannels = {string.Join(", ", fillChannels)}");

                Action action = () =>
                {
                    _materialManager.UpdateFillChannels(fillChannels);
                };
                // Exceptions from the update, and cancellation before the task starts, are logged
                // and return false.
                await Task.Run(action, cancellationToken);
            }
            catch (Exception e)
            {
                Logger.Log(LogLevel.Error, $"Exception thrown during SetBlockAutofill");
                Logger.Log(e);
                return false;
            }

            return true;
        }
    }
}
