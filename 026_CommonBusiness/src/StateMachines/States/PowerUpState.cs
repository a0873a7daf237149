/*
 * Brings the application up from power-on according to the print manager's status. From
 * PoweredDown it reads the stored shutdown error, and when that error is zero or marks the printer
 * as offline, it initialises the print manager on a worker task; other statuses either go straight
 * to idle or raise an error. After initialisation, InitializeComplete checks the head board, waits
 * up to the configured timeout for the printer connection, and runs the startup sequence unless a
 * firmware update is pending. Every outcome of InitializeComplete sets IsCycloneInitialized on the
 * state machine, whether start-up succeeded or not.
 */
using System.ServiceModel;
using Jaldetia.Common.Utilities.Logging;

using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.StateMachines;
using Common.Business.Managers;
using Common.DataAccess.Interfaces;
using Common.Hardware;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.Errors;
using Common.Services.Interfaces;
using Common.Services.Logging;

using Exception = System.Exception;
using Common.Services.Interfaces.Errors;

namespace Common.Business.StateMachines.States
{
    public class PowerUpState : StateBase
    {
        /// <summary>
        /// Upper bound in milliseconds on how long WaitForPrinterConnect polls for the printer
        /// connection; supplied by the caller and not range-checked here.
        /// </summary>
        private readonly int _mainBoardConnectionTimeOutInMs;

        private const int PrinterConnectCheckIntervalMs = 100;
        
        private readonly IPrintManager _printManager;
        private readonly IMaintenanceManager _maintenanceManager;
        private readonly IShutdownStateRepository _repository;
        protected readonly IParameterManager _parameterManager;
        protected readonly IStateMachine _stateMachine;

        public PowerUpState(IStateMachine stateMachine, IOperationFactory operationFactory,
            IPrintManager printManager, IMaintenanceManager maintenanceManager, IShutdownStateRepository repository, IErrorHandler errorHandler,
            IParameterManager parameterManager, int mainBoardConnectionTimeOutInMs)
            : base(stateMachine, operationFactory, ApplicationState.PowerUp, errorHandler)
        {
            if (printManager == null)
                throw new ArgumentNullException("printManager");
            if (maintenanceManager == null)
                throw new ArgumentNullException("maintenanceManager");
            if (repository == null)
                throw new ArgumentNullException("repository");

            _printManager = printManager;
            _maintenanceManager = maintenanceManager;
            _repository = repository;
            _parameterManager = parameterManager;
            _stateMachine = stateMachine;
            _mainBoardConnectionTimeOutInMs = mainBoardConnectionTimeOutInMs;
        }

        public override void Enter()
        {
            switch (_printManager.Status)
            {
                case PrintManagerStatus.PoweredDown:
                    var error = GetError();
                    var printerIsOffline = PrinterIsOffline(error);

                    if (printerIsOffline)
                    {
                        // The table lookup only adds a log line; an offline error code missing
                        // from ErrorTable is still treated as offline below.
                        if (_printManager.ErrorTable.ContainsKey(error))
                        {
                            var errorDescription = _printManager.ErrorTable[error].Description;
                            errorDescription = string.IsNullOrEmpty(errorDescription) ? "Unknown Error" : errorDescription;
                            Logger.Log(LogLevel.Trace, "Printer is offline because of " + errorDescription);
                        }
                    }

                    // A zero error or an offline error leads to initialisation; any other non-zero
                    // code, for example 0x00000005, is logged as eight hex digits and raised, and
                    // initialisation does not start.
                    if (error == 0 || printerIsOffline)
                    {
                        InitializePrintManager();
                    }
                    else
                    {
                        Logger.Log(LogLevel.Critical, $"Print manager in error state 0x{error:X8} during power up");
                        RaiseError(error);
                    }
                    break;

                case PrintManagerStatus.Ready:
                    EnterIdleState();
                    break;

                case PrintManagerStatus.PowerFail:

                    // In the PowerFail and DevicesNotConnected cases the error is raised only when
                    // the printer's ErrorTable is not null; with a null table Enter does nothing
                    // further.
                    if (_printManager.Printer.ErrorTable != null)
                        RaiseError(CycloneErrorsAlerts.DeviceNotConnected.Code);

                    break;
                    
                case PrintManagerStatus.DevicesNotConnected:

                    if (_printManager.Printer.ErrorTable != null)
                        RaiseError(CycloneErrorsAlerts.PrintManagerStateError.Code);

                    break;

                default:
                    Logger.Log(LogLevel.Critical,
                        "Print manager in unexpected state during power up: " + _printManager.Status);
                    RaiseError(CycloneErrorsAlerts.PrintManagerStateError.Code);
                    break;
            }
        }

        private void InitializePrintManager()
        {
            // Initialize runs on a thread-pool task, so Enter returns immediately; ContinueWith
            // without options calls InitializeComplete whether Initialize succeeded or threw.
            Task.Run(() => _printManager.Initialize()).ContinueWith(InitializeComplete);
        }

        private void InitializeComplete(Task task)
        {
            // A faulted task has its flattened AggregateException logged and raises the start-up
            // error, and the machine is still marked initialised.
            if (task.IsFaulted)
            {
                Logger.Log(LogLevel.Critical, "Exception during power up");
                if (task.Exception != null)
                    Logger.Log(task.Exception.Flatten());
                RaiseError(CycloneErrorsAlerts.CycloneStartupError.Code);
                _stateMachine.IsCycloneInitialized = true;
            }
            else
            {
                if (!HeadBoardConnected())
                {
                    Logger.Log(LogLevel.Critical, "Head board not connected (error initializing datapath)");
                    RaiseError(CycloneErrorsAlerts.DeviceNotConnected.Code);
                    _stateMachine.IsCycloneInitialized = true;
                }
                else
                {
                    // The printer connection is checked only once the head board is known to be
                    // connected; a disconnected printer gets one bounded wait before the
                    // communications error is raised.
                    if (!PrinterConnected())
                    {
                        if (!WaitForPrinterConnect())
                        {
                            Logger.Log(LogLevel.Critical, "Printer not connected");
                            RaiseError(CycloneErrorsAlerts.CommunicationsWithMainboardError.Code);
                            _stateMachine.IsCycloneInitialized = true;
                            return;
                        }
                    }

                    // With a firmware update pending, the startup sequence is skipped, but the
                    // state machine is still marked initialised.
                    if (StateMachine.FirmwareUpdatePending)
                    {
                        Logger.Log(
                            LogLevel.Trace,
                            "Version upgrade flags found in registry, avoiding startup.");
                        _stateMachine.IsCycloneInitialized = true;
                    }
                    else
                    {
                        RunStartupSequence();
                        _stateMachine.IsCycloneInitialized = true;
                    }
                }
            }
        }

        private bool WaitForPrinterConnect()
        {
            // The deadline is fixed once, and Thread.Sleep blocks the continuation's thread during
            // the wait; with a 5000 ms timeout and the 100 ms interval the loop checks about 50
            // times. IsConnected is read again after the loop, so a connection that arrives just
            // as the deadline passes still counts.
            var timeOut = DateTime.Now + TimeSpan.FromMilliseconds(_mainBoardConnectionTimeOutInMs);
            Logger.Log(LogLevel.Trace, $"Start waiting for MainBoard Connection completion...");
            while (!PrinterConnected())
            {
                if (DateTime.Now > timeOut)
                {
                    break;
                }
                Thread.Sleep(PrinterConnectCheckIntervalMs);
            }
            Logger.Log(LogLevel.Trace, $"End of MainBoard Connection waiting. IsConnected = {_printManager.Printer.IsConnected}");
            return _printManager.Printer.IsConnected;
        }

        private bool HeadBoardConnected()
        {
            return _printManager.HeadBoardConnected;
        }

        private bool PrinterConnected()
        {
            return _printManager.Printer.IsConnected;
        }

        private void RunStartupSequence()
        {
            var startupSequence = _maintenanceManager.StartupSequence;
            // With no startup sequence configured, nothing is started, and InitializeComplete
            // still marks the machine initialised.
            if (startupSequence != null)
                _printManager.StartInMaintenance(startupSequence.UniqueName, startupSequence.FirstOperationIndex);
        }

        private uint GetError()
        {
            return (uint) _repository.GetError();
        }

        private bool PrinterIsOffline(uint errorCode)
        {
            const uint printerOfflineSubSystemError = 0x10000000;

            // Only the single masked bit is tested: 0x10000005 & 0x10000000 gives 0x10000000, so
            // it is offline, while 0x0FFFFFFF & 0x10000000 gives 0, so it is not.
            return (errorCode & printerOfflineSubSystemError) == printerOfflineSubSystemError;
        }
    }
}
