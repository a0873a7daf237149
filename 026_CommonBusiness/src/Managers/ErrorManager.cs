/*
 * Takes error reports from the printer and other sources, sorts them by class, and runs recovery
 * sequences for the errors that need one. OnError logs and alerts warnings, installation errors,
 * notes and actions at once. Fatal and internal errors go straight to _newErrorQueue; other
 * firmware errors wait in _newFwErrorWaitingQueue until WaitingFwErrorsLoop sees a printer status
 * update at least as recent as the error. MainLoopBody records each error, queues it in _errors,
 * and ProcessError picks a recovery sequence and loads an operation runner for it. The
 * PrepareToHandle methods then steer the printer towards a status held in _expectedNextStatus, and
 * when OnPrintManagerPropertyChangedWork sees that status it calls RunSequence. Completion and
 * cancel events pop embedded sequences off _sequenceStack or end recovery through
 * EndErrorRecovery, which calls Resume to choose the application state to return to.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Interfaces.Configuration;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Business.Interfaces.StateMachines;
using Common.Business.Interfaces.Sync;
using Common.Business.ManagersArgs;
using Common.Business.Operations;
using Common.Services;
using Common.Services.Errors;
using static Common.Services.Errors.Alert;
using Common.Services.Interfaces.Errors;
using Common.Services.Utilities;
using Common.UniLogger;
using Common.Utilities;
using Common.Utilities.Interfaces;
using Common.Utilities.Interfaces.EventQueue;
using Jaldetia.Common.Utilities.Events;
using Jaldetia.Common.Utilities.Logging;
using Common.Utilities.Timers;
using Common.Utilities.Events;
using Common.DataAccess;
using Common.Business.Interfaces.Streamers;
using Common.Business.Helpers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Common.Hardware.Interfaces.Printer;
using Common.Hardware.Data;
using Common.Hardware.Messages;
using Common.Hardware;
using Common.Hardware.Interfaces;
using Common.Hardware.Utilities;
using Common.Services.Interfaces;
using Common.Services.Utilities.Settings;
using Common.Business.Events;
using Jaldetia.Devices.Interfaces;
using Common.DataAccess.Interfaces;
using Common.Services.Interfaces.Printer;
using Common.Hardware.Command;
using Jaldetia.Devices.Communications.Ethernet.Interfaces;
using Common.Business.Operations.Factory;

namespace Common.Business.Managers
{
    /// <summary>
    /// Registers itself with the printer as a status client and as a printer client only when error
    /// handling is enabled; both client names are the full type name stored in
    /// _registeredClassName.
    /// </summary>
    public class ErrorManager : ManagerBase, IErrorManager, IPrinterStatusClient, IPrinterClient
    {
        /// <summary>
        /// Source of recovery sequences and operation runners; its ErrorRecoveryList is copied into
        /// _errorRecoverySequences at construction and again on each maintenance configuration
        /// change.
        /// </summary>
        private readonly IOperationFactory _operationFactory;
        private readonly IStateMachine _stateMachine;
        /// <summary>
        /// Pairs each recovery configuration with its sequence. ProcessError matches
        /// Item2.UniqueName against the name the parameter manager returns, and
        /// InitializeInPrintErrorCounters reads Item1.ErrorCounter. The whole list is replaced
        /// rather than edited, under _errorRecoverySequencesLock.
        /// </summary>
        private IList<Tuple<IErrorRecoverySequenceConfiguration, IErrorRecoverySequence>> _errorRecoverySequences;
        /// <summary>
        /// Runner for the recovery or embedded sequence now executing; null means no handler is
        /// running (IsRunningHandler). It is set by LoadSequence and by popping _sequenceStack, and
        /// cleared when recovery ends, is cancelled or times out.
        /// </summary>
        private IOperationRunner _currentOperationRunner;
        /// <summary>
        /// Runners that are finished with but not yet disposed. OnOperationRunnerEndedWork disposes
        /// them when their sequence reports it ended. The list object also serves as the lock for
        /// swapping _currentOperationRunner.
        /// </summary>
        private List<IOperationRunner> _listOfOperationRunnersWaitingToBeDeleted;

        /// <summary>
        /// Held while reading or replacing _errorRecoverySequences, so ProcessError never sees a
        /// list that is half swapped.
        /// </summary>
        private readonly object _errorRecoverySequencesLock;
        /// <summary>
        /// Guards _errors and the body of EndErrorRecovery. Monitor locks are reentrant, so
        /// ErrorQueueContains can take it again while MainLoopBody already holds it.
        /// </summary>
        private readonly object _errorTransitionLock;
        private readonly IPrintManager _printManager;
        private readonly IMaintenanceManager _maintenanceManager;
        private readonly IInJobMaintenanceManager _inJobMaintenanceManager;
        private readonly IShutdownStateRepository _shutDownStateRepository;
        /// <summary>
        /// True between CancelMaintenance asking a running maintenance sequence to stop and the
        /// maintenance manager reporting InMaintenance false; the property handler only releases
        /// _maintenanceCancelEvent while this is set.
        /// </summary>
        private bool _waitingOnMaintenanceCancel;
        /// <summary>
        /// Errors accepted for recovery but not yet taken by RunErrorProcessor; RunError.CompareTo
        /// orders them by code. A code is enqueued only if ErrorQueueContains finds no entry with
        /// that code.
        /// </summary>
        private readonly PriorityQueue<RunError> _errors;
        /// <summary>
        /// History of recent errors, one record per code, because AddRunError removes the earlier
        /// record of a code before adding the new one. It drives repeat detection, back-to-back
        /// suppression and the fallback resume state. Records older than ClearRunErrorsInterval
        /// that are not in process are pruned by ClearExpiredRunErrors.
        /// </summary>
        private readonly ConcurrentList<RunError> _runErrors;
        private readonly bool _handleErrors;
        private readonly bool _logRepeatErrors;
        private readonly IAlertManager _alertManager;
        private readonly IMaintenanceOperationDataManager _maintenanceOperationDataManager;
        /// <summary>
        /// The print manager status the recovery flow is waiting for.
        /// OnPrintManagerPropertyChangedWork compares each new status with it to decide whether to
        /// start, run or abandon a sequence.
        /// </summary>
        private PrintManagerStatus _expectedNextStatus;
        /// <summary>
        /// Errors whose recovery has been started. The last entry flagged InProcess is the current
        /// error, and the last entry of all is the recent error; a top-level run clears InProcess
        /// when it ends, so afterwards only the recent lookup still finds the code.
        /// </summary>
        private readonly ConcurrentList<RunError> _errorsInProcess;
        /// <summary>
        /// Number of times each code reached ProcessError during the current job, keyed by code.
        /// </summary>
        private readonly Dictionary<uint, int> _errorsInProcessDuringJob;

        /// <summary>
        /// Set by the fatal paths. While it is true, EndErrorRecovery keeps the error records and
        /// the runner. Only ResetClientPreemptFatal sets it back to false.
        /// </summary>
        private bool _isCurrentFatalError;
        /// <summary>
        /// Manual-reset event that starts signaled. LoadSequence resets it, and it is set again
        /// when recovery ends, is cancelled, or cannot start. ProcessError waits on it before
        /// loading the next sequence.
        /// </summary>
        private readonly ManualResetEvent _readyToRunSequenceEvent;
        /// <summary>
        /// Starts signaled, is reset while a maintenance cancel is in flight, and is set once the
        /// cancel completes; RunSequence waits on it before starting a recovery sequence.
        /// </summary>
        private readonly ManualResetEvent _maintenanceCancelEvent;
        /// <summary>
        /// Upper bound on how long WaitForPrinterConnect polls for the printer to come back.
        /// </summary>
        private static readonly TimeSpan PrinterConnectTimeout = TimeSpan.FromSeconds(10);

        /// <summary>
        /// A run record older than this is ignored by CurrentRunErrorState and may be pruned by
        /// ClearExpiredRunErrors.
        /// </summary>
        private static readonly TimeSpan ClearRunErrorsInterval = TimeSpan.FromHours(1.0);
        /// <summary>
        /// A second report of the same code less than one second after an unhandled record that is
        /// not in process is dropped in MainLoopBody.
        /// </summary>
        private static readonly TimeSpan BackToBackErrorMinInterval = TimeSpan.FromSeconds(1.0);

        /// <summary>
        /// How long ProcessError waits for the previous recovery to release
        /// _readyToRunSequenceEvent before it tears that recovery down.
        /// </summary>
        private static readonly TimeSpan SequenceWaitTimeout = TimeSpan.FromSeconds(120.0);
        /// <summary>
        /// 120 s plus 10 s gives 130 s, so RunSequence waits for a maintenance cancel a little
        /// longer than ProcessError waits for a sequence.
        /// </summary>
        private static readonly TimeSpan WaitForMaintenanceCancelTimeout = SequenceWaitTimeout + TimeSpan.FromSeconds(10.0);

        /// <summary>
        /// Used by TreatNoErrorInProcessCase when the print manager reports Error or Warning but no
        /// error is current.
        /// </summary>
        private static readonly TimeSpan WaitForErrorInProcessArrivingTimeout = TimeSpan.FromSeconds(10.0); // in sec

        /// <summary>
        /// Keeps the top four bits of a code; priority compares only these bits. For example
        /// 0x30000005 &amp; 0xF0000000 gives 0x30000000, so 0x30000005 and 0x3000000A rank equal.
        /// </summary>
        private const uint ErrorClassMask = 0xF0000000;

        /// <summary>
        /// Set by CancelAllJobs and by the cancel-by-warning path, read by EndErrorRecovery and
        /// Resume, and put back to None at the end of a completed EndErrorRecovery.
        /// </summary>
        private Common.Services.ErrorTerminationDefaultMode _terminationMode = Common.Services.ErrorTerminationDefaultMode.None;
        /// <summary>
        /// Supplies the throw count for records whose caller passes -1; AddRunError wraps it to 0
        /// once it reaches int.MaxValue so the post-increment cannot overflow.
        /// </summary>
        private int _cycloneThrowCount;
        /// <summary>
        /// Runs print-manager and operation-runner event handlers through its Dispatch method
        /// rather than inline on the raising thread.
        /// </summary>
        private readonly ICentralStateChanger _stateChanger;

        /// <summary>
        /// Auto-reset wake-up for MainLoop, set whenever something is put into _newErrorQueue. A
        /// set made while the loop is still draining stays set, so the next WaitOne returns at once
        /// and no error is missed.
        /// </summary>
        private readonly AutoResetEvent _newErrorWakeup;

        /// <summary>
        /// Auto-reset wake-up for WaitingFwErrorsLoop, set by OnError after it enqueues a waiting
        /// firmware error.
        /// </summary>
        private readonly AutoResetEvent _newFwErrorWaitingWakeup;
        /// <summary>
        /// Errors ready for MainLoopBody. EndErrorRecovery and ClearAllErrorsInServiceState empty
        /// it so that errors which arrived during recovery are not processed afterwards.
        /// </summary>
        private readonly PriorityQueue<ErrorData> _newErrorQueue;
        /// <summary>
        /// Non-fatal firmware errors held until the printer reports a status update at least as
        /// recent as their firmware timestamps.
        /// </summary>
        private readonly PriorityQueue<ErrorData> _newFwErrorWaitingQueue;

        /// <summary>
        /// Queue indices for the manager executer, which is created with one queue;
        /// GeneralMessageQueue is index 0 and NumOfQueues counts the entries.
        /// </summary>
        private enum ManagerQueues
        {
            GeneralMessageQueue = 0,
            NumOfQueues
        }

        /// <summary>
        /// Both background loops test this token on each pass; Dispose cancels it and sets the
        /// field to null.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;

        /// <summary>
        /// Name of the sequence ProcessError last selected. It keeps its previous value when no
        /// sequence matches, and it keys the max-runs check and the counter decrement on resume.
        /// </summary>
        private string _lastErrorRecoverySequenceName;

        /// <summary>
        /// Runs left per recovery sequence name during a print; null until SetInPrintErrorCounters
        /// and after ClearInPrintErrorCounters, and a null or empty map turns the max-runs check
        /// off.
        /// </summary>
        private IDictionary<string, int> _inPrintErrorCounters;

        private readonly object _inPrintErrorCountersLock = new object();

        /// <summary>
        /// Binary semaphore around RunSequence's start checks, so two top-level runs of the same
        /// error cannot both pass the RecoveryStarted test.
        /// </summary>
        private readonly Semaphore _seqRunLock;

        /// <summary>
        /// Receives triggers for each step of error handling; its CurrentState and
        /// CurrentProperties gate several choices below.
        /// </summary>
        private readonly ITelnedexSolvatoFsm _systemDirector;
        private readonly IParameterManager _parameterManager;
        private readonly IMaterialManager _materialManager;
        /// <summary>
        /// Set by OnPrinterStatusUpdateEnded for an ordinary status update that satisfies the
        /// pending wait.
        /// </summary>
        private readonly AutoResetEvent _printerStatusUpdateDoneWakeup;
        /// <summary>
        /// Set instead when the update comes during an upgrade stage while the printer reports
        /// Error; WaitForPrinterStatusUpdate then returns true.
        /// </summary>
        private readonly AutoResetEvent _printerStatusUpdateDoneDuringUpgradeAndErrorWakeup;
        /// <summary>
        /// The three fields below are published by WaitForPrinterStatusUpdate for
        /// OnPrinterStatusUpdateEnded to test each incoming update against, and are cleared once
        /// the wait ends.
        /// </summary>
        private uint _fwErrorTimeStampWaitingForSystemStatusUpdate;
        private bool _isFwTimeStampSupported;
        private bool _isWaitingForSystemStatusUpdate;
        /// <summary>
        /// Manual-reset event set when an error becomes current and reset when it stops being
        /// current; TreatNoErrorInProcessCase waits on it.
        /// </summary>
        private readonly ManualResetEvent _errorInProcessArrived;
        /// <summary>
        /// Serialises pushing embedded sequences and CancelSequence, so a cancel cannot interleave
        /// with a push onto _sequenceStack.
        /// </summary>
        private readonly object _embCreationLock;

        public ErrorManager(IErrorHandler errorHandler, IOperationFactory operationFactory, IStateMachine stateMachine,
                            IPrintManager printManager, IMaintenanceManager maintenanceManager, IInJobMaintenanceManager inJobMaintenanceManager,
                            IShutdownStateRepository shutDownStateRepository, IAlertManager alertManager,
                            IMaintenanceOperationDataManager maintenanceOperationDataManager, bool handleErrors, bool logRepeatErrors,
                            ICentralStateChanger centralStateChanger, ITelnedexSolvatoFsm systemDirector, IParameterManager parameterManager,
                            IMaterialManager materialManager)
            : base(errorHandler)
        {
            // Every dependency is required; a null argument throws before any field is assigned or
            // any event is subscribed.
            if (errorHandler == null) throw new ArgumentNullException(nameof(errorHandler));
            if (operationFactory == null) throw new ArgumentNullException(nameof(operationFactory));
            if (stateMachine == null) throw new ArgumentNullException(nameof(stateMachine));
            if (printManager == null) throw new ArgumentNullException(nameof(printManager));
            if (maintenanceManager == null) throw new ArgumentNullException(nameof(maintenanceManager));
            if (inJobMaintenanceManager == null) throw new ArgumentNullException(nameof(inJobMaintenanceManager));
            if (shutDownStateRepository == null) throw new ArgumentNullException(nameof(shutDownStateRepository));
            if (alertManager == null) throw new ArgumentNullException(nameof(alertManager));
            if (maintenanceOperationDataManager == null) throw new ArgumentNullException(nameof(maintenanceOperationDataManager));
            if (centralStateChanger == null) throw new ArgumentNullException(nameof(centralStateChanger));
            if (systemDirector == null) throw new ArgumentNullException(nameof(systemDirector));
            if (parameterManager == null) throw new ArgumentNullException(nameof(parameterManager));
            if (materialManager == null) throw new ArgumentNullException(nameof(materialManager));

            _operationFactory = operationFactory;
            _stateMachine = stateMachine;
            _printManager = printManager;
            _maintenanceManager = maintenanceManager;
            _inJobMaintenanceManager = inJobMaintenanceManager;
            _shutDownStateRepository = shutDownStateRepository;
            _alertManager = alertManager;
            _maintenanceOperationDataManager = maintenanceOperationDataManager;
            // Snapshot of the recovery list; ToList copies it, so later changes to the factory's
            // list are seen only through OnMaintenanceConfigurationChanged.
            _errorRecoverySequences = _operationFactory.ErrorRecoveryList.ToList();
            _handleErrors = handleErrors;
            _logRepeatErrors = logRepeatErrors;
            _stateChanger = centralStateChanger;

            _systemDirector = systemDirector;
            _parameterManager = parameterManager;
            _materialManager = materialManager;

            _embCreationLock = new object();
            _listOfOperationRunnersWaitingToBeDeleted = new List<IOperationRunner>();

            // Initial count 1 and maximum 1, so it acts as a mutex that any thread may release.
            _seqRunLock = new Semaphore(1, 1);

            _errorRecoverySequencesLock = new object();
            _errorTransitionLock = new object();
            _runErrors = new ConcurrentList<RunError>();
            _errors = new PriorityQueue<RunError>();
            // Each entry keeps the suspended parent runner in Item1, which is the element read
            // back by CancelSequence, IsPreemptible and the completion handler.
            _sequenceStack = new Stack<Tuple<IOperationRunner, int, RunError, bool>>();
            _errorsInProcess = new ConcurrentList<RunError>();
            _errorsInProcessDuringJob = new Dictionary<uint, int>();
            // Both events start signaled, so the first error neither waits for a previous sequence
            // nor for a maintenance cancel.
            _readyToRunSequenceEvent = new ManualResetEvent(true);
            _maintenanceCancelEvent = new ManualResetEvent(true);

            _newErrorWakeup = new AutoResetEvent(false);
            _newFwErrorWaitingWakeup = new AutoResetEvent(false);
            _newErrorQueue = new PriorityQueue<ErrorData>();
            _newFwErrorWaitingQueue = new PriorityQueue<ErrorData>();
            _printerStatusUpdateDoneWakeup = new AutoResetEvent(false);
            _printerStatusUpdateDoneDuringUpgradeAndErrorWakeup = new AutoResetEvent(false);
            _errorInProcessArrived = new ManualResetEvent(false);

            // With error handling off, no executer is created and no status or property
            // subscriptions are made; MainLoopBody then only records and alerts errors and resets
            // restartable firmware errors instead of queueing them.
            if (_handleErrors)
            {
                _registeredClassName = MethodBase.GetCurrentMethod().DeclaringType.FullName;
                _managerExecuter = new ManagerExecuter(1, _registeredClassName);

                _operationFactory.MaintenanceConfigurationUpdated += OnMaintenanceConfigurationChanged;

                _printManager.PropertyChanged += OnPrintManagerPropertyChanged;
                _maintenanceManager.PropertyChanged += OnMaintenanceManagerPropertyChanged;
                _printManager.Printer.RegisterToPrinterStatusClients(this);
                _printManager.Printer.RegisterToPrinterClients(this);
            }

            // Subscribed whatever handleErrors is, so each new print job clears the in-process
            // errors and the low-priority queued errors.
            _printManager.PrintJobReceived += OnPrintJobReceived;

            // The error handler delivers errors to OnError and fatal errors to OnFatalError only
            // if it implements these callback interfaces; otherwise neither entry point is wired
            // from here.
            var errorCallback = errorHandler as IErrorCallback;
            if (errorCallback != null) errorCallback.Action = OnError;

            var fatalErrorCallback = errorHandler as IFatalErrorCallback;
            if (fatalErrorCallback != null) fatalErrorCallback.FatalAction = OnFatalError;

            Initialize();

            Logger.Log(LogLevel.Info, "Error Manager initialized");

            // -1 means no prompt operation has been seen yet, so the first prompt always resets
            // the stored user response.
            _lastUserPromptIndex = -1;

            _cancellationTokenSource = new CancellationTokenSource();
            
            // The loops start only after every queue, event and subscription exists; errors
            // reported from here on wait in the queues until a loop drains them.
            Task.Run(() => WaitingFwErrorsLoop(), _cancellationTokenSource.Token);
            Task.Run(() => MainLoop(), _cancellationTokenSource.Token);

            Logger.Log(LogLevel.Info, "Calling RaiseActiveErrors .");
            // Asks the printer to report errors already active, so faults present at startup enter
            // the same pipeline as new ones.
            _printManager.Printer.RaiseActiveErrors();
            InterfaceRepository.Add(typeof(IErrorManager), this);
        }

        public string PrinterStatusClientName { get { return _registeredClassName; } }
        public string PrinterClientName { get { return _registeredClassName; } }

        public event EventHandler<PromptUserEventArgs> PromptUser;
        public event EventHandler FatalError;
        public event EventHandler<NewPrimitiveActivatedEventArgs> NewPrimitiveActivated;
        public event Action<ErrorRecoverySequenceStatusChangedEventArgs> ErrorRecoverySequenceStatusChanged;

        public ApplicationState State { get { return _stateMachine.State; } }

        public IOperation CurrentOperation { get { return (_currentOperationRunner != null)? _currentOperationRunner.CurrentOperation : null; } }

        /// <summary>
        /// Public entry point for error batches; it classifies each code and never runs a recovery
        /// itself, only queues work for the background loops.
        /// </summary>
        public void OnError(object sender, ErrorEventArgs e)
        {
            // A null argument or an empty batch is ignored.
            if (e == null || !e.ErrorData.Any()) return;

            // Only logs; classification and queueing below still run, but MainLoopBody will not
            // queue the errors into _errors.
            if (!_handleErrors)
            {
                Logger.Log(LogLevel.Info, "HandleErrors configuration flag set to false. No error handlers will be run.");
            }

            bool anyEnqueued = false;
            foreach (ErrorData x in e.ErrorData)
            {
                // A filtered code is skipped; later codes in the same batch are still processed.
                if (_maintenanceManager.IsErrorFiltered(x.Code))
                {
                    Logger.Log(LogLevel.Info, "Error " + ToHex(x.Code) + " is filtered by Maintenance Manager");
                    ResetPrinterErrorIfNotFatal(x.Code);

                    ClearErrorState(x.Code);
                    continue;
                }

                // Warnings are logged, published as alerts and, for firmware codes, reset at once;
                // they never reach the recovery queues.
                if (ErrorEvaluator.IsWarning(x.Code))
                {
                    const string level = "Warning";
                    // This is the only place where some of the predefined message Warnings (alerts) are logged.
                    // If we do not write the device name as displayed on the UI/or msg, we cannot associate it to the settings file, 
                    // (unless the usr was notified by a pop-up and clicked to view it -> in that case it would be written to
                    // the eventlog) it is better to always write the device name
                    Error error = GetError(x.Code);
                    if (error != null)
                    {
						Logger.Log(LogLevel.Debug, $"{level} Detected: {error} "
                                                   + $"File: {x.File} "
                                                   + $"Function: {x.Function} "
                                                   + $"Line: {x.Line} "
                                                   + $"ExtraInfo: {x.ExtraInfo} "
                                                   + $"TimeStamp: {x.TimeStampString}");
                    }
                    else Logger.Log(LogLevel.Debug, "Unknown " + level + " Detected: Code: " + ToHex(x.Code));

					// Publishes the code as it is; only the queued error path passes through
					// PumpErrorCode.
					PublishAlert(x.Code);

                    // clear quickly in firmware
                    if (ErrorEvaluator.IsFirmwareError(x.Code))
                    {
                        _printManager.Printer.ResetError(x.Code);
                    }
                }
                else if (ErrorEvaluator.IsInstallation(x.Code))
                {
                    const string level = "Installation";
                    // This is the only place where some of the predefined message Warnings (alerts) are logged.
                    // If we do not write the device name as displayed on the UI/or msg, we cannot associate it to the settings file, 
                    // (unless the usr was notified by a pop-up and clicked to view it -> in that case it would be written to
                    // the eventlog) it is better to always write the device name
                    Error error = GetError(x.Code);
                    if (error != null)
                    {
						Logger.Log(LogLevel.Debug, $"{level} Detected: {error} "
												   + $"File: {x.File} "
												   + $"Function: {x.Function} "
												   + $"Line: {x.Line} "
												   + $"ExtraInfo: {x.ExtraInfo} "
												   + $"TimeStamp: {x.TimeStampString}");
					}
					else Logger.Log(LogLevel.Debug, "Unknown " + level + " Detected: Code: " + ToHex(x.Code));

					PublishAlert(x.Code);
				}
				else if (ErrorEvaluator.IsNote(x.Code))
                {
                    const string level = "Note";
                    Error error = GetError(x.Code);
                    if (error != null)
                    {
						Logger.Log(LogLevel.Debug, $"{level} Detected: {error} "
												   + $"File: {x.File} "
												   + $"Function: {x.Function} "
												   + $"Line: {x.Line} "
												   + $"ExtraInfo: {x.ExtraInfo} "
												   + $"TimeStamp: {x.TimeStampString}");
					}
					else Logger.Log(LogLevel.Debug, "Unknown " + level + " Detected: Code: " + ToHex(x.Code));
                }
                else if (ErrorEvaluator.IsAction(x.Code))
                {
                    const string level = "Action";
                    // This is the only place where some of the predefined message Warnings (alerts) are logged.
                    // If we do not write the device name as displayed on the UI/or msg, we cannot associate it to the settings file, 
                    // (unless the usr was notified by a pop-up and clicked to view it -> in that case it would be written to
                    // the eventlog) it is better to always write the device name
                    Error error = GetError(x.Code);
                    if (error != null)
                    {
						Logger.Log(LogLevel.Debug, $"{level} Detected: {error} "
												   + $"File: {x.File} "
												   + $"Function: {x.Function} "
												   + $"Line: {x.Line} "
												   + $"ExtraInfo: {x.ExtraInfo} "
												   + $"TimeStamp: {x.TimeStampString}");
					}
					else Logger.Log(LogLevel.Debug, "Unknown " + level + " Detected: Code: " + ToHex(x.Code));

					PerformAction(x.Code);
				}
                else
                {
                    // Fatal and internal errors skip the wait for a printer status update and go
                    // straight to the main queue; the other error codes, such as restartable and
                    // not-restartable firmware errors, are held until the printer status catches
                    // up.
                    if (ErrorEvaluator.IsFatal(x.Code) || ErrorEvaluator.IsCycloneError(x.Code))
                        _newErrorQueue.Enqueue(x);
                    else
                    {
                        Logger.Log(LogLevel.Info, $">>> Received new FW error: {ToHex(x.Code)} ({x.Code})" +
                                                   $", FwTimeStamp = {x.FwTimeStamp}" +
                                                   ", add to waiting queue..");
                        _newFwErrorWaitingQueue.Enqueue(x);
                    }

                    // Records that at least one code reached a queue, so the wake-ups below are
                    // signalled once per batch rather than once per code.
                    anyEnqueued = true;
                }
            }

            if (anyEnqueued)
            {
                // Each loop is woken only if its own queue is non-empty, so a batch that only fed
                // the waiting queue does not wake MainLoop.
                if (_newErrorQueue.Any()) _newErrorWakeup.Set();

                if (_newFwErrorWaitingQueue.Any())
                {
                    Logger.Log(LogLevel.Info, $">>> After add to waiting queue, num. of errors = {_newFwErrorWaitingQueue.Count()}");
                    _newFwErrorWaitingWakeup.Set();
                }
            }
        }

        /// <summary>
        /// Posts the check to the executer's general queue, so the response is parsed on the
        /// executer's thread and not on the caller's.
        /// </summary>
        public override void UpdateCheckForError(string resource, string action, JsonMethod method, JObject response, UInt32 error)
        {
            ManagerArgsCheckForError args = new ManagerArgsCheckForError(resource, action, method, response, error);
            Action<ManagerArgsBase> OnMessage = OnUpdateCheckForError;
            _managerExecuter.AddEventToQueue((int)ManagerQueues.GeneralMessageQueue, args, OnMessage);
        }

        /// <summary>
        /// Handles a printer request result in two independent steps: a get_active response is
        /// turned into error reports, and a non-zero result code is itself raised as an error.
        /// </summary>
        private void OnUpdateCheckForError(ManagerArgsBase args)
        {
            ManagerArgsCheckForError managerArgs = args as ManagerArgsCheckForError;

            if (managerArgs == null)
            {
                Logger.Log(LogLevel.Error, $"got arguments as {args.GetType()}");
                return;
            }

            // A response to the active-errors query carries error records; any that are present
            // are raised again as one error event.
            if (managerArgs.Resource == "error_handler" && managerArgs.Action == "get_active" && managerArgs.Method == JsonMethod.get)
            {
                var errorMessage = new JsonErrorMessage(managerArgs.Response);
                IList<ErrorData> errorDataList = errorMessage.Errors;
                if (errorDataList.Any())
                {
                    RaiseErrorEvent(errorDataList.ToArray());
                }
            }

            // Any non-zero result code is wrapped as a single ErrorData and raised, unless
            // IgnoreErrorFromOperation exempts it.
            if (managerArgs.Error != 0)
            {
                if (IgnoreErrorFromOperation(managerArgs))
                {
                    Logger.Log(LogLevel.Info, $"Ignore error = {managerArgs.Error} from operation: " +
                                               $"\"resource\":\"{managerArgs.Resource}\"," +
                                               $"\"action\":\"{managerArgs.Action}\"");
                    return;
                }

                var errorDataList = new ErrorData[1]
                {
                    new ErrorData(managerArgs.Error, 1, false, null, null, 0, null)
                };

                RaiseErrorEvent(errorDataList);
            }
        }

        /// <summary>
        /// Returns true for just one exact combination of resource, action and result code; every
        /// other combination is raised.
        /// </summary>
        private bool IgnoreErrorFromOperation(ManagerArgsCheckForError args)
        {
            if (args.Resource == "axis" && args.Action == "move" && args.Error == 0x10700003)
                return true;

            return false;
        }

        /// <summary>
        /// Queued on index 0, the same queue as UpdateCheckForError, so the two kinds of message
        /// are handled one at a time.
        /// </summary>
        public override void PrinterStatusUpdateEnded(uint fwSystemStatusTimeStamp, bool isFwTimestampSupported, bool isUpgradeStage)
        {
            ManagerArgsFwSystemStatusTimeStamp args = new ManagerArgsFwSystemStatusTimeStamp(
                fwSystemStatusTimeStamp, isFwTimestampSupported, isUpgradeStage);
            Action<ManagerArgsBase> OnMessage = OnPrinterStatusUpdateEnded;
            _managerExecuter.AddEventToQueue(0, args, OnMessage);
        }

        /// <summary>
        /// Decides whether a finished printer status update releases the pending
        /// WaitForPrinterStatusUpdate and which of its two events to set; an update in Warmup, or
        /// one that arrives while nothing waits, sets neither.
        /// </summary>
        private void OnPrinterStatusUpdateEnded(ManagerArgsBase args)
        {
            ManagerArgsFwSystemStatusTimeStamp managerArgs = args as ManagerArgsFwSystemStatusTimeStamp;

            if (managerArgs == null)
            {
                Logger.Log(LogLevel.Error, $"got arguments as {args.GetType()}");
                return;
            }

            // Outside an upgrade, the update counts if either side lacks timestamps or if it is at
            // or after the awaited error time by wrap-around order. Waiting for 100, an update
            // stamped 105 gives a maximum of 105 and releases the wait; one stamped 95 gives 100
            // and does not.
            if (_isWaitingForSystemStatusUpdate && _stateMachine.State != ApplicationState.Warmup &&
                !managerArgs.IsUpgradeStage &&
                (!managerArgs.IsFwTimestampSupported || !_isFwTimeStampSupported ||
                    MaxUIntTimestamp(_fwErrorTimeStampWaitingForSystemStatusUpdate, managerArgs.FwSystemStatusTimeStamp) == managerArgs.FwSystemStatusTimeStamp))
            {
                Logger.Log(LogLevel.Info, $">>> Got FW System Status update with TimeStamp = {managerArgs.FwSystemStatusTimeStamp}");
                _printerStatusUpdateDoneWakeup.Set();
            }
            else if (_isWaitingForSystemStatusUpdate && _stateMachine.State != ApplicationState.Warmup && 
                managerArgs.IsUpgradeStage && _printManager.Printer.Status == PrinterStatus.Error)
            {
                Logger.Log(LogLevel.Info, $">>> Got FW System Status update with TimeStamp = {managerArgs.FwSystemStatusTimeStamp} during Upgrade stage and PrinterStatus = Error.");
                _printerStatusUpdateDoneDuringUpgradeAndErrorWakeup.Set();
            }
        }

        /// <summary>
        /// Blocks the calling worker until a qualifying status update arrives; there is no timeout.
        /// It returns true only when the release came from the upgrade-and-error event.
        /// </summary>
        private bool WaitForPrinterStatusUpdate(uint fwErrorTimeStamp, bool isFwTimeStampSupported)
        {
            bool IsErrorDuringUpgrade = false;

            if (isFwTimeStampSupported)
                Logger.Log(LogLevel.Info, $">>> Start - WaitForPrinterStatusUpdate - until getting FWSystemStatusTimeStamp > {fwErrorTimeStamp}");
            else
                Logger.Log(LogLevel.Info, ">>> Start - WaitForPrinterStatusUpdate - no specific FW timestamp needed");

            // The events are reset before the waiting flag is raised; in the opposite order, an
            // update arriving in between could set an event that the reset would then wipe.
            _printerStatusUpdateDoneWakeup.Reset();
            _printerStatusUpdateDoneDuringUpgradeAndErrorWakeup.Reset();
            _fwErrorTimeStampWaitingForSystemStatusUpdate = fwErrorTimeStamp;
            _isFwTimeStampSupported = isFwTimeStampSupported;
            _isWaitingForSystemStatusUpdate = true;
            WaitHandle[] waitHandles = new WaitHandle[] { _printerStatusUpdateDoneWakeup, _printerStatusUpdateDoneDuringUpgradeAndErrorWakeup };
            // WaitAny returns the lowest index among the signaled handles, so if both are set the
            // ordinary update wins and the result is false.
            int eventIndex = WaitHandle.WaitAny(waitHandles);
            if (eventIndex == 1) IsErrorDuringUpgrade = true;
            // Dropping the flag stops OnPrinterStatusUpdateEnded from setting either event until
            // the next wait begins.
            _isWaitingForSystemStatusUpdate = false;
            _fwErrorTimeStampWaitingForSystemStatusUpdate = 0;
            _isFwTimeStampSupported = false;

            Logger.Log(LogLevel.Info, ">>> End - WaitForPrinterStatusUpdate");

            return IsErrorDuringUpgrade;
        }

        /// <summary>
        /// Marks the fatal state first, so any EndErrorRecovery that follows keeps the errors, then
        /// enters Error with the printer's client-preempt code.
        /// </summary>
        public void OnFatalError(object sender, ErrorEventArgs e)
        {
            Logger.Log(LogLevel.Info, "Entered OnFatalError.");
            _isCurrentFatalError = true;
            SetErrorState(fatal: true);
        }

        /// <summary>
        /// Stops maintenance and cancels printing before storing the mode, which EndErrorRecovery
        /// and Resume then read to decide where to go.
        /// </summary>
        public void CancelAllJobs(Common.Services.ErrorTerminationDefaultMode terminationMode)
        {
            Logger.Log(LogLevel.Info, "Attempting to cancel all jobs");
            StopMaintenance();
            _printManager.Cancel(true);
            _terminationMode = terminationMode;
        }

        private void PerformAction(uint Code)
        {
        }

        /// <summary>
        /// Runs on a worker: reads and clears the persisted shutdown error, and for a positive code
        /// resets it in firmware and runs system init. If the printer is disconnected the state
        /// moves to Warmup first; after the 10-second connect wait the reset is sent whether or not
        /// the printer came back.
        /// </summary>
        public void ResetErrorState()
        {
            Task.Run(() =>
            {
                int error = _shutDownStateRepository.GetError();
                _shutDownStateRepository.ClearError();
                if (error > 0)
                {
                    if (!_printManager.Printer.IsConnected)
                    {
                        ChangeState(ApplicationState.Warmup);
                    }

                    WaitForPrinterConnect();
                    Logger.Log(LogLevel.Info, "Resetting errors via UI");
                    _printManager.Printer.ResetError((uint)error);
                    _printManager.Printer.SystemInit();
                }
            });
        }

        /// <summary>
        /// Last response given since the current prompt appeared; it goes back to None when the
        /// runner reaches a prompt operation with a new index, or through ResetLastUserResponse.
        /// </summary>
        public UserResponse LastUserRecoveryResponseSincePrompt { get; private set; }
        private int _lastUserPromptIndex;

        /// <summary>
        /// Stores the response even when no handler is running and then returns false; returns true
        /// once the response has been passed to the current runner. Throws if the manager is not
        /// initialized.
        /// </summary>
        public bool HandleUserResponse(UserResponse response, object parameter = null)
        {
            if (!IsInitialized)
                throw new InvalidOperationException("Not initialized");

            LastUserRecoveryResponseSincePrompt = response;

            if (_currentOperationRunner == null) return false;

            _currentOperationRunner.HandleUserResponse(response, parameter);

            return true;
        }

        public void ResetLastUserResponse()
        {
            LastUserRecoveryResponseSincePrompt = UserResponse.None;
        }

        /// <summary>
        /// Takes the head of _errors only if it outranks the current error; a lower or equal error
        /// stays queued, and so does any error while a non-preemptible handler runs.
        /// </summary>
        private void RunErrorProcessor()
        {
            if (IsRunningHandler && !IsPreemptible())
            {
                Logger.Log(LogLevel.Info, "Cannot halt a non-preemptible handler that is already running. Error will be ignored");
                return;
            }

            RunError error = null;
            RunError lowErrorInQueue = null;
            // Peek and Dequeue happen under one lock, so the error checked is the error removed.
            lock (_errorTransitionLock)
            {
                if (_errors.Any())
                {
                    lowErrorInQueue = _errors.Peek();
                    // For example, with 0x40000001 current and 0x20000003 at the head, 0x40000000
                    // > 0x20000000, so the head is dequeued; an equal class leaves it in the
                    // queue.
                    if (IsHigherPriority(lowErrorInQueue))
                    {
                        error = _errors.Dequeue();
                    }
                }
            }

            if (error != null)
            {
                //Wait up to 10 seconds for maintenance handler cancel if there is one running
                int i;
                // Polls every 100 ms, at most 100 times, so it waits up to about 10 seconds for
                // the running handler to clear and then continues regardless.
                for (i = 0; i < 100 && _currentOperationRunner != null; i++)
                {
                    Task.Delay(100).Wait();
                }

                if (i > 0)
                {
                    Logger.Log(LogLevel.Info, "Overlapping error handlers!");
                }

                ProcessError(error);
            }
            else if (lowErrorInQueue != null)
            {
                Logger.Log(LogLevel.Info, "Error " + ToHex(lowErrorInQueue.Code) + " is equal or lower priority than current error " +
                                            ToHex(CurrentErrorInProcessCode()) + ". It will not be processed");
            }
        }

        /// <summary>
        /// Marks the error as in process, picks its recovery sequence from the error code and the
        /// application state recorded on it, then either preempts the running handler and starts
        /// the new sequence or, when nothing can preempt, only signals the system director.
        /// </summary>
        private void ProcessError(RunError error)
        {
            if (error == null)
            {
                Logger.Log(LogLevel.Error, "Got null error to process!");
                return;
            }

            // AddErrorInProcess first removes entries with the same code, so re-adding an error
            // moves it to the end and makes it the most recent.
            AddErrorInProcess(error);
            AddErrorInProcessDuringJob(error);

            try
            {
                IErrorRecoverySequence errorRecoverySeqReference = null;

                lock (_errorRecoverySequencesLock)
                {
                    // The sequence name comes from the parameter manager for this code and state,
                    // and is matched by UniqueName; an unmatched name leaves
                    // errorRecoverySeqReference null.
                    string recoveryNameForErrorState = _parameterManager.GetRecoverySequence(error.Code, error.ApplicationState);
                    var recoverySequenceTuple = _errorRecoverySequences.FirstOrDefault(i => i.Item2.UniqueName == recoveryNameForErrorState);

                    if (recoverySequenceTuple != null)
                    {
                        errorRecoverySeqReference = recoverySequenceTuple.Item2;

                        _lastErrorRecoverySequenceName = errorRecoverySeqReference.UniqueName;
                    }
                }

                // Runs even when no sequence matched, in which case it checks the previously
                // selected name.
                CheckForMaxRunsErrorRecoveryExceeded(_lastErrorRecoverySequenceName, error.Code);

                Logger.Log(LogLevel.Info, "Recovery sequence selected: " + errorRecoverySeqReference?.UniqueName + " for error " + GetError(error.Code));

                if (IsPreemptible())
                {
                    // A running handler is cancelled before the new one is loaded; when no error
                    // is current, every sequence on the stack is cancelled without checking the
                    // new error's class.
                    if (IsRunningHandler)
                    {
                        //If the current error is higher priority, then cancel the currently running handler
                        if(CurrentErrorInProcess() != null)
                        {
                            uint currentErrorCode = CurrentErrorInProcess().Code;
                            if(currentErrorCode != 0)
                            {
                                CancelRunningHandler(currentErrorCode, error);
                            }
                            else
                            {
                                CancelSequence();
                            }
                        }
                    }

                    // Waits up to 120 s for the old recovery to finish or cancel. On timeout the
                    // old runner is unsubscribed, disposed and dropped, the event is set by hand,
                    // and a timeout error is raised as a new error.
                    if (!_readyToRunSequenceEvent.WaitOne(SequenceWaitTimeout))
                    {
                        Logger.Log(LogLevel.Warning, "Wait on _readyToRunSequenceEvent timed out");
                        if (_currentOperationRunner != null)
                        {
                            Logger.Log(LogLevel.Debug, "Unsubscribe from _currentOperationRunner with SequenceName = " + _currentOperationRunner?.CurrentSequenceName);
                            UnSubscribeFromOperationRunner(_currentOperationRunner);
                            Logger.Log(LogLevel.Debug, "Call to Dispose for _currentOperationRunner with SequenceName = " + _currentOperationRunner?.CurrentSequenceName);
                            _currentOperationRunner?.Dispose();
                            Logger.Log(LogLevel.Info, "Setting _currentOperationRunner = null with SequenceName = " + _currentOperationRunner?.CurrentSequenceName);
                            _currentOperationRunner = null;
                        }

                        _stateMachine.ResetErrorCancelInProcessIndicator();
                        
                        Logger.Log(LogLevel.Info, "Setting _readyToRunSequenceEvent since error recovery cannot be fully canceled");
                        _readyToRunSequenceEvent.Set();
                        RaiseErrorEvent(CycloneErrorsAlerts.SequenceWaitTimeoutExpired.Code);
                    }

                    // With a sequence, LoadSequence resets the ready event and PrepareToHandle
                    // starts steering the printer; without one, the error is made current and the
                    // default actions for its class run.
                    if (errorRecoverySeqReference != null)
                    {
                        LoadSequence(errorRecoverySeqReference, error);
                        PrepareToHandle(true);
                    }
                    else
                    {
                        _systemDirector.EnqueueTrigger(TelnedexSolvatoTriggerId.ErrorManagerAddErrorInProcess);
                        SetCurrentError(error);
                        Logger.Log(LogLevel.Error, $"No error recovery sequence found for ErrorCode {ToHex(CurrentErrorInProcessCode())} in ApplicationState = {error.ApplicationState}");
                        RunDefaultActions();
                    }
                }
                else
                    _systemDirector.EnqueueTrigger(TelnedexSolvatoTriggerId.ErrorManagerAddErrorInProcess);
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Info, "Unexpected exception caught during error processing " + ex.Message);

                RunDefaultActions();
            }
        }

        /// <summary>
        /// Mirrors the seven subscriptions made in CreateOperationRunner; it runs before each
        /// Dispose so that late events from a discarded runner are not handled.
        /// </summary>
        private void UnSubscribeFromOperationRunner(IOperationRunner operationRunner)
        {
            if (operationRunner == null) return;

            operationRunner.StatusChanged -= OnOperationStatusChanged;
            operationRunner.Cancelled -= OnOperationCancelled;
            operationRunner.OperationRunnerEnded -= OnOperationRunnerEnded;
            operationRunner.PromptUser -= OnPromptUser;
            operationRunner.NewPrimitiveActivated -= OnNewPrimitiveActivated;
            operationRunner.EmbedSequence -= OnEmbeddedSequence;
            operationRunner.PropertyChanged -= OnOperationRunnerPropertyChanged;
        }

        /// <summary>
        /// Moves the InProcess flag to the given error. The previous current error loses it only if
        /// its code differs, and the arrival event is reset and then set again so waiters see the
        /// new error.
        /// </summary>
        private void SetCurrentError(RunError error)
        {
            RunError currentError = CurrentErrorInProcess();
            if (currentError != null && currentError.Code != error.Code)
            {
                currentError.InProcess = false;
                _errorInProcessArrived.Reset();
                Logger.Log(LogLevel.Debug, "*** Setting current error " + ToHex(currentError.Code) + " out of InProcess");
            }

            if (error != null)
            {
                Logger.Log(LogLevel.Debug, "*** Setting error " + ToHex(error.Code) + " to InProcess");
                error.InProcess = true;
                _errorInProcessArrived.Set();
            }
        }

        /// <summary>
        /// The current error is the newest entry still flagged InProcess; null when none is
        /// flagged.
        /// </summary>
        private RunError CurrentErrorInProcess()
        {
            if (_errorsInProcess.Count > 0)
                Logger.Log(LogLevel.Debug, $"*** Current error in process total count {_errorsInProcess.Count}");

            lock (_errorsInProcess.Lock)
            {
                return _errorsInProcess.LastOrDefault(i => i.InProcess);
            }
        }

        /// <summary>
        /// The recent error is the newest entry whether flagged or not, so it still names the error
        /// after RunSequence clears InProcess. EndErrorRecovery and Resume use it for that reason.
        /// </summary>
        private RunError RecentErrorInProcess()
        {
            if (_errorsInProcess.Count > 0)
                Logger.Log(LogLevel.Debug, $"*** Recent error in process total count {_errorsInProcess.Count}");

            lock (_errorsInProcess.Lock)
            {
                return _errorsInProcess.LastOrDefault();
            }
        }

        /// <summary>
        /// 0 means no error is current; IsProcessingError and the priority checks rely on that.
        /// </summary>
        public uint CurrentErrorInProcessCode()
        {
            var errorInProcess = CurrentErrorInProcess();
            return errorInProcess?.Code ?? 0;
        }

        private uint RecentErrorInProcessCode()
        {
            var errorInProcess = RecentErrorInProcess();
            return errorInProcess?.Code ?? 0;
        }

        public void ClearErrorInProcessDuringJob()
        {
            _errorsInProcessDuringJob.Clear();
        }

        public void PrintErrorInProcessDuringJob()
        {
            _errorsInProcessDuringJob.ToList().ForEach(i => Logger.Log(LogLevel.Info, $"Print job summary - Errors in process during job: error {GetError(i.Key)} processed {i.Value}"));
        }

        /// <summary>
        /// Counts repeats per code, for example a code processed twice in a job ends with a count
        /// of 2; code 0 throws.
        /// </summary>
        private void AddErrorInProcessDuringJob(RunError error)
        {
            if (error == null)
            {
                Logger.Log(LogLevel.Warning, "AddErrorInProcess was asked to add null, ignored");
                return;
            }
            if (error.Code == 0) throw new ArgumentOutOfRangeException(nameof(error));

            if (_errorsInProcessDuringJob.TryGetValue(error.Code, out int errorCodeCounter))
            {
                _errorsInProcessDuringJob[error.Code] = ++errorCodeCounter;
                Logger.Log(LogLevel.Debug, $"Print job summary - Added error in _errorsInProcessDuringJob; error = {GetError(error.Code)}; errorCodeCounter = {errorCodeCounter}");
            }
            else
            {
                _errorsInProcessDuringJob.Add(error.Code, 1);
                Logger.Log(LogLevel.Debug, $"Print job summary - Added error in _errorsInProcessDuringJob; error = {GetError(error.Code)}; errorCodeCounter = 1");
            }
        }

        /// <summary>
        /// Keeps at most one entry per code in _errorsInProcess; a null error is logged and
        /// ignored, and code 0 throws.
        /// </summary>
        private void AddErrorInProcess(RunError error)
        {
            if (error == null)
            {
                Logger.Log(LogLevel.Warning, "AddErrorInProcess was asked to add null, ignored");
                return;
            }
            if (error.Code == 0) throw new ArgumentOutOfRangeException(nameof(error));

            RemoveErrorInProcess(error);

            _errorsInProcess.Add(error);
            Logger.Log(LogLevel.Debug, $"*** Added error in process {GetError(error.Code)} / {error.TimeStampString}" +
                                       $"; ApplicationState = {error.ApplicationState}" +
                                       $"; PrinterStatus = {error.PrinterStatus}" +
                                       $"; SequenceToResume = {error.SequenceToResume}" +
                                       $"; TotalCount = {_errorsInProcess.Count}");
        }

        private void RemoveErrorInProcess(RunError error)
        {
            if (error.Code == 0) throw new ArgumentOutOfRangeException(nameof(error));

            IEnumerable<RunError> errors;
            // Matches are copied under the list lock and removed one by one after it is released.
            lock (_errorsInProcess.Lock)
            {
                errors = _errorsInProcess.Where(i => i.Code == error.Code).ToList();
            }

            if (errors.Any())
            {
                foreach (var e in errors)
                {
                    _errorsInProcess.Remove(e);

                    Logger.Log(LogLevel.Debug, $"*** Removed error in process {GetError(error.Code)}/{error.TimeStampString}" +
                                               $"; ApplicationState = {error.ApplicationState}" +
                                               $"; PrinterStatus = {error.PrinterStatus}" +
                                               $"; seqToResume = {error.SequenceToResume}" +
                                               $"; totalCount = {_errorsInProcess.Count}");
                }
            }
        }

        /// <summary>
        /// Stores the latest record for a code, replacing the older one, so _runErrors holds at
        /// most one record per code; a throwCount of -1 takes the next internal counter value.
        /// </summary>
        private void AddRunError(uint code, int throwCount, DateTime timeStamp, ApplicationState state,
            PrinterStatus printerStatus, string seqToResume)
        {
            if (code == 0)
                throw new ArgumentOutOfRangeException("AddRunError");

            if (_cycloneThrowCount >= int.MaxValue)
            {
                _cycloneThrowCount = 0;
            }
            var runError = new RunError(code, throwCount == -1 ? _cycloneThrowCount++ : throwCount, timeStamp, state, printerStatus,
                seqToResume, false);

            RunError oldError = null;
            lock (_runErrors.Lock)
            {
                // Because this is the only place records are added, removing the last match is
                // enough to keep one record per code.
                oldError = _runErrors.LastOrDefault(i => i.Code == code);
                if (oldError != null) _runErrors.Remove(oldError);

                _runErrors.Add(runError);
            }

            if (oldError != null)
                Logger.Log(LogLevel.Debug, $"Removed run error {GetError(code)}" +
                                           $"; throwCount = {oldError.ThrowCount}" +
                                           $"; ApplicationState = {oldError.ApplicationState}" +
                                           $"; PrinterStatus = {oldError.PrinterStatus}" +
                                           $"; seqToResume = {oldError.SequenceToResume}");

            Logger.Log(LogLevel.Debug, $"Adding run error {GetError(code)}" +
                                       $"; throwCount = {throwCount}" +
                                       $"; ApplicationState = {state}" +
                                       $"; PrinterStatus = {printerStatus}" +
                                       $"; seqToResume = {seqToResume}");
        }

        /// <summary>
        /// Returns the stored record itself, so flags set on it later (InProcess, WasHandled) are
        /// visible in _runErrors.
        /// </summary>
        private RunError GetRunError(uint code)
        {
            lock (_runErrors.Lock)
            {
                return _runErrors.LastOrDefault(i => i.Code == code);
            }
        }

        /// <summary>
        /// State at which the newest record less than an hour old was raised, or InIdle when none
        /// is that recent; a record two hours old is skipped.
        /// </summary>
        private ApplicationState CurrentRunErrorState()
        {
            DateTime timeStamp = DateTime.Now;
            RunError runError;
            lock (_runErrors.Lock)
            {
                runError = _runErrors.LastOrDefault(i => (timeStamp - i.TimeStamp) < ClearRunErrorsInterval);
            }
            return runError?.ApplicationState ?? ApplicationState.InIdle;
        }

        /// <summary>
        /// Cancels the whole sequence chain only when the new error is restartable, not-restartable
        /// or fatal; a new error of any other class leaves the handler running.
        /// </summary>
        private void CancelRunningHandler(uint errorCode, RunError newError)
        {
            if (ErrorEvaluator.IsRestartable(newError.Code))
            {
                Logger.Log(LogLevel.Info, "CancelRunningHandler; Restartable error with higher priority; Cancelled sequence " + _currentOperationRunner.CurrentSequenceName + "; Clearing sequence stack");
                CancelSequence();
            }
            else if (ErrorEvaluator.IsNotRestartable(newError.Code))
            {
                Logger.Log(LogLevel.Info, "CancelRunningHandler; NotRestartable error with higher priority; Cancelled sequence " + _currentOperationRunner.CurrentSequenceName + "; Clearing sequence stack");
                CancelSequence();
            }
            else if (ErrorEvaluator.IsFatal(newError.Code))
            {
                Logger.Log(LogLevel.Info, "CancelRunningHandler; Fatal error; Cancelled sequence " + _currentOperationRunner.CurrentSequenceName + "; Clearing sequence stack");
                CancelSequence();
            }
        }

        /// <summary>
        /// Resets the ready event so that later ProcessError calls wait for this recovery, marks
        /// the error current, then builds the runner so its ErrorCode records that error.
        /// </summary>
        private void LoadSequence(IOperationSequence recoverySequence, RunError error)
        {
            _readyToRunSequenceEvent.Reset();

            // Embedded sequences pass null, which keeps the parent's current error and raises no
            // Loading event.
            if (error != null) SetCurrentError(error);

            _currentOperationRunner = CreateOperationRunner(recoverySequence);

            _currentOperationRunner.MaintenanceOperationData.ErrorCode = CurrentErrorInProcessCode();

            if(error != null)
            {
                ErrorRecoverySequenceStatusChanged?.RaiseEvent(new ErrorRecoverySequenceStatusChangedEventArgs(_currentOperationRunner.CurrentSequenceName, Common.Services.SequenceAction.Loading, false, Common.Services.ErrorTerminationDefaultMode.None));
            }

            Logger.Log(LogLevel.Info, "Loaded operationRunner " + _currentOperationRunner.CurrentSequenceName);
        }

        /// <summary>
        /// Cancels every runner on the stack and then the current one, releasing each
        /// embedded-continue wait so the runners can unwind. Stacked runners are queued for
        /// deletion and the stack is emptied.
        /// </summary>
        private void CancelSequence()
        {
            // Holding _embCreationLock stops OnEmbeddedSequence from pushing a new runner while
            // the stack is being torn down.
            lock (_embCreationLock)
            {
                Logger.Log(LogLevel.Info, "Entered to CancelSequence");

                lock (_sequenceStack)
                {
                    if (_sequenceStack.Count > 0)
                    {
                        foreach (var x in _sequenceStack)
                        {
                            lock (_listOfOperationRunnersWaitingToBeDeleted)
                            {
                                Logger.Log(LogLevel.Info, "Cancelling sequence " + x?.Item1?.CurrentSequenceName);
                                x?.Item1?.Cancel(false, false, false, false);
                                (x?.Item1?.CurrentOperation as IEmbeddedSequenceContinue)?.Continue();
                                AddToWaitingListToBeDeleted(x?.Item1);
                            }
                        }
                        _sequenceStack.Clear();
                    }
                }

                // Raises Terminating and cancels only a runner that exists and is not already
                // cancelled.
                if (!(_currentOperationRunner?.IsCancelled ?? true))
                {
                    Logger.Log(LogLevel.Info, "Cancelling sequence " + _currentOperationRunner?.CurrentSequenceName);

                    ErrorRecoverySequenceStatusChanged?.RaiseEvent(new ErrorRecoverySequenceStatusChangedEventArgs(_currentOperationRunner?.CurrentSequenceName, Common.Services.SequenceAction.Terminating, false, Common.Services.ErrorTerminationDefaultMode.None));

                    _currentOperationRunner?.Cancel(false, false, false, false);
                    (_currentOperationRunner?.CurrentOperation as IEmbeddedSequenceContinue)?.Continue();
                }
                else Logger.Log(LogLevel.Info, "Current sequence already cancelled.");
            }
        }

        /// <summary>
        /// Creates the runner with a callback that reports whether the system director currently
        /// has the CanHandleError property, then subscribes every runner event this class handles.
        /// </summary>
        private IOperationRunner CreateOperationRunner(IOperationSequence operationSequence)
        {
            IOperationRunner newOperationRunner = _operationFactory.CreateOperationRunner(operationSequence, _maintenanceOperationDataManager,
                () =>
                    {
                        return _systemDirector.CurrentProperties.HasFlag(TelnedexSolvatoStateProperty.CanHandleError);
                    }, "ErrorManager");
            newOperationRunner.StatusChanged += OnOperationStatusChanged;
            newOperationRunner.Cancelled += OnOperationCancelled;
            newOperationRunner.OperationRunnerEnded += OnOperationRunnerEnded;
            newOperationRunner.PromptUser += OnPromptUser;
            newOperationRunner.NewPrimitiveActivated += OnNewPrimitiveActivated;
            newOperationRunner.EmbedSequence += OnEmbeddedSequence;
            newOperationRunner.PropertyChanged += OnOperationRunnerPropertyChanged;

            return newOperationRunner;
        }

        /// <summary>
        /// By De Morgan, true when the printer status is Preprint, PrintedOut, PrintInProgress,
        /// MaintenanceInProgress, Warning or Error; for example Idle gives false.
        /// </summary>
        private bool IsActivePrinterState()
        {
            return !(_printManager.Printer.Status != PrinterStatus.Preprint &&
                     _printManager.Printer.Status != PrinterStatus.PrintedOut &&
                     _printManager.Printer.Status != PrinterStatus.PrintInProgress &&
                     _printManager.Printer.Status != PrinterStatus.MaintenanceInProgress &&
                     _printManager.Printer.Status != PrinterStatus.Warning)
                   || _printManager.Printer.Status == PrinterStatus.Error;
        }

        private bool IsPrintingState()
        {
            return _printManager.Printer.Status == PrinterStatus.PrintInProgress;
        }

        private bool IsWarningState { get { return _printManager.Printer.Status == PrinterStatus.Warning; } }

        private bool IsRunningHandler { get { return _currentOperationRunner != null; } }

        /// <summary>
        /// True whenever some entry is flagged InProcess, since CurrentErrorInProcessCode rejects
        /// code 0 on entry.
        /// </summary>
        private bool IsProcessingError { get { return (CurrentErrorInProcessCode() != 0); } }

        /// <summary>
        /// No runner means anything may preempt; a runner on a recovery sequence uses that
        /// sequence's flag. For an embedded sequence the stack is enumerated from the top, so the
        /// nearest recovery ancestor decides; none found gives false.
        /// </summary>
        private bool IsPreemptible()
        {
            if (_currentOperationRunner == null) return true;

            var currentRecoverySequenceRunner = _currentOperationRunner.CurrentSequence as IErrorRecoverySequence;
            if (currentRecoverySequenceRunner != null)
            {
                return currentRecoverySequenceRunner.Preemptible;
            }

            foreach (var x in _sequenceStack)
            {
                if (x.Item1.CurrentSequence is IErrorRecoverySequence sq)
                {
                    return sq.Preemptible;
                }
            }

            return false;
        }

        /// <summary>
        /// True when nothing is current or the current class bits are numerically greater, so a
        /// smaller class value means higher priority and an equal class never preempts.
        /// </summary>
        private bool IsHigherPriority(RunError error)
        {
            if (CurrentErrorInProcessCode() == 0) return true;

            return (CurrentErrorInProcessCode() & ErrorClassMask) > (error.Code & ErrorClassMask);
        }

        /// <summary>
        /// Same test against the recent error, which also covers an error whose run has already
        /// cleared InProcess.
        /// </summary>
        private bool IsHigherPriorityThanRecentInProcessError(RunError error)
        {
            if (RecentErrorInProcessCode() == 0) return true;

            return (RecentErrorInProcessCode() & ErrorClassMask) > (error.Code & ErrorClassMask);
        }

        private bool IsHigherPriority(uint code)
        {
            if (CurrentErrorInProcessCode() == 0) return true;

            return (CurrentErrorInProcessCode() & ErrorClassMask) > (code & ErrorClassMask);
        }

        private bool IsHigherPriorityThanRecentInProcessError(uint code)
        {
            if (RecentErrorInProcessCode() == 0) return true;

            return (RecentErrorInProcessCode() & ErrorClassMask) > (code & ErrorClassMask);
        }

        /// <summary>
        /// Pure class comparison with no in-process lookup; MainLoopBody uses it to compare against
        /// a recent error it already holds.
        /// </summary>
        private bool IsHigherPriority(uint currentCode, uint toCompareCode)
        {
            return (currentCode & ErrorClassMask) > (toCompareCode & ErrorClassMask);
        }

        private void PublishAlert(uint code)
        {
            _alertManager.PublishAlert(code);
        }

        /// <summary>
        /// With now false the transition runs on a worker, so callers already inside a state change
        /// or a dispatched handler are not blocked waiting for it.
        /// </summary>
        private void ChangeState(ApplicationState state, object parameter = null, bool now = true)
        {
            if (now)
            {
                _stateMachine.ChangeState(state, parameter);
                return;
            }

            Task.Run(() =>
            {
                _stateMachine.ChangeState(state, parameter);
            });
        }

        /// <summary>
        /// Looks up any known operation sequence by UniqueName; null when the list is null or has
        /// no match.
        /// </summary>
        private IOperationSequence PrepareEmbeddedSequence(string sequenceName)
        {
            return _operationFactory.AllOperationsList?.FirstOrDefault(o => o != null && o.UniqueName == sequenceName);
        }

        /// <summary>
        /// Ends a recovery: resets firmware errors and clears alerts, returns to a state chosen by
        /// resume and the error's class, clears error tracking, retires the runner and releases
        /// _readyToRunSequenceEvent. The fatal and error-state branches return early, leaving the
        /// runner, the in-process list and the ready event as they are.
        /// </summary>
        private void EndErrorRecovery(bool resume = true)
        {
            // Lowered first, so maintenance and in-job work are no longer held back by a pending
            // error.
            _printManager.ErrorPending = false;

            lock (_errorTransitionLock)
            {
                Logger.Log(LogLevel.Info, "EndErrorRecovery; start");
                // Runs before the fatal check, so firmware resets and alert clearing also happen
                // on the fatal path.
                ResetPrinterErrorsAndClearAlerts(_terminationMode);

                if (_isCurrentFatalError)
                {
                    Logger.Log(LogLevel.Info, "EndErrorRecovery; on FatalError - don't clear errors");

                    if (_currentOperationRunner != null)
                    {
                        ErrorRecoverySequenceStatusChanged?.RaiseEvent(new ErrorRecoverySequenceStatusChangedEventArgs(_currentOperationRunner?.CurrentSequenceName, Common.Services.SequenceAction.Completing, false, _terminationMode));
                    }

                    return;
                }

                Logger.Log(LogLevel.Info, $"EndErrorRecovery; resume = {resume}; terminationMode = {_terminationMode}");

                if (_currentOperationRunner != null)
                {
                    ErrorRecoverySequenceStatusChanged?.RaiseEvent(new ErrorRecoverySequenceStatusChangedEventArgs(_currentOperationRunner?.CurrentSequenceName, Common.Services.SequenceAction.Completing, resume, _terminationMode));
                }

                // Resume decides the target state from the termination mode and the recent error;
                // otherwise a restartable error goes to Service or Idle and anything else goes to
                // Error.
                if (resume)
                {
                    _systemDirector.EnqueueTrigger(TelnedexSolvatoTriggerId.ErrorManagerResume);
                    Resume();
                }
                else if (ErrorEvaluator.IsRestartable(RecentErrorInProcessCode()))
                {
                    if (_maintenanceManager.IsSystemInService)
                    {
                        Logger.Log(LogLevel.Error, "EndErrorRecovery go to ResumeService - should not be here");
                        ResumeService();
                    }
                    else
                    {
                        Logger.Log(LogLevel.Error, "EndErrorRecovery go to ResumeIdle - should not be here");
                        ResumeIdle();
                    }
                }
                else
                {
                    Logger.Log(LogLevel.Error, "EndErrorRecovery go to ErrorState - fatal error, don't clear errors.");
                    SetErrorState(fatal: false);
                    return;
                }

                // clear the errors in queue
                if (ErrorEvaluator.IsRestartable(RecentErrorInProcessCode()) ||
                    (ErrorEvaluator.IsNotRestartable(RecentErrorInProcessCode()) && _terminationMode == Common.Services.ErrorTerminationDefaultMode.JobCancelled)) //Need to clear error state in cyclone for Reboot / Pause/Cancel
                    ClearErrorState(null);
                _terminationMode = Common.Services.ErrorTerminationDefaultMode.None;

                // The runner is retired rather than disposed here; it is disposed when its
                // sequence reports it ended.
                lock (_listOfOperationRunnersWaitingToBeDeleted)
                {
                    AddToWaitingListToBeDeleted(_currentOperationRunner);
                    _currentOperationRunner = null;
                }

                // Errors that arrived during the recovery are discarded so they do not start a
                // second recovery for the same fault.
                while (_newErrorQueue.Any()) //Remove all errors from the queue that may have arrived during recovery from the same or another type
                {
                    _newErrorQueue.Dequeue();
                }

                Logger.Log(LogLevel.Info, "EndErrorRecovery; end");
            }

            // Set outside the lock, after the runner is gone, so a waiting ProcessError can load
            // its sequence immediately.
            _readyToRunSequenceEvent.Set();
            Logger.Log(LogLevel.Info, "Completed error recovery sequence");
        }

        /// <summary>
        /// Resets firmware codes only, and skips codes whose severity is NotSet.
        /// </summary>
        private void ResetPrinterErrorIfNotFatal(uint code)
        {
            if (code == 0 || !ErrorEvaluator.IsFirmwareError(code)) return;

            if (ErrorEvaluator.GetErrorSeverity(code) == ErrorSeverity.NotSet)
            {
                Logger.Log(LogLevel.Info, $"Not resetting error in firmware; {GetError(code)}");
                return;
            }

            Logger.Log(LogLevel.Info, $"Resetting error in firmware; {GetError(code)}");
            _printManager.Printer.ResetError(code);
        }

        /// <summary>
        /// Like ResetPrinterErrorIfNotFatal, but also keeps a not-restartable error set when the
        /// recovery ended with DeviceLoadFailed.
        /// </summary>
        private void ResetCurrentPrinterErrorIfNeeded(uint code, Common.Services.ErrorTerminationDefaultMode terminationMode)
        {
            if (code == 0 || !ErrorEvaluator.IsFirmwareError(code)) return;

            if (ErrorEvaluator.GetErrorSeverity(code) == ErrorSeverity.NotSet ||
                (ErrorEvaluator.IsNotRestartable(code) && terminationMode == Common.Services.ErrorTerminationDefaultMode.DeviceLoadFailed))
            {
                Logger.Log(LogLevel.Info, $"Not resetting error in firmware; {GetError(code)}");
                return;
            }

            Logger.Log(LogLevel.Info, $"Resetting error in firmware; {GetError(code)}");
            _printManager.Printer.ResetError(code);
        }

        /// <summary>
        /// Used when errors are not handled; a firmware code whose severity value is below
        /// 0x40000000 stays set.
        /// </summary>
        private void ResetRestartablePrinterError(uint code)
        {
            if (code == 0 || !ErrorEvaluator.IsFirmwareError(code)) return;

            if ((uint)ErrorEvaluator.GetErrorSeverity(code) < 0x40000000u)
            {
                Logger.Log(LogLevel.Info, $"Not resetting error in firmware; {GetError(code)}");
                return;
            }

            Logger.Log(LogLevel.Info, $"Resetting error in firmware; {GetError(code)}");
            _printManager.Printer.ResetError(code);
        }

        /// <summary>
        /// Clears the alert for the code and, when they differ, also for its pumped replacement,
        /// because MainLoopBody publishes the pumped code.
        /// </summary>
        private void ClearRestartableAndNotRestartableErrorAlert(uint code)
        {
            if (ErrorEvaluator.IsRestartable(code) || ErrorEvaluator.IsNotRestartable(code))
            {
                uint pumpedCode = PumpErrorCode(code);
                Logger.Log(LogLevel.Debug, $"Alert Manager clear error in AlertManager; {GetError(code)}");
                _alertManager.ClearAlert(code, source: ClearSource.UiUserBtn);

                if (pumpedCode != code)
                    _alertManager.ClearAlert(pumpedCode, source: ClearSource.UiUserBtn);
            }
        }

        /// <summary>
        /// Same as above but for restartable codes only.
        /// </summary>
        private void ClearRestartableErrorAlert(uint code)
        {
            if (ErrorEvaluator.IsRestartable(code))
            {
                uint pumpedCode = PumpErrorCode(code);
                Logger.Log(LogLevel.Debug, "Alert Manager clear error in AlertManager; " + GetError(code));
                _alertManager.ClearAlert(code, source: ClearSource.UiUserBtn);

                if (pumpedCode != code)
                    _alertManager.ClearAlert(pumpedCode, source: ClearSource.UiUserBtn);
            }
        }

        /// <summary>
        /// Drops queued and in-process errors and marks every run record handled, so back-to-back
        /// checks and lower-priority sweeps ignore them; the main error queue is also emptied.
        /// </summary>
        public void ClearAllErrorsInServiceState()
        {
            lock (_errorTransitionLock)
            {
                Logger.Log(LogLevel.Info, "ClearAllErrorsInServiceState; start");
                _errors.Clear();
                _errorsInProcess.Clear();
                lock (_runErrors.Lock)
                {
                    foreach (RunError error in _runErrors)
                    {
                        error.WasHandled = true;
                    }
                }

                //Remove all errors from the queue that may have arrived during recovery from the same or another type
                while (_newErrorQueue.Any())
                {
                    _newErrorQueue.Dequeue();
                }

                Logger.Log(LogLevel.Info, "ClearAllErrorsInServiceState; end");
            }
        }

        /// <summary>
        /// Resets a fixed firmware code and clears the fatal flag; this is the only place the flag
        /// goes back to false.
        /// </summary>
        public void ResetClientPreemptFatal()
        {
            Logger.Log(LogLevel.Info, "Resetting error 0x00000011 (17) in firmware.");
            _printManager.Printer.ResetError(0x11);
            _isCurrentFatalError = false;
        }

        /// <summary>
        /// Resets the recent error in firmware when allowed, clears its alert if restartable, then
        /// resets and clears every error that does not outrank it.
        /// </summary>
        private void ResetPrinterErrorsAndClearAlerts(Common.Services.ErrorTerminationDefaultMode terminationMode)
        {
            Logger.Log(LogLevel.Info, $"ResetPrinterErrorsAndClearAlerts - start");


            uint recentErrorCode = RecentErrorInProcessCode();
            Logger.Log(LogLevel.Info, $"ResetRestartablePrinterError - check if recent in-process error is FW error and clear is needed; error = {GetError(recentErrorCode)}, terminationMode = {terminationMode}");
            ResetCurrentPrinterErrorIfNeeded(recentErrorCode, terminationMode);

            // in here we should add all FW errors that we want to clear the alerts for, and all the errors that are required to be cleared
            // for now we'll only clear restartable errors, but we will pass that condition checking in case we want to add more
            ClearRestartableErrorAlert(recentErrorCode);

            // clear all other low/equal errors in queues that will not be processed due to priority
            ClearAllLowerOrEqualErrorsThanCurrent(true);

            Logger.Log(LogLevel.Info, $"ResetPrinterErrorsAndClearAlerts - end");
        }

        /// <summary>
        /// Also marks unhandled restartable and not-restartable records handled when they do not
        /// outrank the recent error. With 0x40000001 recent, a record 0x40000007 is cleared and
        /// 0x20000002 is kept.
        /// </summary>
        private void ClearAllLowerOrEqualErrorsThanCurrent(bool withReset)
        {
            // clear all low/equal errors in both queues
            ClearLowerPriorityErrorsList(withReset);

            lock (_runErrors.Lock)
            {
                var errorList = _runErrors.Where(error => (ErrorEvaluator.IsRestartable(error.Code) || ErrorEvaluator.IsNotRestartable(error.Code))
                    && !IsHigherPriorityThanRecentInProcessError(error.Code) && !error.WasHandled).ToList();
                foreach (var error in errorList)
                {
                    Logger.Log(LogLevel.Info, $"ResetPrinterErrorsAndClearAlerts, withReset = {withReset} - clear 'equal or lower' priority unhandled error; error = {GetError(error.Code)}");

                    if (withReset)
                    {
                        ResetPrinterErrorIfNotFatal(error.Code);
                        ClearRestartableAndNotRestartableErrorAlert(error.Code);
                    }
                    error.WasHandled = true;
                }
            }
        }

        /// <summary>
        /// Clears parameter caches and tells maintenance to stop the wizard and treat its current
        /// operation as the last, then enters Error. A fatal call passes the printer's
        /// client-preempt code, otherwise the recent error code.
        /// </summary>
        private void SetErrorState(bool fatal = false)
        {
            _parameterManager.ClearCacheAllTables();

            _maintenanceManager.StopWizard = Common.Services.StopWizard.ErrorStateStopWizard;
            _maintenanceManager.IsLastOperation = true;
            Logger.Log(LogLevel.Info, $"IsLastOperation of MaintenanceManager is updated = {_maintenanceManager.IsLastOperation}");

            ChangeState(ApplicationState.Error, fatal ? _printManager.Printer.ClientPreemptFatalErrorCode : RecentErrorInProcessCode());
            _printManager.EnterErrorState();
        }

        /// <summary>
        /// With null, which selects this overload rather than the uint one, it prunes expired
        /// records, drops queued errors that do not outrank the recent one without firmware reset,
        /// and empties the in-process list.
        /// </summary>
        private void ClearErrorState(RunError error = null)
        {
            Logger.Log(LogLevel.Info, "ClearErrorState - start");

            if (error == null)
            {
                // clear all runErrors that have expired already
                ClearExpiredRunErrors();

                // clear all low/equal errors in both queues
                ClearLowerPriorityErrorsList(false);

                // clear all errorsInProcess
                _errorsInProcess.Clear();
                Logger.Log(LogLevel.Debug, $"*** Cleared error in process total count {_errorsInProcess.Count}");

                Logger.Log(LogLevel.Info, "ClearErrorState - end");
            }
            else
            {
                Logger.Log(LogLevel.Info, $"Calling ClearErrorState; Error = {GetError(error.Code)}");

                lock (_errorTransitionLock)
                {
                    // Removes that particular instance from the queue and from the in-process
                    // list.
                    _errors.Remove(error);
                }
                _errorsInProcess.Remove(error);
                Logger.Log(LogLevel.Debug, $"*** Removed error in process {GetError(error.Code)} total count {_errorsInProcess.Count}");

                Logger.Log(LogLevel.Info, "ClearErrorState - end");
            }
        }

        /// <summary>
        /// Rebuilds _errors without errors that do not outrank the recent error. Survivors are
        /// copied out, the queue is cleared and they are enqueued again, and removal goes by code
        /// so every entry with a cleared code goes.
        /// </summary>
        private void ClearLowerPriorityErrorsList(bool withReset)
        {
            lock (_errorTransitionLock)
            {
                var errorList = _errors.ToList();
                var errorsToRemoveList = new List<RunError>();

                foreach (var error in errorList)
                {
                    // no need to check if its not error recovery, because we restrict jobs from starting while there is no handler for that error
                    // so if there is a handler in the list, we are safe to clear it, its not in process since its in the priority queue
                    if (!IsHigherPriorityThanRecentInProcessError(error))
                    {
                        Logger.Log(LogLevel.Info, $"ClearLowerPriorityErrorsList, withReset = {withReset} - clear lower or equal priority errors queue; error = {GetError(error.Code)}");

                        if (withReset)
                        {
                            ResetPrinterErrorIfNotFatal(error.Code);
                            ClearRestartableAndNotRestartableErrorAlert(error.Code);
                        }

                        errorsToRemoveList.Add(error);
                    }
                }

                if (errorsToRemoveList.Any()) errorList.RemoveAll(error => errorsToRemoveList.Any(err => err.Code == error.Code));

                _errors.Clear();
                foreach (var e in errorList)
                {
                    _errors.Enqueue(e);
                }
            }
        }

        /// <summary>
        /// Removes only the first in-process entry with the code, from both the queue and the
        /// in-process list; an unknown code does nothing.
        /// </summary>
        private void ClearErrorState(uint code)
        {
            RunError errorInProcess;
            lock (_errorsInProcess.Lock)
            {
                errorInProcess = _errorsInProcess.FirstOrDefault(i => i.Code == code);
            }
            if (errorInProcess != null)
            {
                lock (_errorTransitionLock)
                {
                    _errors.Remove(errorInProcess);
                }
                _errorsInProcess.Remove(errorInProcess);
                Logger.Log(LogLevel.Debug, $"*** Removed error in process {GetError(errorInProcess.Code)} total count {_errorsInProcess.Count}");
            }
        }

        /// <summary>
        /// Removes records older than an hour unless they are still in process.
        /// </summary>
        private void ClearExpiredRunErrors()
        {
            DateTime now = DateTime.Now;

            lock (_runErrors.Lock)
            {
                var expiredErrors = _runErrors.Where(error => (now - error.TimeStamp) > ClearRunErrorsInterval && !error.InProcess).ToList();
                foreach (var error in expiredErrors)
                {
                    _runErrors.Remove(error);
                }
            }
        }

        /// <summary>
        /// MaintenanceInProgress is entered and then left, while Maintenance is only left; any
        /// other printer status is left untouched.
        /// </summary>
        private void CheckPrinterForIdle()
        {
            switch (_printManager.Printer.Status)
            {
                case PrinterStatus.MaintenanceInProgress:
                    _printManager.EnterMaintenance();
                    _printManager.LeaveMaintenance();
                    break;

                case PrinterStatus.Maintenance:
                    _printManager.LeaveMaintenance();
                    break;
            }
        }

        /// <summary>
        /// Asks running maintenance and in-job maintenance to stop before recovery and decides
        /// whether RunSequence must wait. It works under the maintenance manager's creation lock so
        /// no new maintenance sequence starts meanwhile.
        /// </summary>
        private void CancelMaintenance()
        {
            lock (_maintenanceManager.SequenceCreationLock)
            {
                bool wasInMaintenance = _maintenanceManager.InMaintenance; //Need to copy value otherwise it can change
                _waitingOnMaintenanceCancel = false;

                if (wasInMaintenance)
                {
                    // While the flag is set, OnMaintenanceManagerPropertyChangedWork sets the
                    // event once InMaintenance turns false.
                    _waitingOnMaintenanceCancel = true;

                    _maintenanceCancelEvent.Reset();

                    switch (_printManager.Status)
                    {
                        case PrintManagerStatus.Preprint:
                        case PrintManagerStatus.PreprintEnd:
                        case PrintManagerStatus.MaintenancePrinting:
                        case PrintManagerStatus.InJobMaintenancePrinting:
                        case PrintManagerStatus.MovingMaterialOverlets:
                        case PrintManagerStatus.PollingOverlet:
                        case PrintManagerStatus.ParkingPartsPrinting:
                        case PrintManagerStatus.Error:
                            Logger.Log(LogLevel.Info, "Attempting to cancel the maintenance sequence");
                            string maintSeq = _maintenanceManager.CurrentMasterSequence;
                            int opIdx = _maintenanceManager.CurrentOperation?.Index ?? -1;
                            Logger.Log(LogLevel.Info, $"current maintenance sequence = {maintSeq}; operation index {opIdx}");

                            // The first argument tells maintenance whether the current error is
                            // restartable.
                            _maintenanceManager.Cancel(ErrorEvaluator.IsRestartable(CurrentErrorInProcessCode()),
                                false);
                            break;
                    }
                }

                if (IsActivePrinterState() && !_maintenanceManager.IsSystemInService)
                {
                    // WaitOne(0) polls the in-job timer event without blocking.
                    if (IsPrintingState() || IsWarningState || _inJobMaintenanceManager.InJobMaintenanceTimerExpired.WaitOne(0))
                    {
                        Logger.Log(LogLevel.Info, "Attempting to cancel the in-job maintenance sequence");
                        _inJobMaintenanceManager.Cancel(ErrorEvaluator.IsRestartable(CurrentErrorInProcessCode()),
                            false);
                    }

                    // Marks an error pending for any active, non-service printer state, even if no
                    // in-job cancel was sent.
                    _printManager.ErrorPending = true;
                }

                // Releases waiters at once when nothing was running, or when a maintenance service
                // without BIT is running; otherwise the event waits for InMaintenance to drop.
                if (!_waitingOnMaintenanceCancel ||
                    (_maintenanceManager.IsRunningMaintenanceService && !_maintenanceManager.IsBitRunning))
                {
                    // because if maintenance cancelling task already completed there is no need to wait anymore
                    _maintenanceCancelEvent.Set();
                }
            }
        }

        /// <summary>
        /// Harder stop used for fatal errors and cancel-all: it cancels with both flags false and
        /// empties maintenance's sequence stack. Unlike CancelMaintenance it does not set
        /// _waitingOnMaintenanceCancel.
        /// </summary>
        private void StopMaintenance()
        {
            _maintenanceCancelEvent.Reset();

            switch (_printManager.Status)
            {
                case PrintManagerStatus.Preprint:
                case PrintManagerStatus.PreprintEnd:
                case PrintManagerStatus.MaintenancePrinting:
                case PrintManagerStatus.InJobMaintenancePrinting:
                case PrintManagerStatus.Error:
                    Logger.Log(LogLevel.Info, "Attempting to Stop the maintenance sequence");
                    _maintenanceManager.Cancel(false, false);
                    _maintenanceManager.ClearSequenceStack();
                    break;
            }

            if (IsActivePrinterState() && !_maintenanceManager.IsSystemInService)
            {
                if (IsPrintingState() || IsWarningState || _inJobMaintenanceManager.InJobMaintenanceTimerExpired.WaitOne(0))
                {
                    Logger.Log(LogLevel.Info, "Attempting to stop the in-job maintenance sequence");
                    _inJobMaintenanceManager.Cancel(false, false);
                }
            }

            if (_maintenanceManager.IsRunningMaintenanceService && !_maintenanceManager.IsBitRunning)
            {
                // because if maintenance cancelling task already completed there is no need to wait anymore
                _maintenanceCancelEvent.Set();
            }
        }

        /// <summary>
        /// Looks the code up in the printer's table first, then in the internal alert list; returns
        /// null when neither has it or the lookup throws.
        /// </summary>
        private Error GetError(uint code)
        {
            try
            {
                if (!_printManager.Printer.ErrorTable.ContainsKey(code))
                    return CycloneErrorsAlerts.Errors.FirstOrDefault(i => i.Code == code);

                return _printManager.Printer.ErrorTable[code];
            }
            catch (Exception e)
            {
                Logger.Log(LogLevel.Error, "Missing error resource " + e.Message);
                return null;
            }
        }

        /// <summary>
        /// Logs only real changes.
        /// </summary>
        private void SetExpectedNextStatus(PrintManagerStatus status)
        {
            if (status == _expectedNextStatus) return;
            Logger.Log(LogLevel.Info, $"Set expected PrintManagerStatus to {status}");
            _expectedNextStatus = status;
        }

        /// <summary>
        /// Polls every 100 ms and returns silently after 10 seconds whether or not the printer
        /// connected.
        /// </summary>
        private void WaitForPrinterConnect()
        {
            DateTime end = DateTime.Now + PrinterConnectTimeout;
            while (!_printManager.Printer.IsConnected)
            {
                if (DateTime.Now > end) return;
                Thread.Sleep(100);
            }
        }

        private void OnNewPrimitiveActivated(object sender, NewPrimitiveActivatedEventArgs newPrimitiveActivatedEventArgs)
        {
            // We need this method here to decouple between the Error Manager and the OperationRunner
            // (to know the order of the operation sequence and some other stuff)
            NewPrimitiveActivated.RaiseEvent(this, newPrimitiveActivatedEventArgs);
        }

        private static string ToHex(uint value)
        {
            return UintToHexStringConverter.ToHex(value);
        }

        /// <summary>
        /// Matches by code under the transition lock; MainLoopBody calls it while already holding
        /// the same lock.
        /// </summary>
        private bool ErrorQueueContains(uint code)
        {
            lock (_errorTransitionLock)
            {
                for (int i = 0; i < _errors.Count(); i++)
                {
                    if (_errors.ElementAt(i)?.Code == code) return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Cancels the loop token and drops the event and printer-status subscriptions taken when
        /// handling is on, then unsubscribes and disposes any current runner. The loops test the
        /// token only between waits.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_cancellationTokenSource != null)
                {
                    _cancellationTokenSource.Cancel();
                    _cancellationTokenSource.Dispose();
                    _cancellationTokenSource = null;
                }
                
                if (_handleErrors)
                {
                    _operationFactory.MaintenanceConfigurationUpdated -= OnMaintenanceConfigurationChanged;
                    _printManager.PropertyChanged -= OnPrintManagerPropertyChanged;
                    _printManager.PrintJobReceived -= OnPrintJobReceived;
                    _maintenanceManager.PropertyChanged -= OnMaintenanceManagerPropertyChanged;
                    _printManager.Printer.RemoveFromPrinterStatusClients(this);
                }

                if (_currentOperationRunner != null)
                {
                    Logger.Log(LogLevel.Debug, "Unsubscribe from _currentOperationRunner with SequenceName = " + _currentOperationRunner?.CurrentSequenceName);
                    UnSubscribeFromOperationRunner(_currentOperationRunner);
                    _currentOperationRunner?.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        public IAlert[] GetCurrentAlerts { get { return _alertManager.CurrentAlerts; } }

        /// <summary>
        /// Clears only warning, installation, restartable and not-restartable codes; other classes
        /// are ignored.
        /// </summary>
        public void ClearWarningAlert(uint code)
        {
            if (ErrorEvaluator.IsWarning(code) || ErrorEvaluator.IsInstallation(code) || ErrorEvaluator.IsRestartable(code) || ErrorEvaluator.IsNotRestartable(code))
                _alertManager.ClearAlert(code, source: ClearSource.Warning);
        }

        /// <summary>
        /// Example: x = 0xFFFFFFF0 and y = 0x10 differ by 0xFFFFFFE0, more than half the range, so
        /// y counts as later. When the difference is exactly 0x80000000, the smaller value is
        /// returned.
        /// </summary>
        private static uint MaxUIntTimestamp(uint x, uint y)
        {
            // Timestamps wrap around: the later one is the one ahead by less than half of the range
            if (x > y)
                return (x - y > 0x7FFFFFFFu) ? y : x;

            return (y - x > 0x7FFFFFFFu) ? x : y;
        }

        /// <summary>
        /// Folds the pairwise rule over the array; null returns 0, and the only caller passes a
        /// non-empty array.
        /// </summary>
        private static uint MaxUIntTimestamp(uint[] timestamps)
        {
            if (timestamps == null) return 0;
            if (timestamps.Length == 1) return timestamps[0];

            uint maxTimestamp = timestamps[0];
            for (int i = 1; i < timestamps.Length; i++)
            {
                maxTimestamp = MaxUIntTimestamp(maxTimestamp, timestamps[i]);
            }
            return maxTimestamp;
        }

        #region error loops

        /// <summary>
        /// Batches waiting firmware errors, waits for a printer status update newer than the latest
        /// timestamp in the batch, then forwards the batch to MainLoop or, during an upgrade with
        /// the printer in Error, drops it and enters fatal error state.
        /// </summary>
        private async void WaitingFwErrorsLoop()
        {
            while (_cancellationTokenSource != null && !_cancellationTokenSource.IsCancellationRequested)
            {
                bool isErrorDuringUpgrade = false;
                var tempWaitingQueue = new PriorityQueue<ErrorData>();

                // Everything waiting is moved into a local batch; errors arriving during the wait
                // stay in the shared queue, and their wake-up makes the next WaitOne return at
                // once.
                while (_newFwErrorWaitingQueue.Any())
                {
                    tempWaitingQueue.Enqueue(_newFwErrorWaitingQueue.Dequeue());
                }

                if (tempWaitingQueue.Any())
                {
                    uint maxFwErrorTimeStamp;
                    bool isFwTimeStampSupported;
                    // Only errors that carry a firmware timestamp are compared; if none do, the
                    // wait accepts any qualifying update.
                    uint[] fwErrorsTimestamps = tempWaitingQueue.ToList()
                        .Where(error => error.IsFwTimeStampSupported)
                        .Select(error => error.FwTimeStamp)
                        .ToArray();

                    if (fwErrorsTimestamps.Any())
                    {
                        maxFwErrorTimeStamp = MaxUIntTimestamp(fwErrorsTimestamps);
                        isFwTimeStampSupported = true;
                    }
                    else
                    {
                        maxFwErrorTimeStamp = 0;
                        isFwTimeStampSupported = false;
                    }

                    try
                    {
                        isErrorDuringUpgrade = await Task.Run(() => WaitForPrinterStatusUpdate(maxFwErrorTimeStamp, isFwTimeStampSupported),
                            _cancellationTokenSource.Token);
                    }
                    catch (TaskCanceledException)
                    {
                    }
                }

                if (isErrorDuringUpgrade)
                {
                    tempWaitingQueue.Clear();
                    Logger.Log(LogLevel.Info, ">>> Received FW error(s) and PrinterState = Error during Upgrade. Don't run error recoveries. Set Error State...");
                    // The flag keeps a run of upgrade-time batches from entering the error state
                    // more than once.
                    if (!_isCurrentFatalError)
                    {
                        _isCurrentFatalError = true;
                        Task.Run(() =>
                        {
                            SetErrorState(fatal: true);
                        });
                    }
                }
                else
                {
                    bool isNewErrorAdded = false;
                    while (tempWaitingQueue.Any())
                    {
                        _newErrorQueue.Enqueue(tempWaitingQueue.Dequeue());
                        isNewErrorAdded = true;
                    }

                    if (isNewErrorAdded) _newErrorWakeup.Set();
                }

                Logger.Log(LogLevel.Info, ">>> Wait for new FW errors...");
                _newFwErrorWaitingWakeup.WaitOne();
            }
        }

        /// <summary>
        /// Drains _newErrorQueue in order and sleeps until the next wake-up; a wake-up set while
        /// draining stays set, so nothing is missed.
        /// </summary>
        private void MainLoop()
        {
            while (_cancellationTokenSource != null && !_cancellationTokenSource.IsCancellationRequested)
            {
                while (_newErrorQueue.Any())
                {
                    ErrorData item = _newErrorQueue.Dequeue();
                    if (item != null) MainLoopBody(item);
                }

                _newErrorWakeup.WaitOne();
            }
        }

        /// <summary>
        /// Filters each error and records it: it drops repeats, errors during upgrade and errors
        /// inside the back-to-back interval, and in Service it only alerts. It then settles the
        /// state to resume to, stores a run record, publishes the alert, queues the error and runs
        /// the processor unless already in Error.
        /// </summary>
        private void MainLoopBody(ErrorData item)
        {
            if (ErrorEvaluator.IsFirmwareError(item.Code))
            {
                RunError repeatedError;
                lock (_runErrors.Lock)
                {
                    // A firmware report repeats when it has the same code and throw count as a
                    // stored record; records stored with -1 never match. With a record of throw 3,
                    // a new throw 3 is ignored and throw 4 proceeds.
                    repeatedError = _runErrors.FirstOrDefault(i => i.Code == item.Code && i.ThrowCount == item.TimesThrown && i.ThrowCount != -1);
                }

                if (repeatedError != null)
                {
                    if (_logRepeatErrors) Logger.Log(LogLevel.Info, "Error " + ToHex(item.Code) + " is a repeat. Error will be ignored");
                    return;
                }
            }

            string errorType = "Unknown";
            // Later tests overwrite earlier ones, so a fatal classification wins over the other
            // labels.
            if (ErrorEvaluator.IsRestartable(item.Code)) errorType = "Restartable Error";
            if (ErrorEvaluator.IsNotRestartable(item.Code)) errorType = "Not-Restartable Error";
            if (ErrorEvaluator.IsFatal(item.Code)) errorType = "Fatal Error";

            Error error = GetError(item.Code);
            string extraInfo = item.ExtraInfo ?? "no";
            if (error != null)
            {
                Logger.Log(LogLevel.Debug, $"{errorType} Detected: {error} "
                                           + $"File: {item.File} "
                                           + $"Function: {item.Function} "
                                           + $"Line: {item.Line} "
                                           + $"ExtraInfo: {extraInfo} "
                                           + $"FwTimeStamp: {item.FwTimeStamp}TimeStamp: {item.TimeStampString}");
            }
            else Logger.Log(LogLevel.Debug, "Unknown " + errorType + " Detected: Code: " + ToHex(item.Code));

            Common.UniLogger.Logging.UnifiedLogger.Log(error != null
                ? $"{errorType} Detected: {error}\t" + $"[ExtraInfo: {extraInfo}\t" + $"TimeStamp: {item.TimeStampString}]"
                : "Unknown " + errorType + " Detected: Code: " + ToHex(item.Code));

            // While the firmware is upgrading or its image does not match, no recovery runs unless
            // the firmware machine type is 0.
            if ((_printManager.Status == PrintManagerStatus.UpgradeFw || State == ApplicationState.UpgradeFw || !_printManager.Printer.IsFwImageMatch)
                && Convert.ToInt32(_printManager.Printer.Version.MachineTypeFw) != 0)
            {
                Logger.Log(LogLevel.Info, $"prevent to run error recovery,PrintManagerStatus = {PrintManagerStatus.UpgradeFw}, ApplicationState= {ApplicationState.UpgradeFw} ");
                return;
            }

            // Replaced code for the UI; only certain waste-container codes on one machine type
            // change.
            uint pumpedCode = PumpErrorCode(item.Code);

            if (State == ApplicationState.Service)
            {
                Logger.Log(LogLevel.Warning, $"Service state is running. No error handlers will be run. Error: {GetError(item.Code)}");
                PublishAlert(pumpedCode);
                return;
            }

            RunError backToBackError;
            lock (_runErrors.Lock)
            {
                // The interval test is on signed time, so a report timestamped before the record
                // also falls inside it. A record at 10:00:00.200 and a report at 10:00:00.900 are
                // 0.7 s apart and the report is dropped.
                backToBackError = _runErrors.FirstOrDefault(i => i.Code == item.Code
                                                                 && item.TimeStamp - i.TimeStamp < BackToBackErrorMinInterval
                                                                 && !i.InProcess && !i.WasHandled);
            }

            if (backToBackError != null)
            {
                Logger.Log(LogLevel.Debug, $"Error {ToHex(item.Code)} repeated inside the BackToBackErrorMinInterval time period " +
                                           $"(noted encounter {backToBackError.TimeStampString}-{backToBackError.EndTimeString}). Error will be ignored");
                return;
            }

            ApplicationState state = _stateMachine.State;
            PrinterStatus printerStatus = _printManager.Printer?.Status ?? PrinterStatus.PrinterDetached;
            string seqToResume = _maintenanceManager.CurrentMasterSequence;
            RunError recentError;
            lock (_errorTransitionLock)
            {
                recentError = RecentErrorInProcess();
            }

            // A new error during recovery takes over the recent error's state, printer status and
            // resume sequence, so a later resume goes back to where the first error struck.
            if (recentError != null)
            {
                state = recentError.ApplicationState;
                printerStatus = recentError.PrinterStatus;
                seqToResume = recentError.SequenceToResume;
                Logger.Log(LogLevel.Info, $"Error inherits from recent error in process: Error: {GetError(item.Code)}" +
                                          $"; ApplicationState = {state}" +
                                          $"; PrintManagerStatus = {_printManager.Status}" +
                                          $"; PrinterStatus = {printerStatus}" +
                                          $"; seq2Resume = {seqToResume};");

                // A new error that does not outrank the recent one is only recorded, apart from
                // the two alert cases below, and never queued.
                if (!IsHigherPriority(recentError.Code, item.Code))
                {
                    Logger.Log(LogLevel.Info, "Error inherits from recent error in process: skip processing");
                    AddRunError(item.Code, item.TimesThrown, item.TimeStamp, state, printerStatus, seqToResume);

                    if (ErrorEvaluator.IsCycloneError(item.Code) && ErrorEvaluator.IsCycloneError(recentError.Code)
                        && _materialManager.IsCartridgeError(item.Code) && _materialManager.IsCartridgeError(recentError.Code))
                    {
                        PublishAlert(item.Code);
                        if (_alertManager.SetAlertPopupable(item.Code, true))
                        {
                            Logger.Log(LogLevel.Info, $"Add Cartridge new Popupable Alert = {item.Code}");
                        }
                    }

                    if (ErrorEvaluator.IsCycloneError(item.Code) && ErrorEvaluator.IsCycloneError(recentError.Code)
                        && ErrorEvaluator.IsHwMismatchError(recentError.Code))
                    {
                        PublishAlert(item.Code);
                    }

                    return;
                }
            }
            else
            {
                // With no error in process but the state machine already in an error state, the
                // state to resume to is rebuilt from the print manager. Example: print manager in
                // Preprint gives Warmup.
                switch (state)
                {
                    case ApplicationState.Error:
                    case ApplicationState.ErrorHandler:
                    case ApplicationState.ErrorRecovery:
                        ApplicationState originalState = state;
                        if (_printManager.Status == PrintManagerStatus.InJobMaintenancePrinting)
                        {
                            if (_printManager.Printer != null && _printManager.Printer.Status == PrinterStatus.PrintedOut)
                                state = ApplicationState.Maintenance;
                            else
                                state = ApplicationState.InJobMaintenance;
                        }
                        else if (_printManager.Status == PrintManagerStatus.Preprint)
                        {
                            state = ApplicationState.Warmup;
                        }
                        else if (IsActivePrinterState() && !_maintenanceManager.IsSystemInService)
                        {
                            if (_systemDirector.CurrentState == TelnedexSolvatoStateId.MaintPostprint)
                                state = ApplicationState.PostPrint;
                            else
                                state = _printManager.LastPrintedTravelId <= 0 ? ApplicationState.PrePrint : ApplicationState.Printing;
                        }
                        else if (originalState == ApplicationState.ErrorRecovery && _printManager.Status == PrintManagerStatus.MaintenancePrinting)
                        {
                            state = ApplicationState.Maintenance;
                            Logger.Log(LogLevel.Info, $"Error {GetError(item.Code)} was received while SeqToResume = {seqToResume}");
                        }
                        else
                        {
                            state = ApplicationState.InIdle;
                        }

                        Logger.Log(LogLevel.Info, $"Error {GetError(item.Code)} was received while ApplicationState = {originalState} - changed to ApplicationState = {state}");
                        break;
                }
            }

            AddRunError(item.Code, item.TimesThrown, item.TimeStamp, state, printerStatus, seqToResume);
            PublishAlert(pumpedCode);

            if (_handleErrors)
            {
                lock (_errorTransitionLock)
                {
                    // The stored RunError is queued only when its code is not already queued; it
                    // is the same object as in _runErrors, so flags set during recovery show in
                    // both.
                    if (!ErrorQueueContains(item.Code))
                    {
                        RunError runError = GetRunError(item.Code);
                        if (runError != null)
                        {
                            _errors.Enqueue(runError);
                        }
                    }
                    else
                    {
                        Logger.Log(LogLevel.Info, errorType + " " + ToHex(item.Code) + " is already queued or is being processed");
                    }
                }
            }
            else
            {
                ResetRestartablePrinterError(item.Code);
            }

            // In Error state the error stays queued and no processing starts.
            if (_stateMachine.State == ApplicationState.Error)
            {
                return;
            }

            if (_handleErrors)
            {
                RunErrorProcessor();
            }
        }

        #endregion

        #region prompt handling

        /// <summary>
        /// Relays the runner's prompt with this manager as sender and a fresh argument object.
        /// </summary>
        private void OnPromptUser(object sender, PromptUserEventArgs e)
        {
            PromptUser.RaiseEvent(this, new PromptUserEventArgs(e.PromptName, e.UserAction, e.Parameter));
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// A new job drops expired records, queued errors that do not outrank the recent one, and
        /// every in-process error.
        /// </summary>
        private void OnPrintJobReceived(object sender, EventArgs e)
        {
            ClearErrorState(null);
        }

        /// <summary>
        /// Ignored while an error is in process, so the list does not change under a running
        /// recovery; a change skipped here is not picked up until the next change event.
        /// </summary>
        private void OnMaintenanceConfigurationChanged(object o, EventArgs e)
        {
            if (IsProcessingError) return;

            lock (_errorRecoverySequencesLock)
            {
                _errorRecoverySequences = _operationFactory.ErrorRecoveryList.ToList();
            }
        }

        /// <summary>
        /// Created only when errors are handled; one queue, named after this type.
        /// </summary>
        private readonly ManagerExecuter _managerExecuter;
        private readonly string _registeredClassName;

        /// <summary>
        /// The work runs through the state changer's Dispatch instead of on the raising thread.
        /// </summary>
        private void OnPrintManagerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            _stateChanger.Dispatch(OnPrintManagerPropertyChangedWork, sender, e);
        }

        /// <summary>
        /// Runs on a worker when the print manager reports Error or Warning with no current error.
        /// It waits up to 10 s for one to appear, and if none does and the state is not Error, it
        /// raises an internal error code that goes through the normal pipeline.
        /// </summary>
        private void TreatNoErrorInProcessCase()
        {
            Logger.Log(LogLevel.Info, $">>> Wait for 'Error In Process' arriving with a timeout of {WaitForErrorInProcessArrivingTimeout.TotalSeconds} seconds.");
            if (_errorInProcessArrived.WaitOne(WaitForErrorInProcessArrivingTimeout))
            {
                Logger.Log(LogLevel.Info, $">>> Stop waiting. New 'Error In Process' arrived! Error = {ToHex(CurrentErrorInProcessCode())} ({CurrentErrorInProcessCode()}), isThisFwError = {ErrorEvaluator.IsFirmwareError(CurrentErrorInProcessCode())}");
                return;
            }
            if (IsProcessingError)
            {
                Logger.Log(LogLevel.Error, $">>> ERROR - '_errorInProcessArrived' event was not signaled when new 'Error In Process' already arrived: {ToHex(CurrentErrorInProcessCode())} ({CurrentErrorInProcessCode()}), isThisFwError = {ErrorEvaluator.IsFirmwareError(CurrentErrorInProcessCode())}");
                return;
            }

            Logger.Log(LogLevel.Error, $">>> No 'Error In Process' arrived after a timeout of {WaitForErrorInProcessArrivingTimeout.TotalSeconds} seconds.");

            if (_stateMachine.State == ApplicationState.Error)
            {
                Logger.Log(LogLevel.Info, ">>> ApplicationState = Error, ignore..");
                return;
            }

            if (_printManager.Status == PrintManagerStatus.Error)
            {
                Logger.Log(LogLevel.Warning, ">>> Received Error status with no error to process. Cancelling job");
                RaiseErrorEvent(CycloneErrorsAlerts.ErrorStatusWithNoError.Code);
            }
            else if (_printManager.Status == PrintManagerStatus.Warning)
            {
                Logger.Log(LogLevel.Warning, ">>> Received Warning status with no error to process. Cancelling job");
                RaiseErrorEvent(CycloneErrorsAlerts.ErrorStatusWithNoError.Code);
            }
        }

        /// <summary>
        /// Reacts to print manager status changes. With no error in process it clears alerts or
        /// starts the no-error watchdog. With an error in process it compares the new status with
        /// _expectedNextStatus to start handling, run the loaded sequence, enter maintenance, or
        /// abandon the start.
        /// </summary>
        private void OnPrintManagerPropertyChangedWork(object sender, EventArgs e)
        {
            Logger.Log(LogLevel.Debug, "*** PropertyChanged; e.PropertyName = " + (e as PropertyChangedEventArgs)?.PropertyName);
            if ((e as PropertyChangedEventArgs)?.PropertyName == nameof(IPrintManager.Status)
                && _printManager.Status != PrintManagerStatus.Error)
                Logger.Log(LogLevel.Debug, $"PropertyChanged; Received PrintManagerStatus = {_printManager.Status}");

            if (!IsProcessingError)
            {
                if ((e as PropertyChangedEventArgs)?.PropertyName == nameof(IPrintManager.Status))
                {
                    // Reaching Idle or MaintenancePrinting with no error in process clears every
                    // alert.
                    if (_printManager.Status == PrintManagerStatus.Idle ||
                        _printManager.Status == PrintManagerStatus.MaintenancePrinting)
                        _alertManager.ClearAllAlerts(source: ClearSource.PrinterIdle);

                    if (_stateMachine.State == ApplicationState.Error)
                    {
                        Logger.Log(LogLevel.Info, ">>> No 'Error In Process' exists, but ApplicationState = Error => ignore..");
                        return;
                    }

                    if (_stateMachine.State == ApplicationState.Service)
                    {
                        return;
                    }

                    if (_printManager.Status == PrintManagerStatus.Error || _printManager.Status == PrintManagerStatus.Warning)
                        Task.Run(() => TreatNoErrorInProcessCase());
                }
            }
            else
            {
                string propertyName = (e as PropertyChangedEventArgs)?.PropertyName;
                switch (propertyName)
                {
                    case nameof(IPrintManager.Status):
                        switch (_printManager.Status)
                        {
                            case PrintManagerStatus.Error:
                            case PrintManagerStatus.Warning:
                                // The awaited Error or Warning arrived for a firmware error, so
                                // the printer-side handling starts; after Warning the flow next
                                // waits for InJobMaintenancePrinting.
                                if (ErrorEvaluator.IsFirmwareError(CurrentErrorInProcessCode())
                                    && _printManager.Status == _expectedNextStatus)
                                {
                                    string level = _printManager.Status == PrintManagerStatus.Warning ? "Warning" : "Error";
                                    Logger.Log(LogLevel.Info, "Received state transition to " + level + " from firmware.");
                                    if (_printManager.Status == PrintManagerStatus.Warning)
                                    {
                                        SetExpectedNextStatus(PrintManagerStatus.InJobMaintenancePrinting);
                                    }
                                    PrepareToHandleError(stateTransition: true, isTopLevelSequence: !_sequenceStack.Any());
                                }
                                else if (ErrorEvaluator.IsFirmwareError(CurrentErrorInProcessCode())
                                         && _printManager.Status == PrintManagerStatus.Error
                                         && _expectedNextStatus == PrintManagerStatus.Warning)
                                {
                                    Logger.Log(LogLevel.Info,
                                        $"PrintManagerStatus changed to {_printManager.Status} instead of expected {_expectedNextStatus}. " +
                                        $"Probably higher FW error is waiting to enter.");
                                    _stateMachine.ResetErrorCancelInProcessIndicator();
                                    Logger.Log(LogLevel.Info, "Setting _readyToRunSequenceEvent since current error recovery cannot be started");
                                    _readyToRunSequenceEvent.Set();
                                }
                                else if (ErrorEvaluator.IsCycloneError(CurrentErrorInProcessCode())
                                         && _printManager.Status == PrintManagerStatus.Error
                                         && _expectedNextStatus == PrintManagerStatus.InJobMaintenancePrinting)
                                {
                                    Logger.Log(LogLevel.Info,
                                        $"PrintManagerStatus changed to {_printManager.Status} instead of expected {_expectedNextStatus}. " +
                                        $"Probably higher FW error is waiting to enter.");
                                    _stateMachine.ResetErrorCancelInProcessIndicator();
                                    Logger.Log(LogLevel.Info, "Setting _readyToRunSequenceEvent since current error recovery cannot be started");
                                    _readyToRunSequenceEvent.Set();
                                }
                                else
                                {
                                    string level = _printManager.Status == PrintManagerStatus.Warning ? "Warning" : "Error";
                                    Logger.Log(LogLevel.Info, ">>> Received state transition to " + level + " from firmware. But still there is no error processed. Just leave...");
                                }
                                break;

                            case PrintManagerStatus.MaintenancePrinting:
                            case PrintManagerStatus.InJobMaintenancePrinting:
                                // The awaited maintenance status releases the loaded sequence. It
                                // runs top-level when no parent is stacked, or always for
                                // MaintenancePrinting.
                                if (_printManager.Status == _expectedNextStatus)
                                {
                                    string type = (_printManager.Status == PrintManagerStatus.MaintenancePrinting) ? "Maintenance" : "In-Job Maintenance";
                                    Logger.Log(LogLevel.Info, "Received PrintManagerStatus transition to " + type + ". Releasing sequence to run");
                                    RunSequence(isTopLevelSequence: !_sequenceStack.Any() || _printManager.Status == PrintManagerStatus.MaintenancePrinting);
                                }
                                else
                                {
                                    PrepareToHandleError(stateTransition: false, isTopLevelSequence: !_sequenceStack.Any());
                                }
                                break;

                            case PrintManagerStatus.PreprintEnd:
                                // After PreprintEnd the firmware is asked to enter maintenance,
                                // and MaintenancePrinting then releases the sequence.
                                if (_printManager.Status == _expectedNextStatus)
                                {
                                    SetExpectedNextStatus(PrintManagerStatus.MaintenancePrinting);
                                    Logger.Log(LogLevel.Info, "Setting printer to Maintenance state");
                                    _printManager.Printer.EnterMaintenanceState();
                                }
                                else if (_currentOperationRunner != null &&
                                    State != ApplicationState.ErrorHandler)
                                {
                                    PrepareToHandleError(stateTransition: false, isTopLevelSequence: !_sequenceStack.Any());
                                }
                                Logger.Log(LogLevel.Debug, "PrepareToHandle is suspended and waiting for PrintManagerStatus change 8");
                                break;

                            default:
                                if (_printManager.Status == PrintManagerStatus.Warning || _printManager.Status == PrintManagerStatus.Error)
                                {
                                    PrepareToHandleError(stateTransition: false, isTopLevelSequence: !_sequenceStack.Any());
                                }
                                Logger.Log(LogLevel.Debug, "PrepareToHandle is suspended and waiting for PrintManagerStatus change 9");
                                break;
                        }
                        break;
                }
            }
        }

        private void OnMaintenanceManagerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnMaintenanceManagerPropertyChangedWork(sender, e);
        }

        /// <summary>
        /// Handles two maintenance manager properties: the user-cancel reset clears that alert and
        /// then the cancelled-by-user flag, and InMaintenance turning false releases a pending
        /// maintenance-cancel wait.
        /// </summary>
        private void OnMaintenanceManagerPropertyChangedWork(object sender, EventArgs e)
        {
            Logger.Log(LogLevel.Debug, "*** PropertyChanged; e.PropertyName = " + (e as PropertyChangedEventArgs)?.PropertyName);
            switch ((e as PropertyChangedEventArgs)?.PropertyName)
            {
                // When the user cancels a GUI sequence, the alert is cleared first and only then the cancelled-by-user flag is reset
                case nameof(IMaintenanceManager.ResetSequenceCancelledByUserError):
                    uint resetSequenceCode = CycloneErrorsAlerts.SequenceCancelledError.Code;

                    var activeCancelledAlerts = _alertManager.CurrentAlerts.Where(i => i.Code == resetSequenceCode);
                    foreach (var alert in activeCancelledAlerts)
                    {
                        _alertManager.ClearAlert(alert.Code, source: ClearSource.Warning);

                        Logger.Log(LogLevel.Info, $"Resetting SequenceCancelledByUserAlert in cyclone; {GetError(resetSequenceCode)}");
                    }

                    _maintenanceManager.CancelledByUser = false;

                    break;

                case nameof(IMaintenanceManager.InMaintenance):
                    // Releases RunSequence's wait only when an error is in process, maintenance
                    // has stopped and CancelMaintenance asked for the stop.
                    if (IsProcessingError && !_maintenanceManager.InMaintenance && _waitingOnMaintenanceCancel)
                    {
                        Logger.Log(LogLevel.Info, "Maintenance operation cancel received.");
                        _waitingOnMaintenanceCancel = false;
                        _maintenanceCancelEvent.Set(); //Allow workflow to continue
                    }
                    break;
            }
        }

        private void OnOperationStatusChanged(
            object sender, EventArgs e)
        {
            _stateChanger.Dispatch(OnOperationStatusChangedWork, sender, e);
        }

        /// <summary>
        /// On OperationComplete it finds the runner by sequence name, either the current one or one
        /// in the retired list, and ignores other names. With a parent on the stack it pops back to
        /// the parent; at top level an uncancelled completion ends the recovery.
        /// </summary>
        private void OnOperationStatusChangedWork(
            object sender, EventArgs e)
        {
            if ((e as OperationStatusChangedEventArgs)?.NewOperationStatus == OperationStatus.OperationComplete)
            {
                string currentSequenceName;

                currentSequenceName = ((OperationStatusChangedEventArgs)e).Parameter as string;
                // A null parameter means the event did not carry a sequence name, and the
                // completion is ignored.
                if (currentSequenceName == null) //important to see if we got a null value or the sequence name. We cannot use: string.IsNullOrEmpty(operationRunnerName) for that phenomena since we also need the square brackets
                {
                    Logger.Log(LogLevel.Error, "Passed wrong operationRunner.CurrentSequenceName - not a string.");
                    return;
                }

                IOperationRunner opRunner;
                lock (_listOfOperationRunnersWaitingToBeDeleted)
                {
                    if (_currentOperationRunner == null)
                    {
                        if (!_listOfOperationRunnersWaitingToBeDeleted.Any(o => o.CurrentSequenceName.Equals(currentSequenceName)))
                        {
                            Logger.Log(LogLevel.Debug, "OperationComplete for sequence: " + currentSequenceName + ", but _currentOperationRunner = null and there is no this sequence in \"waiting for deletion\" list. Ignore...");
                            return;
                        }

                        opRunner = _listOfOperationRunnersWaitingToBeDeleted.FirstOrDefault(o => o.CurrentSequenceName.Equals(currentSequenceName));
                    }
                    else
                    {
                        if (!currentSequenceName.Equals(_currentOperationRunner.CurrentSequenceName))
                        {
                            if (!_listOfOperationRunnersWaitingToBeDeleted.Any(o => o.CurrentSequenceName.Equals(currentSequenceName)))
                            {
                                Logger.Log(LogLevel.Debug, $"OperationComplete for sequence: " + currentSequenceName +
                                                           ", but it is not _currentOperationRunner.CurrentSequenceName (" +
                                                           _currentOperationRunner.CurrentSequenceName + "). Ignore...");
                                return;
                            }

                            opRunner = _listOfOperationRunnersWaitingToBeDeleted.FirstOrDefault(o => o.CurrentSequenceName.Equals(currentSequenceName));
                        }
                        else
                        {
                            opRunner = _currentOperationRunner;
                        }
                    }
                }

                if (opRunner == null)
                {
                    Logger.Log(LogLevel.Error, "OperationComplete for sequence: " + currentSequenceName + ", but its operation runner is 'null'. Ignore...");
                    return;
                }

                bool cancelledByUser = opRunner.CancelledByUser;
                bool cancelledByError = opRunner.CancelledByError;
                bool cancelledByWarning = opRunner.CancelledByWarning;

                if (cancelledByError) 
                {
                    if (cancelledByWarning)
                        Logger.Log(LogLevel.Info, "cancelledByError (which is Warning) on seq. " + opRunner.CurrentSequenceName);
                    else
                        Logger.Log(LogLevel.Info, "cancelledByError on seq. " + opRunner.CurrentSequenceName);
                }
                    
                Logger.Log(LogLevel.Debug, $"OperationComplete for _currentOperationRunner.CurrentSequenceName: {opRunner.CurrentSequenceName}, cancelledByUser: {cancelledByUser}, cancelledByError: {cancelledByError}");

                // The finished child is retired and its parent becomes current again. The parent
                // continues if the child ended normally, otherwise it is cancelled too, passing
                // the warning flag on, so a cancel climbs one level per completion.
                if (_sequenceStack.Any())
                {
                    lock (_listOfOperationRunnersWaitingToBeDeleted)
                    {
                        _listOfOperationRunnersWaitingToBeDeleted.Add(opRunner);
                        lock (_sequenceStack)
                        {
                            var mem = _sequenceStack.Pop();
                            _currentOperationRunner = mem.Item1;
                            opRunner = _currentOperationRunner;
                        }
                    }

                    if (!cancelledByUser && !cancelledByError && opRunner != null)
                    {
                        Logger.Log(LogLevel.Info, "Reloaded embedded sequence " + opRunner.CurrentSequenceName + " from sequence stack");
                        (opRunner.CurrentOperation as IEmbeddedSequenceContinue)?.Continue();
                    }
                    else
                    {
                        Logger.Log(LogLevel.Info, "Cancelling sequence " + opRunner?.CurrentSequenceName);
                        opRunner?.Cancel(false, false, false, false, cancelledByWarning: cancelledByWarning);
                        (opRunner?.CurrentOperation as IEmbeddedSequenceContinue)?.Continue();
                    }
                }
                else if (!cancelledByError)
                {
                    Logger.Log(LogLevel.Info, "Operation completed; error recovery finished");
                    EndErrorRecovery();
                }
            }
        }

        private void OnOperationCancelled(object sender, EventArgs e)
        {
            _stateChanger.Dispatch(OnOperationCancelledWork, sender, e);
        }

        /// <summary>
        /// Acts only on a cancel of the current runner. A user cancel retires it and runs the
        /// default actions; an error cancel retires it, ends recovery through the JobCancelled path
        /// when the cancel came from a warning, and always sets the ready event.
        /// </summary>
        private void OnOperationCancelledWork(object sender, EventArgs e)
        {
            if((e as SequenceCancelledEventArgs)?.SequenceName == null)
            {
                Logger.Log(LogLevel.Error, "Passed wrong _currentOperationRunner.CurrentSequenceName - not a string.");
                return;
            }

            if (_currentOperationRunner == null)
            {
                Logger.Log(LogLevel.Debug, "OperationCancelled for sequence: " + ((SequenceCancelledEventArgs)e).SequenceName +
                                            ", but _currentOperationRunner is already deleted (=null). Ignore...");
                return;
            }

            if (!((SequenceCancelledEventArgs)e).SequenceName.Equals(_currentOperationRunner.CurrentSequenceName))
            {
                Logger.Log(LogLevel.Debug, $"OperationCancelled for sequence: {((SequenceCancelledEventArgs)e).SequenceName}, but it is not _currentOperationRunner.CurrentSequenceName ({_currentOperationRunner.CurrentSequenceName}). Ignore...");
                return;
            }

            Logger.Log(LogLevel.Debug, "OperationCancelled for _currentOperationRunner.CurrentSequenceName: " + _currentOperationRunner.CurrentSequenceName);

            bool cancelledByUser = _currentOperationRunner.CancelledByUser;
            bool cancelledByError = _currentOperationRunner.CancelledByError;
            bool cancelledByWarning = _currentOperationRunner.CancelledByWarning;

            if (cancelledByUser)
            {
                Logger.Log(LogLevel.Warning, "Operation was cancelledByUser");

                lock (_listOfOperationRunnersWaitingToBeDeleted)
                {
                    AddToWaitingListToBeDeleted(_currentOperationRunner);
                    _currentOperationRunner = null;
                }

                RunDefaultActions();
            }
            else if (cancelledByError)
            {
                if (cancelledByWarning)
                    Logger.Log(LogLevel.Warning, "Operation was cancelledByError and cancelledByWarning");
                else
                    Logger.Log(LogLevel.Warning, "Operation was cancelledByError");

                Logger.Log(LogLevel.Info, "Setting _readyToRunSequenceEvent after sequence " + _currentOperationRunner?.CurrentSequenceName + " was cancelled by error");

                lock (_listOfOperationRunnersWaitingToBeDeleted)
                {
                    AddToWaitingListToBeDeleted(_currentOperationRunner);
                    _currentOperationRunner = null;
                }

                if (cancelledByWarning)
                {
                    Logger.Log(LogLevel.Info, "Error recovery cancelled by Warning. Run default END of error recovery depending on TerminationMode = " + Enum.GetName(typeof(Common.Services.ErrorTerminationDefaultMode), _terminationMode) + "...");
                    // A None mode becomes JobCancelled so that EndErrorRecovery clears the error
                    // state and Resume goes to idle or service.
                    if (_terminationMode == Common.Services.ErrorTerminationDefaultMode.None) _terminationMode = Common.Services.ErrorTerminationDefaultMode.JobCancelled; //Need to clear error state in cyclone for Reboot / Pause/Cancel-EndErrorRecovery()
                    EndErrorRecovery();
                }

                Logger.Log(LogLevel.Info, "Setting _readyToRunSequenceEvent after error recovery was cancelled by " + (cancelledByWarning ? "warning":"error"));
                _readyToRunSequenceEvent.Set();
            }
        }

        /// <summary>
        /// Null is ignored, and a runner whose sequence name is already listed is not added twice.
        /// </summary>
        private void AddToWaitingListToBeDeleted(IOperationRunner operationRunner)
        {
            if (operationRunner == null) return;

            lock (_listOfOperationRunnersWaitingToBeDeleted)
            {
                if (!_listOfOperationRunnersWaitingToBeDeleted.Any(o => o.CurrentSequenceName.Equals(operationRunner.CurrentSequenceName)))
                    _listOfOperationRunnersWaitingToBeDeleted.Add(operationRunner);
            }
        }

        private void OnOperationRunnerEnded(object sender, EventArgs e)
        {
            _stateChanger.Dispatch(OnOperationRunnerEndedWork, sender, e);
        }

        /// <summary>
        /// When the current runner reaches a PromptUser operation at a new index, the stored
        /// response goes back to None so an earlier answer is not taken for this prompt; a prompt
        /// at the same index keeps it.
        /// </summary>
        private void OnOperationRunnerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(_currentOperationRunner.CurrentOperation))
            {
                if (CurrentOperation?.Primitive == OperationPrimitive.PromptUser &&
                    _lastUserPromptIndex != CurrentOperation?.Index)
                {
                    _lastUserPromptIndex = CurrentOperation?.Index ?? -1;
                    LastUserRecoveryResponseSincePrompt = UserResponse.None;
                }
            }
        }

        /// <summary>
        /// Disposes every retired runner with the ended sequence name, after unsubscribing it, and
        /// then removes those entries from the list.
        /// </summary>
        private void OnOperationRunnerEndedWork(object sender, EventArgs e)
        {
            if ((e as SequenceNameEventArgs)?.SequenceName == null)
            {
                Logger.Log(LogLevel.Error, "OnOperationRunnerEnded called for wrong sequence name - not a string.");
                return;
            }

            lock (_listOfOperationRunnersWaitingToBeDeleted)
            {
                var operationsForDeletion =
                    _listOfOperationRunnersWaitingToBeDeleted.Where(
                            o => o.CurrentSequenceName.Equals(((SequenceNameEventArgs)e).SequenceName))
                    .ToList();

                foreach (var operation in operationsForDeletion)
                {
                    Logger.Log(LogLevel.Debug, "Unsubscribe from operationRunner with SequenceName = " + operation.CurrentSequenceName);
                    UnSubscribeFromOperationRunner(operation);
                    operation.Dispose();
                }

                int num = _listOfOperationRunnersWaitingToBeDeleted.RemoveAll(
                    o => o.CurrentSequenceName.Equals(((SequenceNameEventArgs)e).SequenceName));

                if (num > 0)
                {
                    Logger.Log(LogLevel.Debug, $"OnOperationRunnerEnded: operation runner with SequenceName = " +
                                                ((SequenceNameEventArgs)e).SequenceName + " was REMOVED from the list, listSize = " + _listOfOperationRunnersWaitingToBeDeleted.Count);
                }
                else
                    Logger.Log(LogLevel.Debug, $"OnOperationRunnerEnded: operation runner with SequenceName = " +
                                                ((SequenceNameEventArgs)e).SequenceName + " was NOT FOUND in list, listSize = " + _listOfOperationRunnersWaitingToBeDeleted.Count);
            }
        }

        /// <summary>
        /// Parents of running embedded sequences, top entry being the direct parent of the current
        /// runner.
        /// </summary>
        private readonly Stack<Tuple<IOperationRunner, int, RunError, bool>> _sequenceStack;

        /// <summary>
        /// Suspends the current runner on the stack and loads and runs the named child sequence as
        /// a non-top-level run under the same current error. A missing child falls back to the
        /// default actions; nothing happens if there is no runner or it is already cancelled.
        /// </summary>
        private void OnEmbeddedSequence(object sender, EmbeddedSequenceEventArgs e)
        {
            lock(_embCreationLock)
            { 
                e.Stamp("OnEmbeddedSequence");

                if (_currentOperationRunner == null || _currentOperationRunner.IsCanceled || _currentOperationRunner.CancelledByError || _currentOperationRunner.CancelledByUser)
                    return;

                Logger.Log(LogLevel.Info, "Pushing " + _currentOperationRunner.CurrentSequenceName + " to embedded sequence stack");

                lock (_sequenceStack)
                {
                    _sequenceStack.Push(new Tuple<IOperationRunner, int, RunError, bool>(_currentOperationRunner, 1, CurrentErrorInProcess(), true));
                }

                var embeddedSeq = PrepareEmbeddedSequence(e.SequenceToRun);
                if (embeddedSeq != null)
                {
                    Logger.Log(LogLevel.Info, "Running embedded sequence " + e.SequenceToRun);
                    LoadSequence(embeddedSeq, null);

                    RunSequence(isTopLevelSequence: false);
                }
                else
                {
                    RunDefaultActions();
                }
            }
        }
        #endregion

        #region main error recovery algorithm

        /// <summary>
        /// Gatekeeper before any printer-side steps. It abandons recovery on client preemption and
        /// rolls the runner back if Service has started. A fatal error goes straight to error
        /// state; other errors go to PrepareToHandleError.
        /// </summary>
        private void PrepareToHandle(bool isTopLevelSequence)
        {
            if (_systemDirector.CurrentState == TelnedexSolvatoStateId.ClientPreemption)
            {
                Logger.Log("System got into client preemption during error handling, abandoning recovery");
                return;
            }

            _stateMachine.PrepareToCancel(false);

            // In Service the loaded runner is discarded, the error stops being current, the ready
            // event is set, and all error tracking is cleared.
            if (_stateMachine.State == ApplicationState.Service)
            {
                Logger.Log(LogLevel.Info, "Service State was just started. No error recovery will run. Rollback created error recovery sequence.");
                _stateMachine.ResetErrorCancelInProcessIndicator();

                var errProcess = CurrentErrorInProcess();
                if (errProcess != null && errProcess.InProcess)
                {
                    Logger.Log(LogLevel.Debug, "*** Setting current error " + ToHex(errProcess.Code) + " out of InProcess");
                    errProcess.InProcess = false;
                    _errorInProcessArrived.Reset();
                }

                Logger.Log(LogLevel.Debug, "Unsubscribe from _currentOperationRunner with SequenceName = " + _currentOperationRunner?.CurrentSequenceName);
                UnSubscribeFromOperationRunner(_currentOperationRunner);
                Logger.Log(LogLevel.Debug, "Call to _currentOperationRunner.Dispose with SequenceName = " + _currentOperationRunner?.CurrentSequenceName);
                _currentOperationRunner?.Dispose();

                Logger.Log(LogLevel.Info, "Setting _currentOperationRunner = null with SequenceName = " + _currentOperationRunner?.CurrentSequenceName);
                _currentOperationRunner = null;
                Logger.Log(LogLevel.Info, "Setting _readyToRunSequenceEvent since error recovery cannot be started");
                _readyToRunSequenceEvent.Set();
                Logger.Log(LogLevel.Info, "Clear all error in Service State");
                ClearAllErrorsInServiceState();
                return;
            }

            _systemDirector.EnqueueTrigger(TelnedexSolvatoTriggerId.ErrorManagerAddErrorInProcess);
            // The error's resume state is corrected before maintenance is cancelled, because the
            // cancel can change what the maintenance manager reports.
            FixApplicationStateOfErrorIfNeeded();

            CancelMaintenance();

            uint error = CurrentErrorInProcessCode();

            if (ErrorEvaluator.IsFatal(error))
            {
                Logger.Log(LogLevel.Info, "Fatal error. Setting printer state to Error");
                SetErrorState(fatal: true);
                return;
            }

            bool isCycloneError = ErrorEvaluator.IsCycloneError(error);

            // Internal errors pass true as the state-transition argument, so
            // PrepareToHandlePrintStateError does not wait for a firmware Error or Warning status
            // for them.
            PrepareToHandleError(isCycloneError, isTopLevelSequence);
        }

        /// <summary>
        /// Corrects the current error's resume state and resume sequence from the printer status
        /// and maintenance context. For example, an error raised while Printing, with the printer
        /// now Idle, resume "None" and no scheduled post-print sequence, ends with InIdle.
        /// </summary>
        private void FixApplicationStateOfErrorIfNeeded()
        {
            var errorInProcess = CurrentErrorInProcess();

            //There should exist:: errorInProcess
            if (errorInProcess == null) return;

            if (errorInProcess.ApplicationState == ApplicationState.Maintenance)
            {
                // An error raised during the startup sequence keeps its Maintenance state
                // unchanged.
                if (errorInProcess.SequenceToResume == _maintenanceManager.StartupSequence?.UniqueName) return;
                // While BIT runs, the error resumes to idle and flags the maintenance operation to
                // be marked last when recovery ends.
                if (_maintenanceManager.IsBitRunning)
                {
                    var prevState = errorInProcess.ApplicationState;
                    errorInProcess.ApplicationState = ApplicationState.InIdle;
                    errorInProcess.SetIsLastOperationAtTheEndOfErrorRecovery = true;
                    Logger.Log(LogLevel.Info, $"Error {GetError(errorInProcess.Code)} changed its ApplicationState from {prevState} to ApplicationState = {errorInProcess.ApplicationState}; SetIsLastOperationAtTheEndOfErrorRecovery = {errorInProcess.SetIsLastOperationAtTheEndOfErrorRecovery}");
                    return;
                }
                else if (_printManager.Status == PrintManagerStatus.MaintenancePrinting)
                {
                    //Note: Situation is like below -
                    //Maintenance printing printjob, then user presses pause button and the following sequence of events happen -
                    //1. If maintenance waits on hardware pipe timeout, the SequenceResume is empty. 2. If maintenance not waits on hardware pipe timeout, the SequenceResume is mentioned.
                    string prevSequenceToResume = errorInProcess.SequenceToResume;
                    if (string.IsNullOrEmpty(prevSequenceToResume) || string.IsNullOrWhiteSpace(prevSequenceToResume) || prevSequenceToResume == "None")
                    {
                        errorInProcess.SequenceToResume = _maintenanceManager.CurrentMasterSequence; //Setting sequence to resume to current master sequence, since resuming by reseting error might cause firmware preamble issue.
                        Logger.Log(LogLevel.Info, $"Error {GetError(errorInProcess.Code)} changed its SequenceToResume from {prevSequenceToResume} to SequenceToResume = {errorInProcess.SequenceToResume}");
                    }
                }             
            }

            // These states assume the printer is mid-job; once the printer reports PrintedOut or
            // Idle, the state is rewritten to match.
            if (errorInProcess.ApplicationState == ApplicationState.PostPrint ||
                errorInProcess.ApplicationState == ApplicationState.InJobMaintenance ||
                errorInProcess.ApplicationState == ApplicationState.Maintenance ||
                errorInProcess.ApplicationState == ApplicationState.Printing)
            {
                if (_printManager?.Printer != null &&
                   (_printManager.Printer.Status == PrinterStatus.PrintedOut ||
                    _printManager.Printer.Status == PrinterStatus.Idle))
                {
                    if(_maintenanceManager.PrintFromMaintenance)
                    {
                        var prevState = errorInProcess.ApplicationState;
                        errorInProcess.ApplicationState = ApplicationState.InIdle;
                        Logger.Log(LogLevel.Info, $"Error {GetError(errorInProcess.Code)} changed its ApplicationState from {prevState} to ApplicationState = {errorInProcess.ApplicationState}");
                    }
                    else
                    {
                        var prevState = errorInProcess.ApplicationState;
                        if (_printManager.Printer.Status == PrinterStatus.PrintedOut ||
                            (_printManager.Printer.Status == PrinterStatus.Idle &&
                             (string.IsNullOrEmpty(errorInProcess.SequenceToResume) ||
                              string.IsNullOrWhiteSpace(errorInProcess.SequenceToResume) ||
                              errorInProcess.SequenceToResume == "None" ||
                              errorInProcess.SequenceToResume == _maintenanceManager.PostPrintSequence.UniqueName)))
                        {
                            // A sequence scheduled on the unscheduled-print-ended prompt becomes
                            // the maintenance sequence to resume; without one the error resumes to
                            // idle.
                            var postPrintSchedSequenceConfiguration = _operationFactory.ActiveSequences.FirstOrDefault(
                              i => i.ScheduledAlert == CycloneErrorsAlerts.UnscheduledPrintEndedPrompt.Code);
                            if (postPrintSchedSequenceConfiguration != null)
                            {
                                string prevSequenceToResume = errorInProcess.SequenceToResume;

                                errorInProcess.ApplicationState = ApplicationState.Maintenance;
                                errorInProcess.SequenceToResume = postPrintSchedSequenceConfiguration.Name;

                                Logger.Log(LogLevel.Info, $"Error {GetError(errorInProcess.Code)} changed its ApplicationState from {prevState} to ApplicationState = {errorInProcess.ApplicationState}");
                                Logger.Log(LogLevel.Info, $"Error {GetError(errorInProcess.Code)} changed its SequenceToResume from {prevSequenceToResume} to SequenceToResume = {errorInProcess.SequenceToResume}");
                            }
                            else
                            {
                                errorInProcess.ApplicationState = ApplicationState.InIdle;
                                Logger.Log(LogLevel.Info, $"Error {GetError(errorInProcess.Code)} changed its ApplicationState from {prevState} to ApplicationState = {errorInProcess.ApplicationState}");
                            }
                        }
                        else
                        {
                            if (string.IsNullOrEmpty(errorInProcess.SequenceToResume) ||
                                string.IsNullOrWhiteSpace(errorInProcess.SequenceToResume) ||
                                errorInProcess.SequenceToResume == "None")
                            {
                                errorInProcess.ApplicationState = ApplicationState.InIdle;
                                Logger.Log(LogLevel.Info, $"Error {GetError(errorInProcess.Code)} changed its ApplicationState from {prevState} to ApplicationState = {errorInProcess.ApplicationState}");
                            }
                            else if (errorInProcess.ApplicationState != ApplicationState.Maintenance)
                            {
                                errorInProcess.ApplicationState = ApplicationState.Maintenance;
                                Logger.Log(LogLevel.Info, $"Error {GetError(errorInProcess.Code)} changed its ApplicationState from {prevState} to ApplicationState = {errorInProcess.ApplicationState} with SequenceToResume = {errorInProcess.SequenceToResume}");
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Chooses the preparation path from the printer status. There must be a loaded runner,
        /// otherwise the default actions run; a printer status not listed below does nothing.
        /// </summary>
        private void PrepareToHandleError(bool stateTransition = false, bool isTopLevelSequence = false)
        {
            bool isPrinterNotInError = !(_printManager.Printer.Status == PrinterStatus.Error);

            if (isPrinterNotInError)
            {
                Logger.Log(LogLevel.Debug, "PrepareToHandleError: " +
                    "PrinterStatus = " + _printManager.Printer.Status +
                    "; ApplicationState = " + State +
                    "; PrintManagerStatus = " + _printManager.Status +
                    "; stateTransition = " + stateTransition +
                    "; isTopLevel = " + isTopLevelSequence);
            }

            if (_currentOperationRunner == null)
            {
                RunDefaultActions();
                return;
            }

            switch (_printManager.Printer.Status)
            {
                /*
                 * Note: We must delay a little bit here so that the printer can 
                 * do the actions regarding error reset and return to the normal
                 * state, otherwise a error enter-leave sequence is detected
                 */
                case PrinterStatus.BootLoader:
                    // Blocks this thread for 10 seconds before the idle path.
                    Task.Delay(TimeSpan.FromSeconds(10.0)).Wait();
                    PrepareToHandleIdleError(stateTransition, isTopLevelSequence);
                    break;

                case PrinterStatus.PrinterDetached:
                case PrinterStatus.Idle:
                    PrepareToHandleIdleError(stateTransition, isTopLevelSequence);
                    break;

                case PrinterStatus.Maintenance:
                    if (State != ApplicationState.Service)
                    {
                        PrepareToHandleMaintenanceError(isTopLevelSequence);
                    }
                    else
                    {
                        Logger.Log(LogLevel.Error, "PrepareToHandleError: in Service state cannot start error recovery.");
                    }
                    break;

                case PrinterStatus.Preprint:
                case PrinterStatus.PrintInProgress:
                case PrinterStatus.Warning:
                    PrepareToHandlePrintStateError(stateTransition, isTopLevelSequence);
                    break;

                case PrinterStatus.PrintedOut:
                    PrepareToHandlePostPrintError();
                    break;
                
                case PrinterStatus.Error:
                    // An Error status during Maintenance state runs the sequence now; otherwise it
                    // goes down the print-state path.
                    if (State == ApplicationState.Maintenance)
                    {
                        PrepareToHandleMaintenanceError(isTopLevelSequence);
                    }
                    else
                    {
                        PrepareToHandlePrintStateError(stateTransition, isTopLevelSequence);
                    }

                    break;
                
                case PrinterStatus.FWUpdated:
                    PrepareToHandleFirmwareUpdateError();
                    break;
                
                case PrinterStatus.MaintenanceInProgress:
                    PrepareToHandleInJobMaintenanceError(isTopLevelSequence);
                    break;
            }
        }

        /// <summary>
        /// A state machine already in PrePrint is handled as a print-state error with the error
        /// marked pending; otherwise the printer is moved to maintenance.
        /// </summary>
        private void PrepareToHandleIdleError(bool stateTransition, bool isTopLevelSequence)
        {
            Logger.Log(LogLevel.Info, "Called PrepareToHandleIdleError");
            if (_stateMachine.State == ApplicationState.PrePrint)
            {
                Logger.Log(LogLevel.Info, $"The printer is transitioning to PrePrint but not there yet; " +
                                          $"ApplicationState = {State}" +
                                          $"; PrintManagerStatus = {_printManager.Status}" +
                                          $"; PrinterStatus = {_printManager.Printer.Status};");
                _printManager.ErrorPending = true; //block maintenance/in-job interfering with error
                PrepareToHandlePrintStateError(stateTransition, isTopLevelSequence);
                Logger.Log(LogLevel.Debug, "PrepareToHandle is suspended and waiting for PrintManagerStatus change 1");
            }
            else
            {
                PrepareToHandleErrorToMaintenance(isTopLevelSequence);
            }
        }

        /// <summary>
        /// Three paths. A firmware error that arrived without a status transition waits for Warning
        /// or Error. An internal error pauses the job and waits for in-job maintenance. Other
        /// firmware errors either pause for a restartable error or cancel the job and move to
        /// maintenance.
        /// </summary>
        private void PrepareToHandlePrintStateError(bool stateTransition, bool isTopLevelSequence)
        {
            uint error = CurrentErrorInProcessCode();
            Logger.Log(LogLevel.Debug, "Called PrepareToHandlePrintStateError");
            if (!stateTransition && !_systemDirector.CurrentProperties.HasFlag(TelnedexSolvatoStateProperty.PreprintBeforeSeq))
            {
                bool isRestartableError = ErrorEvaluator.IsRestartable(error);

                SetExpectedNextStatus(isRestartableError ? PrintManagerStatus.Warning : PrintManagerStatus.Error);

                //wait until cyclone chooses a sub state for resume to execute
                if (_printManager.Status == _expectedNextStatus && _stateMachine.State != ApplicationState.Error)
                {
                    _stateChanger.Dispatch(OnPrintManagerPropertyChangedWork, this, new PropertyChangedEventArgs("Status"));
                }
                Logger.Log(LogLevel.Debug, "PrepareToHandle is suspended and waiting for PrintManagerStatus change 2");
            }
            else if (ErrorEvaluator.IsCycloneError(error))
            {
                SetExpectedNextStatus(PrintManagerStatus.InJobMaintenancePrinting);
                Logger.Log(LogLevel.Info, "Pausing the current print job");
                ChangeState(ApplicationState.Pausing, null, now: false);
                // we need to wait until ihm will set resume state based on job manager response
                Logger.Log(LogLevel.Debug, "PrepareToHandle is suspended and waiting for PrintManagerStatus change 3");
            }
            else 
            {
                if (ErrorEvaluator.IsRestartable(error))
                {
                    bool bNeedsToMove2Maintenance = false;

                    // Polls up to 30 times every 100 ms, about 3 seconds, for the printer to leave
                    // Idle; if it stays Idle, a restartable error is also sent to maintenance.
                    if (_systemDirector.CurrentProperties.HasFlag(TelnedexSolvatoStateProperty.PreprintBeforeSeq) && _printManager.Printer.Status == PrinterStatus.Idle)
                    {
                        // It might take time for the printer to move to PrintInProgress, and meanwhile a maintenance action of the preprint sequence fails.
                        // Wait for PrintInProgress before moving to in-job maintenance.
                        for (int i = 0; i < 30 && _printManager.Printer.Status == PrinterStatus.Idle; i++)
                        {
                            Task.Delay(100).Wait();
                        }
                       
                        if (_printManager.Printer.Status == PrinterStatus.Idle)
                        {
                            Logger.Log(LogLevel.Info, "Need to move printer to Maintenance since PrinterStatus is Idle");
                            bNeedsToMove2Maintenance = true;
                        }
                    }

                    if (!bNeedsToMove2Maintenance)
                    {
                        if (_systemDirector.CurrentProperties.HasFlag(TelnedexSolvatoStateProperty.PreprintBeforeSeq))
                        {
                            SetExpectedNextStatus(PrintManagerStatus.InJobMaintenancePrinting);
                        }

                        Logger.Log(LogLevel.Info, "Pausing the current print job");
                        ChangeState(ApplicationState.Pausing, null, now: false);
                        // we need to wait until ihm will set resume state based on job manager response
                        Logger.Log(LogLevel.Debug, "PrepareToHandle is suspended and waiting for PrintManagerStatus change 3");
                        return;
                    }
                }

                SetExpectedNextStatus(PrintManagerStatus.MaintenancePrinting);
                // Cancelling runs on a worker because a state change can wait for that cancel; the
                // maintenance preparation follows it on the same worker.
                Task.Run(() => // we need to start cancelling print operation because ChangeState can wait for that to be done
                {
                    if (_printManager.JobInProgress)
                    {
                        Logger.Log(LogLevel.Info, "Cancelling the current print job");
                        _printManager.Cancel(true);
                    }
                    else if (_systemDirector.CurrentProperties.HasFlag(TelnedexSolvatoStateProperty.PreprintBeforeSeq))
                    {
                        Logger.Log(LogLevel.Info, "Cancelling the current print job before preprint seq");
                        _printManager.Cancel(true);
                    }

                    PrepareToHandleErrorToMaintenance(isTopLevelSequence);
                });
            }
        }

        /// <summary>
        /// Only records that PreprintEnd is awaited; the status handler then asks the firmware to
        /// enter maintenance.
        /// </summary>
        private void PrepareToHandlePostPrintError()
        {
            Logger.Log(LogLevel.Info, "Called PrepareToHandlePostPrintError");
            SetExpectedNextStatus(PrintManagerStatus.PreprintEnd);
            //wait until cyclone chooses a sub state for resume to execute
            Logger.Log(LogLevel.Debug, "PrepareToHandle is suspended and waiting for PrintManagerStatus change 4");
        }

        private void PrepareToHandleMaintenanceError(bool isTopLevelSequence)
        {
            Logger.Log(LogLevel.Info, "Called PrepareToHandleMaintenanceError");
            RunSequence(isTopLevelSequence);
        }

        /// <summary>
        /// In-job maintenance with a not-restartable error cancels the print on a worker, and a
        /// firmware error then waits for Error; a restartable error runs the sequence at once.
        /// </summary>
        private void PrepareToHandleInJobMaintenanceError(bool isTopLevelSequence)
        {
            Logger.Log(LogLevel.Info, "Called PrepareToHandleInJobMaintenanceError");
            uint error = CurrentErrorInProcessCode();
            if (ErrorEvaluator.IsNotRestartable(error))
            {
                if (ErrorEvaluator.IsFirmwareError(error))
                {
                    SetExpectedNextStatus(PrintManagerStatus.Error);
                    //wait until cyclone chooses a sub state for resume to execute
                }

                // in-job maintenance pauses printing. we must cancel it when unrestartable
                Task.Run(() => _printManager.Cancel(true));

                Logger.Log(LogLevel.Debug, "PrepareToHandle is suspended and waiting for PrintManagerStatus change 5");
            }
            else
            {
                RunSequence(isTopLevelSequence); //seems like race with cyclone changing print status to maintenance and my change state from pause->maintenance
            }
        }

        /// <summary>
        /// Runs at once if the printer is already in Maintenance; otherwise it switches to
        /// Maintenance state, asks the firmware on a worker to enter maintenance, and waits for
        /// MaintenancePrinting.
        /// </summary>
        private void PrepareToHandleErrorToMaintenance(bool isTopLevelSequence)
        {
            Logger.Log(LogLevel.Info, "Called PrepareToHandleErrorToMaintenance");
            if (_currentOperationRunner != null)
            {
                if (_printManager.Printer.Status == PrinterStatus.Maintenance)
                {
                    RunSequence(isTopLevelSequence);
                }
                else
                {
                    Logger.Log(LogLevel.Info, "Setting firmware to run maintenance");
                    SetExpectedNextStatus(PrintManagerStatus.MaintenancePrinting);
                    ChangeState(ApplicationState.Maintenance);
                    Task.Run(() => _printManager.Printer.EnterMaintenanceState());
                    Logger.Log(LogLevel.Debug, "PrepareToHandle is suspended and waiting for PrintManagerStatus change 7");
                }
            }
            else
            {
                RunDefaultActions();
            }
        }

        /// <summary>
        /// Logs only; no further step follows for this printer status.
        /// </summary>
        private void PrepareToHandleFirmwareUpdateError()
        {
            Logger.Log(LogLevel.Info, "Called PrepareToHandleFirmwareUpdateError");
        }

        /// <summary>
        /// Starts the loaded runner on a worker once maintenance has stopped or 130 s have passed.
        /// The first top-level run of an error moves to ErrorHandler; when it finishes, WasHandled
        /// is set and InProcess is cleared.
        /// </summary>
        private Task RunSequence(bool isTopLevelSequence, int startIndex = OperationRunner.IndexToStartValue)
        {
            if (!_maintenanceCancelEvent.WaitOne(WaitForMaintenanceCancelTimeout))
            {
                _systemDirector.EnqueueTrigger(TelnedexSolvatoTriggerId.ErrorManagerMaintenanceCancelTimeout);
                Logger.Log(LogLevel.Warning, "Waiting on maintenance cancel event timed out. Running error handling sequence anyway");
            }

            Logger.Log(LogLevel.Warning, $"RunSequence; isTopLevelSequence = {isTopLevelSequence}; startIndex = {startIndex}; _currentOperationRunner = {_currentOperationRunner?.CurrentSequenceName}");

            return Task.Run( async () =>
            {
                string recoverySequence = string.Empty;
                // Snapshot of the runner, so this run keeps using it if the field is reassigned
                // meanwhile.
                var recoverySeqRef = _currentOperationRunner;
                if (recoverySeqRef != null)
                {
                    recoverySequence = recoverySeqRef.CurrentSequenceName;

                    int iteration = 0;
                    RunError error = CurrentErrorInProcess();
                    // Falls back from the current error to the recent one, then to a new record
                    // built from the code stamped on the runner.
                    if (error == null)
                    {
                        Logger.Log(LogLevel.Error, "The current error in process suddenly disappeared!!!");
                        error = RecentErrorInProcess();
                        if (error == null)
                        {
                            Logger.Log(LogLevel.Error, "The recent error in process disappeared as well!!!");
                            uint errorCode = recoverySeqRef.MaintenanceOperationData.ErrorCode ;
                            error = new RunError(errorCode, -1, DateTime.Now);
                        }
                    }
                    else if (error.Code != 0)
                        iteration = error.Iterations++;

                    _seqRunLock.WaitOne();

                    // Under the semaphore, a second top-level request for an error whose recovery
                    // already started is dropped, so only one run per error starts.
                    if (isTopLevelSequence && startIndex == OperationRunner.IndexToStartValue && error.RecoveryStarted)
                    {
                        Logger.Log(LogLevel.Error, recoverySeqRef.CurrentSequenceName + " already running, run request ignored");
                        _stateMachine.ResetErrorCancelInProcessIndicator();
                        _lastUserPromptIndex = -1;
                        _seqRunLock.Release();
                        return;
                    }

                    if (recoverySeqRef.CancelledByUser || recoverySeqRef.CancelledByError)
                    {
                        Logger.Log(LogLevel.Info, "RunSequence; Error recovery sequence " + recoverySequence +
                            " task is cancelled and will not call Run()");
                        _seqRunLock.Release();
                        Logger.Log(LogLevel.Warning, ("cancelledByError on seq. " + recoverySequence + " when was not started to run."));
                        Logger.Log(LogLevel.Info, "Setting _readyToRunSequenceEvent after sequence " + recoverySequence + " was cancelled by error");
                        _readyToRunSequenceEvent.Set();
                        return;
                    }

                    Logger.Log(LogLevel.Warning, $"RunSequence; Wait before entering to ErrorHandler; ApplicationState = {State}; PrintManagerStatus = {_printManager.Status}; PrinterStatus = {_printManager.Printer.Status}");
                    while (State == ApplicationState.Pausing) Task.Delay(100).Wait();

                    if (isTopLevelSequence) _printManager.PrepareForErrorHandling();

                    ChangeState(ApplicationState.ErrorHandler, this);

                    Logger.Log(LogLevel.Info, "RunSequence; Setting ApplicationState to ErrorHandler");

                    if (isTopLevelSequence) _stateMachine.ResetErrorCancelIndicators();

                    try
                    {
                        recoverySeqRef.WithinARunPrintJob = _maintenanceManager.IsPrintFromMaintenance;
                        Logger.Log(LogLevel.Info, $"RunSequence; Running error recovery sequence {recoverySequence} for Error {GetError(error.Code)}; Iteration {iteration}");
                        error.RecoveryStarted = true;
                        // Released before awaiting Run, so an embedded sequence started by this
                        // run can enter RunSequence itself.
                        _seqRunLock.Release();
                        await recoverySeqRef.Run(startIndex, isTopLevelSequence, new ErrorStatus(error.Code, error.PrinterStatus));
                        // Handled only when the run ended without a user or error cancel.
                        error.WasHandled = !recoverySeqRef.CancelledByError && !recoverySeqRef.CancelledByUser;
                        Logger.Log(LogLevel.Debug, $"*** Setting error {GetError(error.Code)} WasHandled = {error.WasHandled}");
                    }
                    catch (Exception e)
                    {
                        Logger.Log(LogLevel.Error, "Caught exception: " + e.Message + "\r\n" + e.StackTrace);
                    }
                    finally
                    {
                        // Only top-level runs end the error; after this, CurrentErrorInProcessCode
                        // no longer reports it while the recent lookup still does.
                        if (isTopLevelSequence)
                        {
                            error.EndTime = DateTime.Now;
                            Logger.Log(LogLevel.Debug, $"*** Setting error {GetError(error.Code)} out of InProcess");
                            error.InProcess = false;
                            _errorInProcessArrived.Reset();
                        }
                    }
                }
                else
                {
                    Logger.Log(LogLevel.Warning, "Error recovery sequence " + recoverySequence + " operationRunner is unexpectedly null");
                }
            });
        }

        /// <summary>
        /// Chooses the state to return to. In order it checks Error state, then the termination
        /// mode, then fatal or not-restartable errors, then the recent error's recorded state,
        /// falling back to the newest run record under an hour old or InIdle.
        /// </summary>
        private void Resume()
        {
            Logger.Log(LogLevel.Info, "Resume - Start");

            // This is the last resort, but can be set at any time
            if (_stateMachine.State == ApplicationState.Error)
            {
                return;
            }

            Logger.Log(LogLevel.Info, "Termination mode = " + Enum.GetName(typeof(Common.Services.ErrorTerminationDefaultMode), _terminationMode));

            switch (_terminationMode)
            {
                case Common.Services.ErrorTerminationDefaultMode.JobCancelled: // Clear error state                   
                    var recentErrorInProcess = RecentErrorInProcess();
                    if (recentErrorInProcess != null && recentErrorInProcess.SetIsLastOperationAtTheEndOfErrorRecovery)
                    {
                        Logger.Log(LogLevel.Info, $"Error = {GetError(recentErrorInProcess.Code)}; SetIsLastOperationAtTheEndOfErrorRecovery = {recentErrorInProcess.SetIsLastOperationAtTheEndOfErrorRecovery}");
                        _maintenanceManager.IsLastOperation = true;
                    }

                    if (_maintenanceManager.IsSystemInService)
                        ResumeService();
                    else
                        ResumeIdle();
                    return;

                case Common.Services.ErrorTerminationDefaultMode.DeviceLoadFailed: // go to error state
                    SetErrorState();
                    return;
            }

            // fatal goes to error no matter what, to enforce clearing errors in queue
            if (ErrorEvaluator.IsFatal(RecentErrorInProcessCode()) || ErrorEvaluator.IsNotRestartable(RecentErrorInProcessCode()))
            {
                SetErrorState();
                Logger.Log(LogLevel.Info, "Setting state to Error");
                return;
            }

            ApplicationState state = CurrentRunErrorState();

            var recentError = RecentErrorInProcess();
            if (recentError != null)
            {
                Logger.Log(LogLevel.Info, $"Error = {GetError(recentError.Code)}");
                state = recentError.ApplicationState;
            }
            else
            {
                Logger.Log(LogLevel.Error, "Current error in process not found for state to resume");
            }

            Logger.Log(LogLevel.Info, $"Original ApplicationState = {state}");
            switch (state)
            {
                case ApplicationState.PrePrint:
                    if (_systemDirector.CurrentState == TelnedexSolvatoStateId.SeqUserCancel)
                    {
                        ResumeIdle();
                    }
                    else
                    {
                        ResumePrePrint();
                    }
                    return;

                case ApplicationState.Printing:
                    // Every other error resuming into Printing marks the in-job timer as
                    // cancelled; only the in-job timeout error leaves it alone.
                    if (recentError?.Code != CycloneErrorsAlerts.StartIjmDueToTimeoutError.Code)
                        _inJobMaintenanceManager.IsTimerCancelledInPrinting = true;
                    ResumePrinting();
                    return;

                case ApplicationState.Pausing:
                case ApplicationState.Pausing_failed:
                case ApplicationState.PostPrint:
                    ResumePrinting();
                    return;

                case ApplicationState.Maintenance:
                    ResumeMaintenance();
                    return;

                case ApplicationState.InJobMaintenance:
                    ResumeInJobMaintenance();
                    return;

                case ApplicationState.InIdle:
                    if (recentError != null && recentError.SetIsLastOperationAtTheEndOfErrorRecovery)
                    {
                        Logger.Log(LogLevel.Info, $"Error = {GetError(recentError.Code)}; SetIsLastOperationAtTheEndOfErrorRecovery = {recentError.SetIsLastOperationAtTheEndOfErrorRecovery}");
                        _maintenanceManager.IsLastOperation = true;
                    }

                    if (_maintenanceManager.IsSystemInService)
                        ResumeService();
                    else
                        ResumeIdle();
                    return;

                case ApplicationState.Warmup:
                    ResumeIdle();
                    return;

                case ApplicationState.ReadyToPrint:
                    ResumeReadyToPrint();
                    return;

                case ApplicationState.Service:
                    // Do nothing, service state overrides it.
                    return;
            }

            // Reached by states not in the switch; no transition is made.
            Logger.Log(LogLevel.Info, "No Resuming state found");
        }

        /// <summary>
        /// The decrement counts one run of the last sequence against its in-print budget before
        /// resuming.
        /// </summary>
        private void ResumePrePrint()
        {
            Logger.Log(LogLevel.Info, "ResumePrePrint - Start");
            DecreaseInPrintErrorCounter(_lastErrorRecoverySequenceName);

            if (ErrorEvaluator.IsRestartable(RecentErrorInProcessCode()))
            {
                Logger.Log(LogLevel.Info, "ResumePrePrint - RestartableError: Moving ApplicationState to PrePrint");
                ChangeState(ApplicationState.PrePrint, now: false);
            }
            else
            {
                Logger.Log(LogLevel.Info, "ResumePrePrint - NotRestartableError: Moving ApplicationState to Error");
                SetErrorState();
            }
        }

        /// <summary>
        /// A restartable error resumes printing immediately through Resuming; anything else enters
        /// Error.
        /// </summary>
        private void ResumePrinting()
        {
            Logger.Log(LogLevel.Info, "ResumePrinting - Start");
            DecreaseInPrintErrorCounter(_lastErrorRecoverySequenceName);

            if (ErrorEvaluator.IsRestartable(RecentErrorInProcessCode()))
            {
                Logger.Log(LogLevel.Info, "ResumePrinting - RestartableError: Moving ApplicationState to Resuming");
                ChangeState(ApplicationState.Resuming, null, true);
            }
            else
            {
                Logger.Log(LogLevel.Info, "ResumePrinting - NotRestartableError: Moving ApplicationState to Error");
                SetErrorState();
            }
        }

        /// <summary>
        /// Restarts the recorded maintenance sequence for a restartable error unless the
        /// maintenance manager prevents resuming; with no sequence to resume it returns to idle,
        /// and a not-restartable error enters Error.
        /// </summary>
        private void ResumeMaintenance()
        {
            var recentError = RecentErrorInProcess();
            Logger.Log(LogLevel.Info, "ResumeMaintenance - Start; SequenceToResume = " + recentError?.SequenceToResume);

            if (ErrorEvaluator.IsRestartable(recentError?.Code ?? 0))
            {
                if (!string.IsNullOrEmpty(recentError?.SequenceToResume) && !string.IsNullOrWhiteSpace(recentError?.SequenceToResume) && recentError?.SequenceToResume != "None" && !_maintenanceManager.PreventResume)
                {
                    // Caches are kept when the post-print sequence resumes during a print started
                    // from maintenance.
                    if (_currentOperationRunner != null && _currentOperationRunner.WithinARunPrintJob && recentError.SequenceToResume == _maintenanceManager.PostPrintSequence.UniqueName)
                    {
                        Logger.Log(LogLevel.Info, $"ResumeMaintenance - skip clear cache operation; running PostPrint sequence during a print from maintenance;");
                    }
                    else
                    {
                        _parameterManager.ClearCacheAllTables();
                    }

                    Logger.Log(LogLevel.Info, "ResumeMaintenance - RestartableError: Restarting original maintenance sequence = " + recentError.SequenceToResume);
                    // The state change receives the sequence name paired with -99.
                    ChangeState(ApplicationState.Maintenance, new Tuple<string, int>(recentError.SequenceToResume, -99), now: true);
                }
                else
                {
                    _parameterManager.ClearCacheAllTables();

                    if (_maintenanceManager.PreventResume)
                    {
                        _maintenanceManager.StopWizard = Common.Services.StopWizard.ErrorStateStopWizard;
                        _maintenanceManager.IsLastOperation = true;
                        Logger.Log(LogLevel.Info, $"ResumeMaintenance - RestartableError: _maintenanceManager.PreventResume = {_maintenanceManager.PreventResume}, Moving ApplicationState to Idle");
                    }
                    else
                    {
                        Logger.Log(LogLevel.Info, "ResumeMaintenance - RestartableError: SequenceToResume was not found, Moving ApplicationState to Idle");
                    }

                    _systemDirector.EnqueueTrigger(TelnedexSolvatoTriggerId.ErrorManagerResumeIdle);
                    ChangeState(ApplicationState.InIdle, now: false);
                    CheckPrinterForIdle();                    
                }
            }
            else
            {
                Logger.Log(LogLevel.Info, "ResumeMaintenance - NotRestartableError: Moving ApplicationState to Error");
                SetErrorState();
            }
        }

        /// <summary>
        /// Resumes in-job maintenance with the recorded sequence, or resumes printing when there is
        /// none. If the recent error is gone, a record is rebuilt from the runner's stamped code;
        /// with neither runner nor error it goes straight to Resuming.
        /// </summary>
        private void ResumeInJobMaintenance()
        {
            Logger.Log(LogLevel.Info, "ResumeInJobMaintenance - Start");
            DecreaseInPrintErrorCounter(_lastErrorRecoverySequenceName);

            var recentError = RecentErrorInProcess();
            IOperationRunner opRun = _currentOperationRunner;
            if (opRun != null || recentError != null)
            {
                if (recentError == null)
                {
                    Logger.Log(LogLevel.Error, "The recent error in process disappeared as well!!!");
                    uint errorCode = opRun.MaintenanceOperationData.ErrorCode;
                    recentError = new RunError(errorCode, -1, DateTime.Now);
                }

                if (ErrorEvaluator.IsRestartable(recentError.Code))
                {
                    if (!string.IsNullOrEmpty(recentError.SequenceToResume) && !string.IsNullOrWhiteSpace(recentError.SequenceToResume) && recentError?.SequenceToResume != "None")
                    {
                        Logger.Log(LogLevel.Info, "ResumeInJobMaintenance - RestartableError: Moving ApplicationState to InJobMaintenance; SequenceToResume = " + recentError.SequenceToResume);
                        _systemDirector.EnqueueTrigger(TelnedexSolvatoTriggerId.ApplicationManagerStateInJobMaintenance);
                        ChangeState(ApplicationState.InJobMaintenance, recentError.SequenceToResume, now: true);
                    }
                    else
                    {
                        Logger.Log(LogLevel.Info, "ResumeInJobMaintenance - RestartableError: SequenceToResume was not found, Moving ApplicationState to Resuming");
                        ChangeState(ApplicationState.Resuming, null, now: true);
                    }
                }
                else
                {
                    Logger.Log(LogLevel.Info, "ResumeInJobMaintenance - NotRestartableError: Moving ApplicationState to Error");
                    SetErrorState();
                }
            }
            else
            {
                ChangeState(ApplicationState.Resuming, null, now: true);
            }
        }

        /// <summary>
        /// Clears caches and returns to Service unless the state machine is already in Error.
        /// </summary>
        private void ResumeService()
        {
            _parameterManager.ClearCacheAllTables();

            Logger.Log(LogLevel.Info, "ResumeService - Start");
            if (_stateMachine.State == ApplicationState.Error)
            {
                Logger.Log(LogLevel.Warning, "Cannot resume Service.");
            }
            else
            {
                Logger.Log(LogLevel.Info, "ResumeService - Moving ApplicationState to Service");
                ChangeState(ApplicationState.Service, null, now: false);
            }
        }

        /// <summary>
        /// Clears caches and returns to idle unless in Error, then brings a printer left in
        /// maintenance back to idle.
        /// </summary>
        private void ResumeIdle()
        {
            _parameterManager.ClearCacheAllTables();

            Logger.Log(LogLevel.Info, "ResumeIdle - Start");
            if (_stateMachine.State == ApplicationState.Error)
            {
                Logger.Log(LogLevel.Warning, "Cannot resume idle.");
            }
            else
            {
                Logger.Log(LogLevel.Info, "ResumeIdle - Moving ApplicationState to Idle");
                _systemDirector.EnqueueTrigger(TelnedexSolvatoTriggerId.ErrorManagerResumeIdle);
                ChangeState(ApplicationState.InIdle, now: false);
                CheckPrinterForIdle();
            }
        }

        /// <summary>
        /// A restartable error with a resume sequence goes to ReadyToPrint, one without goes to
        /// idle, and any other error enters Error.
        /// </summary>
        private void ResumeReadyToPrint()
        {
            var recentError = RecentErrorInProcess();
            Logger.Log(LogLevel.Info, "ResumeReadyToPrint - Start; SequenceToResume = " + recentError?.SequenceToResume);

            if (ErrorEvaluator.IsRestartable(recentError?.Code ?? 0))
            {
                if (!string.IsNullOrEmpty(recentError?.SequenceToResume) && !string.IsNullOrWhiteSpace(recentError?.SequenceToResume) && recentError?.SequenceToResume != "None")
                {
                    Logger.Log(LogLevel.Info, "ResumeReadyToPrint - RestartableError: Restarting original maintenance sequence = " + recentError.SequenceToResume);
                    _systemDirector.EnqueueTrigger(TelnedexSolvatoTriggerId.ApplicationManagerStatePrepareForReady);
                    ChangeState(ApplicationState.ReadyToPrint, now: false);
                    CheckPrinterForIdle();
                }
                else
                {
                    Logger.Log(LogLevel.Info, "ResumeReadyToPrint - RestartableError: SequenceToResume was not found, Moving ApplicationState to Idle");
                    _systemDirector.EnqueueTrigger(TelnedexSolvatoTriggerId.ErrorManagerResumeIdle);
                    ChangeState(ApplicationState.InIdle, now: false);
                    CheckPrinterForIdle();
                }
            }
            else
            {
                Logger.Log(LogLevel.Info, "ResumeReadyToPrint - NotRestartableError: Moving ApplicationState to Error");
                SetErrorState();
            }
        }

        /// <summary>
        /// Picks the default action by the current error's class, checking printer-fatal, then
        /// not-restartable, then action; anything else, including code 0, takes the restartable
        /// path. It then ends recovery without resuming.
        /// </summary>
        private void RunDefaultActions()
        {
            Logger.Log(LogLevel.Error, "Executing DefaultActions");
            uint error = CurrentErrorInProcessCode();
            if (ErrorEvaluator.IsPrinterFatal(error)) ExecuteFatalErrorAction();
            else if (ErrorEvaluator.IsNotRestartable(error)) ExecuteDefaultNotRestartableAction();
            else if (ErrorEvaluator.IsAction(error)) ExecuteDefaultAction();
            else ExecuteDefaultRestartableAction();

            EndErrorRecovery(false);
        }

        /// <summary>
        /// Cancels any running sequence, stops maintenance and printing, raises FatalError with the
        /// code, and enters Error.
        /// </summary>
        private void ExecuteFatalErrorAction()
        {
            Logger.Log(LogLevel.Info, "Execute ExecuteFatalErrorAction");
            Logger.Log(LogLevel.Info, "Fatal printer error " + ToHex(CurrentErrorInProcessCode())
                + " detected. Service required.");

            Logger.Log(LogLevel.Info, "Setting printer state to Error as default action.");

            if (_currentOperationRunner != null) CancelSequence();
            StopMaintenance();
            _printManager.Cancel(true);

            FatalError.RaiseEvent((int)CurrentErrorInProcessCode());
            SetErrorState();
        }

        private void ExecuteDefaultNotRestartableAction()
        {
            Logger.Log(LogLevel.Info, "Executing ExecuteDefaultNotRestartableAction");
            if (IsRunningHandler)
            {
                Logger.Log(LogLevel.Info, "Cancelling the current error recovery sequence");
                // The cancel runs on a worker, because CancelSequence takes the embedded-creation
                // and stack locks.
                Task.Run(() =>
                {
                    CancelSequence();
                });
            }

            if (IsActivePrinterState() && !_maintenanceManager.IsSystemInService)
            {
                Logger.Log(LogLevel.Info, "Attempting to cancel the print job");
                _printManager.Cancel(true);
            }
            else if (_maintenanceManager.InMaintenance)
            {
                Logger.Log(LogLevel.Info, "Attempting to cancel the maintenance sequence");
                _maintenanceManager.Cancel(false, false);
            }

            SetErrorState();
        }

        /// <summary>
        /// Cancelling with JobCancelled makes the following EndErrorRecovery clear the error state
        /// for a restartable error.
        /// </summary>
        private void ExecuteDefaultRestartableAction()
        {
            Logger.Log(LogLevel.Info, "Executing ExecuteDefaultRestartableAction");
            CancelAllJobs(Common.Services.ErrorTerminationDefaultMode.JobCancelled);

            Logger.Log(LogLevel.Info, "ExecuteDefaultRestartableAction finished");
        }

        private void ExecuteDefaultAction()
        {
            Logger.Log(LogLevel.Info,
                "Error code is an action, but no handler detected. Nothing will be run");
        }

        /// <summary>
        /// The setter raises a change notification only when the reference changes, not when
        /// counters inside it change.
        /// </summary>
        private IDictionary<string, int> InPrintErrorCounters
        {
            get
            {
                return _inPrintErrorCounters;
            }
            set
            {
                if (value == _inPrintErrorCounters) return;
                _inPrintErrorCounters = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Rebuilds the counters from the current recovery list under the counter lock and logs
        /// each one.
        /// </summary>
        public void SetInPrintErrorCounters()
        {
            lock (_inPrintErrorCountersLock)
            {
                //Initialize hashtable
                Logger.Log(LogLevel.Info, "Initialize InPrintErrorCounters");

                this.InPrintErrorCounters = InitializeInPrintErrorCounters();

                foreach (KeyValuePair<string, int> entry in InPrintErrorCounters)
                {
                    Logger.Log(LogLevel.Info, $"Counter: {entry.Value} ; Recovery sequence: {entry.Key}");
                }

            }
            
        }

        /// <summary>
        /// Setting the map to null turns the max-runs check off until the next
        /// SetInPrintErrorCounters.
        /// </summary>
        public void ClearInPrintErrorCounters()
        {
            lock (_inPrintErrorCountersLock)
            {
                if (this.InPrintErrorCounters != null)
                {
                    Logger.Log(LogLevel.Info, "Clear InPrintErrorCounters");
                    InPrintErrorCounters.Clear();
                    InPrintErrorCounters = null;
                }
            }
        }

        /// <summary>
        /// Only sequences with ErrorCounter above 0 get a counter; Add throws if two sequences
        /// share a UniqueName.
        /// </summary>
        private IDictionary<string, int> InitializeInPrintErrorCounters()
        {
            //Sorted because of debug purpose. No other buisness reason.
            var inPrintErrorCounters = new SortedDictionary<string, int>();

            foreach (var seq in _errorRecoverySequences)
            {
                if (seq.Item2 == null)
                {
                    continue;
                }

                var sequenceName = seq.Item2.UniqueName;
                var maxRuns = seq.Item1.ErrorCounter;

                if (maxRuns > 0)
                    inPrintErrorCounters.Add(sequenceName, maxRuns);
            }

            return inPrintErrorCounters;
        }

        /// <summary>
        /// Decrements only names already in the map. With a counter of 2, two resumes bring it to
        /// 0, and the next ProcessError for that sequence raises the max-runs error.
        /// </summary>
        private void DecreaseInPrintErrorCounter(string lastErrorRecoverySequenceName)
        {
            lock (_inPrintErrorCountersLock)
            {
                if (this.InPrintErrorCounters == null || InPrintErrorCounters.Count == 0) return;

                if (InPrintErrorCounters.ContainsKey(lastErrorRecoverySequenceName))
                {
                    Logger.Log(LogLevel.Info, "Decreasing InPrintErrorCounter of recovery sequence: " + lastErrorRecoverySequenceName);

                    var newErrorCounter = InPrintErrorCounters[lastErrorRecoverySequenceName] - 1;

                    InPrintErrorCounters[lastErrorRecoverySequenceName] = newErrorCounter;

                    InPrintErrorCountersToLog();
                }
            }
        }

        private void InPrintErrorCountersToLog()
        {
            lock (_inPrintErrorCountersLock)
            {
                if (this.InPrintErrorCounters == null || InPrintErrorCounters.Count == 0) return;

                Logger.Log(LogLevel.Info, "Print InPrintErrorCounters");
                foreach (KeyValuePair<string, int> entry in InPrintErrorCounters)
                {
                    Logger.Log(LogLevel.Info, $"Counter: {entry.Value} ; Recovery sequence: {entry.Key}");
                }
            }
        }

        /// <summary>
        /// Runs before the sequence is loaded: when the selected sequence's counter is exactly 0,
        /// it masks the original alert and raises the max-runs error, and the sequence still loads.
        /// </summary>
        private void CheckForMaxRunsErrorRecoveryExceeded(string recoverySequence, uint errorCode)
        {
            lock (_inPrintErrorCountersLock)
            {
                if (this.InPrintErrorCounters == null || InPrintErrorCounters.Count == 0) return;

                Logger.Log(LogLevel.Info, "Check InPrintErrorCounters");
                for (int i = 0; i < InPrintErrorCounters.Count; i++)
                {
                    if (InPrintErrorCounters.ElementAt(i).Value != 0) continue;

                    var seqKey = InPrintErrorCounters.ElementAt(i).Key;
                    if (seqKey.Equals(recoverySequence))
                    {
                        Logger.Log(LogLevel.Info, "Maximum runs of an ErrorRecovery exceeded - Raising an Error");
                        _alertManager.MaskAlert(errorCode, true, ClearSource.RecoverySequenceError);
                        RaiseErrorEvent(CycloneErrorsAlerts.MaxRunsErrorRecoveryExceeded.Code);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Maps six waste-container codes on the CGR machine type to the pump timeout code for the
        /// active cartridge's pump; any other case returns the code unchanged.
        /// </summary>
        public uint PumpErrorCode(uint errorCode)
        {
            Logger.Log(LogLevel.Info, "Entered PumpErrorCode");

            if (_parameterManager.MachineConfiguration.MachineType == MachineType.CGR &&
                (errorCode == CycloneErrorsAlerts.FrontWasteContainerIsGettingFull.Code ||
                 errorCode == CycloneErrorsAlerts.SideWasteContainerIsGettingFull.Code ||
                 errorCode == CycloneErrorsAlerts.PrintheadRightWasteContainerIsAlmostFull.Code ||
                 errorCode == CycloneErrorsAlerts.PrintheadLeftWasteContainerIsAlmostFull.Code ||
                 errorCode == CycloneErrorsAlerts.PrintheadSideWasteContainerIsAlmostFull.Code ||
                 errorCode == CycloneErrorsAlerts.PrintheadBackWasteContainerIsAlmostFull.Code
                 ))
            {
                Logger.Log(LogLevel.Info, $"error Code {errorCode} is replaced (for UI)");

                // The channel comes from the code, the cartridge from the active cartridge on that
                // channel, and the pair keys the firmware pump map.
                var channel = ErrorEvaluator.ErrorId(errorCode);
                var cartridge = _materialManager.ActiveCartridge[channel];

                if (_printManager.Printer.FwMaterialPumpMap.TryGetValue(((uint)channel, (uint)cartridge), out var pumpMapVal))
                {
                    // With a pump index of 2 and four entries in PumpsTimeOutError, entry 2's code
                    // is used; a null entry keeps the original code.
                    if (pumpMapVal.fwPumpIndex >= 0 && pumpMapVal.fwPumpIndex < CycloneErrorsAlerts.PumpsTimeOutError.Length)
                    {
                        //in the event of set the null numeric jobTimeOutError won't be generated, we will alert without error code
                        uint newErrCode = CycloneErrorsAlerts.PumpsTimeOutError[pumpMapVal.fwPumpIndex]?.Code ?? errorCode;
                        Logger.Log(LogLevel.Info, $"New error code for UI: {newErrCode}");
                        return newErrCode;
                    }
                    else
                        Logger.Log(LogLevel.Info, $"fwPumpIndex = {pumpMapVal.fwPumpIndex} either smaller than 0" +
                                                  $" or larger than PumpsTimeOutError.Length = {CycloneErrorsAlerts.PumpsTimeOutError.Length}");
                }
                else
                {
                    Logger.Log(LogLevel.Info, $"value of channel id = {(uint)channel}, value of cartridge = {(uint)cartridge} are not in map FwMaterialPumpMap");
                }
            }

            return errorCode;
        }
        #endregion

        /// <summary>
        /// One occurrence of an error, with the state and printer status to resume to and the flags
        /// that track its recovery. CompareTo orders by code, so two records with the same code
        /// compare equal.
        /// </summary>
        private class RunError : IComparable<RunError>
        {
            /// <summary>
            /// Volatile because RunSequence reads and writes it from worker tasks.
            /// </summary>
            private volatile bool _recoveryStarted;

            public RunError(uint code, int throwCount, DateTime timeStamp, ApplicationState applicationState = default,
                PrinterStatus printerStatus = PrinterStatus.Idle, string sequenceToResume = "",
                bool setIsLastOperationAtTheEndOfErrorRecovery = false)
            {
                Code = code;
                ThrowCount = throwCount;
                TimeStamp = timeStamp;
                // EndTime starts equal to TimeStamp and is updated when a top-level run finishes.
                EndTime = TimeStamp;
                ApplicationState = applicationState;
                PrinterStatus = printerStatus;
                SequenceToResume = sequenceToResume;
                _recoveryStarted = false;
                SetIsLastOperationAtTheEndOfErrorRecovery = setIsLastOperationAtTheEndOfErrorRecovery;
            }

            public uint Code { get; }

            public int ThrowCount { get; }

            /// <summary>
            /// Incremented by each RunSequence call for this error while it is current.
            /// </summary>
            public int Iterations { get; set; }

            public DateTime TimeStamp { get; }

            public string TimeStampString { get { return TimeStamp.ToString("dd-MMM-yyyy HH:mm:ss.fff"); } }

            public DateTime EndTime { get; set; }

            public string EndTimeString { get { return EndTime.ToString("dd-MMM-yyyy HH:mm:ss.fff"); } }

            /// <summary>
            /// True only for the error whose recovery is current; RunSequence clears it when the
            /// top-level run ends.
            /// </summary>
            public bool InProcess { get; set; }

            /// <summary>
            /// Set by a completed run or by the clearing sweeps; handled records are skipped by the
            /// back-to-back check and the lower-priority clear.
            /// </summary>
            public bool WasHandled { get; set; }

            /// <summary>
            /// Set just before the recovery sequence runs; RunSequence reads it under the semaphore
            /// to reject a duplicate top-level start.
            /// </summary>
            public bool RecoveryStarted
            {
                get
                {
                    Interlocked.MemoryBarrier();
                    return _recoveryStarted;
                }
                set
                {
                    _recoveryStarted = value;
                }
            }

            public ApplicationState ApplicationState { get; set; }

            public PrinterStatus PrinterStatus { get; set; }

            public string SequenceToResume { get; set; }

            /// <summary>
            /// Set when BIT forces an idle resume; Resume then marks the maintenance manager's
            /// operation as the last.
            /// </summary>
            public bool SetIsLastOperationAtTheEndOfErrorRecovery { get; set; }

            /// <summary>
            /// Compares codes only, ascending; for example 0x10 against 0x20 gives -1.
            /// </summary>
            public int CompareTo(RunError other)
            {
                if (Code < other.Code) return -1;
                if (Code > other.Code) return 1;
                return 0;
            }
        }
    }
}
