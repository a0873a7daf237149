/*
 * Builds the application's state machine and the state objects it moves through, from services
 * handed in once at construction. CreateStateMachine passes the factory itself to each new
 * StateMachine, along with the printer, transition timeout and error handler. CreateState picks a
 * state class by ApplicationState and checks the optional parameter that a few states need,
 * throwing when it has the wrong type or is empty. The error manager is the one dependency set
 * after construction, through ErrorManagerReference, and it is read only when an ErrorHandler
 * state is built. A separate static method builds a fresh lookup of system director states.
 */
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Printer;
using Common.Business.Interfaces.StateMachines;
using Common.Business.Managers;
using Common.Business.Sync;
using Common.Business.StateMachines;
using Common.Business.StateMachines.States;
using Common.Business.StateMachines.SystemDirector;
using Common.DataAccess.Interfaces;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.Interfaces.Errors;
using System;
using System.Collections.Generic;
using ErrorLog = Common.Business.Interfaces.Managers.IErrorManager;

namespace Common.Business.Factories
{
    /// <summary>
    /// Holds one reference to each service for its whole lifetime, and every state it creates
    /// receives these same references.
    /// </summary>
    public class StateMachineFactory : IStateMachineFactory
    {
        /// <summary>
        /// Given to most states; only Shutdown, PrepareForReady and ErrorHandler are built without
        /// it.
        /// </summary>
        private readonly IPrintManager _printManager;
        private readonly IMaintenanceManager _maintenanceManager;
        /// <summary>
        /// Used only by PausedState.
        /// </summary>
        private readonly IAlertManager _alertManager;
        /// <summary>
        /// Given only to the PowerUp, Idle, Maintenance and Error states.
        /// </summary>
        private readonly ICycloneRepository _repository;
        /// <summary>
        /// Every state receives the operation factory, whatever its ApplicationState.
        /// </summary>
        private readonly IOperationFactory _operationFactory;
        /// <summary>
        /// Given only to the PowerUp, Idle, Ready and Service states.
        /// </summary>
        private readonly IParameterManager _parameterManager;
        /// <summary>
        /// Passed to the state machine and to every state this factory builds.
        /// </summary>
        private readonly IErrorHandler _errorHandler;
        private readonly IPrinter _printer;
        /// <summary>
        /// Handed only to StateMachine in CreateStateMachine; no state receives it.
        /// </summary>
        private readonly TimeSpan _transitionTimeout;
        /// <summary>
        /// Read only by the Error case, which passes it to ErrorState.
        /// </summary>
        private readonly bool _persistErrors;
        /// <summary>
        /// Used only by PrePrintState.
        /// </summary>
        private readonly Business.Interfaces.Sync.ICentralStateChanger _centralStateChanger;
        /// <summary>
        /// Used only by InJobMaintenanceState. It is not checked for null in the constructor, so it
        /// reaches that state exactly as given.
        /// </summary>
        private readonly IInJobMaintenanceManager _inJobMaintenanceManager;

        /// <summary>
        /// Not readonly and not a constructor argument. It stays null until ErrorManagerReference
        /// is set, and ErrorHandler states built before that receive null.
        /// </summary>
        private ErrorLog _errorManager;

        /// <summary>
        /// Passed only to PowerUpState. The value is in milliseconds, so a five second timeout is
        /// given as 5000.
        /// </summary>
        private readonly int _mainBoardConnectionTimeOutInMs;

        public StateMachineFactory(IPrintManager printManager, IMaintenanceManager maintenanceManager,
            IAlertManager alertManager, ICycloneRepository repository, IOperationFactory operationFactory,
            IParameterManager parameterManager, IErrorHandler errorHandler, IPrinter printer,
            TimeSpan transitionTimeout, bool persistErrors, 
            Business.Interfaces.Sync.ICentralStateChanger centralStateChanger, 
            IInJobMaintenanceManager inJobMaintenanceManager, int mainBoardConnectionTimeOutInMs)
        {
            // Nine reference arguments are rejected when null, each named in its exception.
            // inJobMaintenanceManager is stored as given, and the TimeSpan, bool and int arguments
            // are value types with nothing to check.
            if (printManager == null) throw new ArgumentNullException(nameof(printManager));
            if (maintenanceManager == null) throw new ArgumentNullException(nameof(maintenanceManager));
            if (alertManager == null) throw new ArgumentNullException(nameof(alertManager));
            if (repository == null) throw new ArgumentNullException(nameof(repository));
            if (operationFactory == null) throw new ArgumentNullException(nameof(operationFactory));
            if (parameterManager == null) throw new ArgumentNullException(nameof(parameterManager));
            if (errorHandler == null) throw new ArgumentNullException(nameof(errorHandler));
            if (printer == null) throw new ArgumentNullException(nameof(printer));
            if (centralStateChanger == null) throw new ArgumentNullException(nameof(centralStateChanger));

            _printManager = printManager;
            _maintenanceManager = maintenanceManager;
            _alertManager = alertManager;
            _repository = repository;
            _operationFactory = operationFactory;
            _parameterManager = parameterManager;
            _errorHandler = errorHandler;
            _printer = printer;
            _transitionTimeout = transitionTimeout;
            _persistErrors = persistErrors;
            _centralStateChanger = centralStateChanger;
            _inJobMaintenanceManager = inJobMaintenanceManager;
            _mainBoardConnectionTimeOutInMs = mainBoardConnectionTimeOutInMs;
        }

        /// <summary>
        /// Each call returns a new StateMachine with this factory as its first argument. The
        /// firmware update object is the only input that changes from call to call.
        /// </summary>
        public IStateMachine CreateStateMachine(IFirmwareUpdatePending firmwareUpdatePending)
        {
            return new StateMachine(this, _printer, _transitionTimeout, firmwareUpdatePending, _errorHandler);
        }

        /// <summary>
        /// Returns a new state object on every call. The parameter is read only by the Idle,
        /// Maintenance, InJobMaintenance and Error cases, and all other states ignore it.
        /// </summary>
        public IState CreateState(IStateMachine stateMachine, ApplicationState state, object parameter = null)
        {
            switch (state)
            {
                case ApplicationState.PowerUp:
                    return new PowerUpState(stateMachine, _operationFactory, _printManager, _maintenanceManager,
                        _repository, _errorHandler, _parameterManager, _mainBoardConnectionTimeOutInMs);

                case ApplicationState.Idle:
                    // Defaults to true: a missing parameter or any non-bool value counts as
                    // booting up. For example, false gives false, while null or the string "false"
                    // gives true.
                    var systemIsBootingUp = true;
                    if (parameter is bool)
                        systemIsBootingUp = (bool)parameter;

                    return new IdleState(stateMachine, _operationFactory, _printManager, _maintenanceManager, _repository,
                        _errorHandler, _parameterManager, systemIsBootingUp);

                case ApplicationState.Maintenance:
                    // With no parameter a placeholder tuple ("None", -1) is passed, so each
                    // Maintenance path hands MaintenanceState a tuple.
                    if (parameter == null)
                    {
                        return new MaintenanceState(stateMachine, _operationFactory, _maintenanceManager,
                            _repository, _errorHandler, new Tuple<string, int>("None",-1), _printManager);
                    }
                    // At most one of these casts succeeds, because a Tuple<string, int, bool> is
                    // not a Tuple<string, int>. Anything else, such as a plain string, is rejected
                    // below.
                    var paramTup = parameter as Tuple<string, int>;
                    var paramTup2 = parameter as Tuple<string, int, bool>;
                    if (paramTup == null && paramTup2 == null)
                    {
                        throw new ArgumentException("parameter is not a MaintenanceOperation");
                    }
                    if (paramTup != null)
                    {
                        var param = paramTup.Item1;
                        // A null or empty Item1 is refused with the same message as a wrong type,
                        // so ("", 2) and (null, 2) both throw. Item2 is not checked.
                        if (string.IsNullOrEmpty(param))
                            throw new ArgumentException("parameter is not a MaintenanceOperation");
                        return new MaintenanceState(stateMachine, _operationFactory, _maintenanceManager,
                            _repository, _errorHandler, paramTup, _printManager);
                    }
                    else
                    {
                        // The three-item form goes to MaintenanceState as a Tuple<string, int,
                        // bool>, so its third value is kept rather than cut away.
                        var param = paramTup2.Item1;
                        if (string.IsNullOrEmpty(param))
                            throw new ArgumentException("parameter is not a MaintenanceOperation");
                        return new MaintenanceState(stateMachine, _operationFactory, _maintenanceManager,
                            _repository, _errorHandler, paramTup2, _printManager);
                    }

                case ApplicationState.PrePrint:
                    return new PrePrintState(stateMachine, _operationFactory, _printManager,
                        _maintenanceManager, _errorHandler, _centralStateChanger);

                case ApplicationState.Printing:
                    return new PrintingState(stateMachine, _operationFactory, _printManager, _errorHandler);

                case ApplicationState.InJobMaintenance:
                    // This is a direct cast, so a non-string parameter such as 3 throws
                    // InvalidCastException here. Only a null or empty string reaches the
                    // ArgumentException below.
                    var imParam = (string)parameter;
                    if (string.IsNullOrEmpty(imParam))
                        throw new ArgumentException("parameter is not a InJobMaintenanceOperation");

                    return new InJobMaintenanceState(stateMachine, _operationFactory, _maintenanceManager, 
                                                     _printManager, _errorHandler, imParam, 
                                                     _inJobMaintenanceManager);

                case ApplicationState.Pausing:
                    return new PausingState(stateMachine, _operationFactory, _printManager, _errorHandler);

                case ApplicationState.Paused:
                    return new PausedState(stateMachine, _operationFactory, _printManager, _alertManager,
                        _errorHandler);

                case ApplicationState.Resuming:
                    return new ResumingState(stateMachine, _operationFactory, _printManager, _errorHandler);

                case ApplicationState.PostPrint:
                    return new PostPrintState(stateMachine, _operationFactory, _printManager,
                        _maintenanceManager, _errorHandler);

                case ApplicationState.FirmwareUpdate:
                    return new FirmwareUpdateState(stateMachine, _operationFactory, _printManager, _errorHandler, _maintenanceManager);

                case ApplicationState.Shutdown:
                    return new ShutdownState(stateMachine, _operationFactory, _maintenanceManager, _errorHandler);

                case ApplicationState.PrepareForReady:
                    return new PrepareForReadyState(stateMachine, _operationFactory, _maintenanceManager, _errorHandler);

                case ApplicationState.Ready:
                    return new ReadyToPrintState(stateMachine, _operationFactory, _maintenanceManager,
                        _errorHandler, _parameterManager, _printManager);

                case ApplicationState.Service:
                    return new ServiceState(stateMachine, _operationFactory, _maintenanceManager,
                        _errorHandler, _parameterManager, _printManager);

                case ApplicationState.Error:
                    // The parameter must be a boxed uint. 7u passes, but an int 7, a long or null
                    // fails this test and throws, even when the number would fit.
                    if (!(parameter is uint))
                        throw new ArgumentException("parameter is not an ErrorCode");
                    return new ErrorState(stateMachine, _operationFactory, _printManager, _maintenanceManager,
                        _repository, _errorHandler, _persistErrors, (uint)parameter);

                case ApplicationState.ErrorHandler:
                    // Passes the error manager held at this moment, so setting
                    // ErrorManagerReference later does not change ErrorHandler states already
                    // built.
                    return new ErrorHandlerState(stateMachine, _operationFactory, _errorManager, _errorHandler);
                // Any ApplicationState without a case here, including a value cast from an
                // undefined integer, throws with the state's name in the message.
                default:
                    throw new InvalidOperationException("Unsupported state: " + state);
            }
        }

        /// <summary>
        /// The error manager is supplied through this property instead of the constructor, so set
        /// it before an ErrorHandler state is requested.
        /// </summary>
        public ErrorLog ErrorManagerReference
        {
            get { return _errorManager; }
            set
            {
                // The early return only skips writing the same reference again, since the setter
                // does nothing else. A different value, null included, replaces the field.
                if (value == _errorManager) return;

                _errorManager = value;
            }
        }


        /// <summary>
        /// Static, and independent of any factory instance. Each call builds a new dictionary with
        /// new state objects, so callers do not share state instances. The keys must stay unique,
        /// or the collection initializer throws ArgumentException when the method is called. The
        /// Service id maps to TelnedexSolvatoStateServiceSeq, unlike the other ids, which map to the
        /// class with the matching name.
        /// </summary>
        public static IDictionary<TelnedexSolvatoStateId, ITelnedexSolvatoState> CreateSystemDirectorStateList()
        {
            // Every entry is built with a parameterless constructor, so none of this factory's
            // services reach these objects. The result is a writable Dictionary, so a caller may
            // add or replace entries without affecting lists returned to other callers.
            return new Dictionary<TelnedexSolvatoStateId, ITelnedexSolvatoState>()
            {
                {TelnedexSolvatoStateId.SetUp, new TelnedexSolvatoStateSetUp()},
                {TelnedexSolvatoStateId.Upgrade, new TelnedexSolvatoStateUpgrade()},
                {TelnedexSolvatoStateId.PowerUp, new TelnedexSolvatoStatePowerUp()},
                {TelnedexSolvatoStateId.PowerUpError, new TelnedexSolvatoStatePowerUpError()},
                {TelnedexSolvatoStateId.PowerUpErrorPreempt, new TelnedexSolvatoStatePowerUpErrorPreempt()},
                {TelnedexSolvatoStateId.ClientPreemption, new TelnedexSolvatoStateClientPreemption()},
                {TelnedexSolvatoStateId.PowerUpSeq, new TelnedexSolvatoStatePowerUpSeq()},
                {TelnedexSolvatoStateId.PowerUpSeqError, new TelnedexSolvatoStatePowerUpSeqError()},
                {TelnedexSolvatoStateId.PowerUpSeqErrorPreempt, new TelnedexSolvatoStatePowerUpSeqErrorPreempt()},
                {TelnedexSolvatoStateId.Idle, new TelnedexSolvatoStateIdle()},
                {TelnedexSolvatoStateId.IdleError, new TelnedexSolvatoStateIdleError()},
                {TelnedexSolvatoStateId.IdleErrorPreempt, new TelnedexSolvatoStateIdleErrorPreempt()},
                {TelnedexSolvatoStateId.Preprint, new TelnedexSolvatoStatePreprint()},
                {TelnedexSolvatoStateId.PreprintError, new TelnedexSolvatoStatePreprintError()},
                {TelnedexSolvatoStateId.PreprintErrorPreempt, new TelnedexSolvatoStatePreprintErrorPreempt()},
                {TelnedexSolvatoStateId.PreprintSeq, new TelnedexSolvatoStatePreprintSeq()},
                {TelnedexSolvatoStateId.PreprintSeqError, new TelnedexSolvatoStatePreprintSeqError()},
                {TelnedexSolvatoStateId.PreprintSeqErrorPreempt, new TelnedexSolvatoStatePreprintSeqErrorPreempt()},
                {TelnedexSolvatoStateId.PrintPrepare, new TelnedexSolvatoStatePrintPrepare()},
                {TelnedexSolvatoStateId.PrintPrepareError, new TelnedexSolvatoStatePrintPrepareError()},
                {TelnedexSolvatoStateId.PrintPrepareErrorPreempt, new TelnedexSolvatoStatePrintPrepareErrorPreempt()},
                {TelnedexSolvatoStateId.Print, new TelnedexSolvatoStatePrint()},
                {TelnedexSolvatoStateId.PrintError, new TelnedexSolvatoStatePrintError()},
                {TelnedexSolvatoStateId.PrintErrorPreempt, new TelnedexSolvatoStatePrintErrorPreempt()},
                {TelnedexSolvatoStateId.InJobMaint, new TelnedexSolvatoStateInJobMaint()},
                {TelnedexSolvatoStateId.InJobMaintError, new TelnedexSolvatoStateInJobMaintError()},
                {TelnedexSolvatoStateId.InJobMaintErrorPreempt, new TelnedexSolvatoStateInJobMaintErrorPreempt()},
                {TelnedexSolvatoStateId.InJobMaintSeq, new TelnedexSolvatoStateInJobMaintSeq()},
                {TelnedexSolvatoStateId.InJobMaintSeqError, new TelnedexSolvatoStateInJobMaintSeqError()},
                {TelnedexSolvatoStateId.InJobMaintSeqErrorPreempt, new TelnedexSolvatoStateInJobMaintSeqErrorPreempt()},
                {TelnedexSolvatoStateId.Postprint, new TelnedexSolvatoStatePostprint()},
                {TelnedexSolvatoStateId.PostprintError, new TelnedexSolvatoStatePostprintError()},
                {TelnedexSolvatoStateId.PostprintErrorPreempt, new TelnedexSolvatoStatePostprintErrorPreempt()},
                {TelnedexSolvatoStateId.PostprintSeq, new TelnedexSolvatoStatePostprintSeq()},
                {TelnedexSolvatoStateId.PostprintSeqError, new TelnedexSolvatoStatePostprintSeqError()},
                {TelnedexSolvatoStateId.PostprintSeqErrorPreempt, new TelnedexSolvatoStatePostprintSeqErrorPreempt()},
                {TelnedexSolvatoStateId.Maint, new TelnedexSolvatoStateMaint()},
                {TelnedexSolvatoStateId.MaintError, new TelnedexSolvatoStateMaintError()},
                {TelnedexSolvatoStateId.MaintErrorPreempt, new TelnedexSolvatoStateMaintErrorPreempt()},
                {TelnedexSolvatoStateId.MaintPreprint, new TelnedexSolvatoStateMaintPreprint()},
                {TelnedexSolvatoStateId.MaintPreprintError, new TelnedexSolvatoStateMaintPreprintError()},
                {TelnedexSolvatoStateId.MaintPreprintErrorPreempt, new TelnedexSolvatoStateMaintPreprintErrorPreempt()},
                {TelnedexSolvatoStateId.MaintPreprintSeq, new TelnedexSolvatoStateMaintPreprintSeq()},
                {TelnedexSolvatoStateId.MaintPreprintSeqError, new TelnedexSolvatoStateMaintPreprintSeqError()},
                {TelnedexSolvatoStateId.MaintPreprintSeqErrorPreempt, new TelnedexSolvatoStateMaintPreprintSeqErrorPreempt()},
                {TelnedexSolvatoStateId.MaintPrintPrepare, new TelnedexSolvatoStateMaintPrintPrepare()},
                {TelnedexSolvatoStateId.MaintPrintPrepareError, new TelnedexSolvatoStateMaintPrintPrepareError()},
                {TelnedexSolvatoStateId.MaintPrintPrepareErrorPreempt, new TelnedexSolvatoStateMaintPrintPrepareErrorPreempt()},
                {TelnedexSolvatoStateId.MaintPrint, new TelnedexSolvatoStateMaintPrint()},
                {TelnedexSolvatoStateId.MaintPrintError, new TelnedexSolvatoStateMaintPrintError()},
                {TelnedexSolvatoStateId.MaintPrintErrorPreempt, new TelnedexSolvatoStateMaintPrintErrorPreempt()},
                {TelnedexSolvatoStateId.MaintInJobMaint, new TelnedexSolvatoStateMaintInJobMaint()},
                {TelnedexSolvatoStateId.MaintInJobMaintError, new TelnedexSolvatoStateMaintInJobMaintError()},
                {TelnedexSolvatoStateId.MaintInJobMaintErrorPreempt, new TelnedexSolvatoStateMaintInJobMaintErrorPreempt()},
                {TelnedexSolvatoStateId.MaintInJobMaintSeq, new TelnedexSolvatoStateMaintInJobMaintSeq()},
                {TelnedexSolvatoStateId.MaintInJobMaintSeqError, new TelnedexSolvatoStateMaintInJobMaintSeqError()},
                {TelnedexSolvatoStateId.MaintInJobMaintSeqErrorPreempt, new TelnedexSolvatoStateMaintInJobMaintSeqErrorPreempt()},
                {TelnedexSolvatoStateId.MaintPostprint, new TelnedexSolvatoStateMaintPostprint()},
                {TelnedexSolvatoStateId.MaintPostprintError, new TelnedexSolvatoStateMaintPostprintError()},
                {TelnedexSolvatoStateId.MaintPostprintErrorPreempt, new TelnedexSolvatoStateMaintPostprintErrorPreempt()},
                {TelnedexSolvatoStateId.MaintPostprintSeq, new TelnedexSolvatoStateMaintPostprintSeq()},
                {TelnedexSolvatoStateId.MaintPostprintSeqError, new TelnedexSolvatoStateMaintPostprintSeqError()},
                {TelnedexSolvatoStateId.MaintPostprintSeqErrorPreempt, new TelnedexSolvatoStateMaintPostprintSeqErrorPreempt()},
                {TelnedexSolvatoStateId.ReadyToPrintSeq, new TelnedexSolvatoStateReadyToPrintSeq()},
                {TelnedexSolvatoStateId.ReadyToPrintSeqError, new TelnedexSolvatoStateReadyToPrintSeqError()},
                {TelnedexSolvatoStateId.ReadyToPrintSeqErrorPreempt, new TelnedexSolvatoStateReadyToPrintSeqErrorPreempt()},
                {TelnedexSolvatoStateId.ReadyToPrint, new TelnedexSolvatoStateReadyToPrint()},
                {TelnedexSolvatoStateId.SeqUserCancel, new TelnedexSolvatoStateSeqUserCancel()},
                {TelnedexSolvatoStateId.InJobMaintSeqUserCancel, new TelnedexSolvatoStateInJobMaintSeqUserCancel()},
                {TelnedexSolvatoStateId.ShutdownSeq, new TelnedexSolvatoStateShutdownSeq()},
                {TelnedexSolvatoStateId.ShutdownSeqError, new TelnedexSolvatoStateShutdownSeqError()},
                {TelnedexSolvatoStateId.ShutdownSeqErrorPreempt, new TelnedexSolvatoStateShutdownSeqErrorPreempt()},
                { TelnedexSolvatoStateId.Service, new TelnedexSolvatoStateServiceSeq()},
            };
        }

    }
}
