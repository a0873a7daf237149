namespace Common.Business.StateMachines.States
{
    using System;
    using Common.Business.Interfaces.Factories;
    using Common.Business.Interfaces.Managers;
    using Common.Business.Interfaces.StateMachines;
    using Common.DataAccess.Interfaces;
    using Common.Services;
    using Common.Services.Errors;
    using Common.Services.Interfaces.Errors;
    using Jaldetia.Common.Utilities.Logging;
    /// <summary>
    /// Represents a state where the application is handling errors
    /// </summary>
    public class ErrorState : StateBase, IErrorState
    {
        /// <summary>
        /// Holds shutdown and startup data, and the error code when persisting is on.
        /// </summary>
        private readonly IShutdownStateRepository _repository;
        private readonly bool _persistErrors;
        private readonly IPrintManager _printManager;
        private readonly IMaintenanceManager _maintenanceManager;

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ErrorState"/> class
        /// </summary>
        /// <param name="stateMachine">The state machine</param>
        /// <param name="operationFactory">The operation factory</param>
        /// <param name="printManager">The print manager</param>
        /// <param name="repository">The shutdown state repository</param>
        /// <param name="errorHandler">The error handler</param>
        /// <param name="persistErrors"> set error code to repository</param>
        /// <param name="errorCode">The Error Code</param>
        public ErrorState(IStateMachine stateMachine, IOperationFactory operationFactory, IPrintManager printManager, 
            IMaintenanceManager maintenanceManager, IShutdownStateRepository repository, IErrorHandler errorHandler, bool persistErrors, uint errorCode)
            : base(stateMachine, operationFactory, ApplicationState.Error, errorHandler)
        {
            if (repository == null) throw new ArgumentNullException(nameof(repository));
            // Zero is rejected, so a stored error always has a nonzero code.
            if (errorCode == 0) throw new ArgumentOutOfRangeException(nameof(errorCode));
            _printManager = printManager ?? throw new ArgumentNullException(nameof(printManager));
            _maintenanceManager = maintenanceManager ?? throw new ArgumentNullException(nameof(maintenanceManager));
            _repository = repository;
            _persistErrors = persistErrors;
            Error = errorCode;
        }
        #endregion

        #region Publiuc Methods
        /// <summary>
        /// Gets the error code
        /// </summary>
        public uint Error { get; }
        public override void Enter()
        {
            // Logged before the flag is reset, so the log shows the value the state was entered
            // with.
            Logger.Log(LogLevel.Info, $"JobStopped = {_printManager.JobStopped}; PrintFromMaintenance = {_maintenanceManager.PrintFromMaintenance};");
            // A stopped job leaves shutdown data behind. The flag is reset first, then the
            // maintenance print is cancelled with the stored startup sequence. The shutdown states
            // are cleared only after that, since clearing first would lose the sequence.
            if (_printManager.JobStopped)
            {
                _printManager.JobStopped = false;
                var startupSequence = _repository.GetStartupSequence();
                _maintenanceManager.CancelPrintFromMaintenance(startupSequence);
                _repository.ClearAllShutdownStates();
            }
            // set the error code on the repository
            if (_persistErrors && Error != 0) _repository.SetError((int)Error);
        }
        #endregion
    }
}
