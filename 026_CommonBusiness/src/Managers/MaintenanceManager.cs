/*
 * Runs named maintenance sequences through operation runners made by the operation factory, and
 * nests embedded sequences by pushing the suspended host runner onto a stack.
 * PrepareForMaintenance finds the sequence, sets the manager's state, creates and subscribes a
 * runner, optionally opens a maintenance database record, and starts the runner on a background
 * task. Runner events then drive the rest: an embed request pushes the host and starts the child,
 * a completion pops the host to resume or cancel it, and a cancellation tears the whole stack
 * down. Runners that leave are parked in a waiting list until their OperationRunnerEnded event
 * disposes them. A print-job primitive saves the stack to the shutdown repository, and
 * ContinueFromSnapshot rebuilds it. Initialize must run before the public entry points, which
 * throw InvalidOperationException otherwise.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Helpers;
using Common.Business.Interfaces;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Business.Interfaces.StateMachines;
using Common.Business.ManagersArgs;
using Common.Business.Operations;
using Common.DataAccess.Entities;
using Common.DataAccess.Interfaces;
using Common.Hardware.Interfaces.Printer;
using Common.Hardware.Printer;
using Common.Services;
using Common.Services.Errors;
using Common.Services.Interfaces;
using Common.UniLogger.Logging;
using Common.Utilities;
using static MTConnectCycloneAdapter.MTConnectCommon;
using Jaldetia.Common.Utilities;
using Jaldetia.Common.Utilities.Events;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.Managers
{
    public class MaintenanceManager : ManagerBase, IMaintenanceManager, IMaintenanceValidation, IMaintenanceSequencesInfo, IStartupSequence, IPrinterClient
    {
        /// <summary>
        /// Queue indexes for the ManagerExecuter; NumOfQueues is the queue count passed to its
        /// constructor, so with one real queue it equals 1 and GeneralMessageQueue is index 0.
        /// </summary>
        private enum ManagerQueues
        {
            GeneralMessageQueue,
            NumOfQueues,

        }

        private readonly IOperationFactory _operationFactory;
        private readonly IMaintenanceOperationDataManager _maintenanceOperationDataManager;
        private IList<IOperationSequence> _operationSequences;
        /// <summary>
        /// Runner that receives user responses, cancellations and status queries; it is set to null
        /// when a sequence ends or is cancelled with nothing left on the stack.
        /// </summary>
        private IOperationRunner _currentOperationRunner;
        /// <summary>
        /// Stored as an int so Interlocked can update it: 1 means in maintenance, 0 means not.
        /// </summary>
        private volatile int _inMaintenance;
        private string _currentMaintenanceSequence;
        private string _currentMaintenanceSequenceForUI;
        private bool _maintenanceShutdown;
        private bool _preparePrintFromMaintenance;
        private readonly object _lock;
        /// <summary>
        /// Host runners suspended while an embedded sequence runs; the top is the immediate host of
        /// the current runner and the bottom is the outermost sequence.
        /// </summary>
        private readonly Stack<IOperationRunner> _sequencesStack;
        private bool _printFromMaintenance;
        private readonly IMaintenanceDataManager _maintenanceDataManager;
        private readonly bool _verboseDbLog;
        /// <summary>
        /// Database record id of a sequence interrupted by a print job or reloaded from a snapshot,
        /// or -1 for none; OpenMaintenanceDataRecord reuses it instead of adding a new record.
        /// </summary>
        private long _suspenededSequenceDbRecordId;
        /// <summary>
        /// When true, the next PrepareForMaintenance reuses _currentOperationRunner as already set,
        /// instead of creating and subscribing a new runner, and then resets the flag.
        /// </summary>
        private bool _isReloadedFromSnapshot;
        private readonly IPrinter _printer;
        private bool _resetSequenceCancelledByUserError;
        /// <summary>
        /// Shared list of filtered errors keyed by error code in Item1; Cancel empties it through
        /// RemoveErrorFromFilter.
        /// </summary>
        private readonly ConcurrentList<Tuple<uint, string>> _errorFilter;
        private readonly IShutdownStateRepository _repository;
        private readonly ITelnedexSolvatoFsm _systemDirector;
        /// <summary>
        /// Serialises starting a sequence, handling an embed request and Cancel;
        /// PrepareForMaintenance re-enters it from OnEmbeddedSequence on the same thread, which
        /// Monitor-based C# locks allow.
        /// </summary>
        private readonly object _embCreationLock = new object();
        private readonly IParameterManager _parameterManager;

        private readonly IMaterialManager _materialManager;
        private readonly IWetWasteManager _wetWasteManager;
        private bool _isLastOperation;
        private bool _isBitRunning;
        private bool _preventResume;
        private bool _isPrintFromMaintenaceCanceled;
        /// <summary>
        /// Runners that have left the current slot or the stack but may still raise events; they
        /// are matched by sequence name and disposed when that runner reports it has ended.
        /// </summary>
        private List<IOperationRunner> _listOfOperationRunnersWaitingToBeDeleted;
        private bool _isRunningMaintenanceService;
        private IList<IWizardSequence> _wizardSequences;
        /// <summary>
        /// Runs headboard and printhead database updates queued by the Update methods on the
        /// executer's own queue, not on the caller's thread.
        /// </summary>
        private readonly ManagerExecuter _managerExecuter;
        /// <summary>
        /// Warning flag copied from the last completed or print-job runner and passed on when host
        /// runners are cancelled.
        /// </summary>
        private bool _cancelledByWarning;

        public event Action CleanByUserCancelAction;

        public event EventHandler<WizardStatusChangedEventArgs> WizardStatusChanged;
        public object SequenceCreationLock { get; private set; }

        /// <summary>
        /// Throws ArgumentNullException for a null factory, operation data manager, maintenance
        /// data manager, printer, error filter, repository or system director; the parameter,
        /// material and wet-waste managers are stored as given. The record id, progress and last
        /// prompt index all start at -1.
        /// </summary>
        public MaintenanceManager(IOperationFactory operationFactory,
            IMaintenanceOperationDataManager maintenanceOperationDataManager,
            IMaintenanceDataManager maintenanceDataManager,
            IPrinter printer,
            Common.Services.Interfaces.Errors.IErrorHandler errorHandler,
            IShutdownStateRepository repository,
            bool verboseDbLog,
            ConcurrentList<Tuple<uint, string>> errorFilter,
            ITelnedexSolvatoFsm systemDirector, 
            IParameterManager parameterManager, 
            IMaterialManager materialManager, 
            IWetWasteManager wetWasteManager)
            : base(errorHandler)
        {
            if (operationFactory == null) throw new ArgumentNullException("operationFactory");
            if (maintenanceOperationDataManager == null) throw new ArgumentNullException("maintenanceOperationDataManager");
            if (maintenanceDataManager == null) throw new ArgumentNullException("maintenanceDataManager");
            if (printer == null)  throw new ArgumentNullException("printer");
            if (errorFilter == null) throw new ArgumentNullException("errorFilter");
            if (repository == null) throw new ArgumentNullException("repository");
            if (systemDirector == null) throw new ArgumentNullException("systemDirector");

            _operationFactory = operationFactory;
            // Subscribed so the sequence lists are reloaded whenever the factory reports a
            // configuration change; Dispose removes this handler.
            _operationFactory.MaintenanceConfigurationUpdated += OnMaintenanceConfigurationChanged;

            _maintenanceOperationDataManager = maintenanceOperationDataManager;
            _lock = new object();
            _sequencesStack = new Stack<IOperationRunner>();
            _maintenanceDataManager = maintenanceDataManager;
            _verboseDbLog = verboseDbLog;
            _suspenededSequenceDbRecordId = -1;
            GenericEstimatedCompletionTime = DateTime.Now;
            GenericProgress = -1;
            _printer = printer;
            _errorFilter = errorFilter;
            _repository = repository;
            _systemDirector = systemDirector;
            SequenceCreationLock = new object();
            _isReloadedFromSnapshot = false;
            _parameterManager = parameterManager;
            _materialManager = materialManager;
            _wetWasteManager = wetWasteManager;
            IsLastOperation = false;
            IsPrintFromMaintenaceCanceled = false;
            LastTopLevelSequenceStartTime = DateTime.MinValue;
            _lastUserPromptIndex = -1;
            _listOfOperationRunnersWaitingToBeDeleted = new List<IOperationRunner>();
            // Full name of the declaring type, found by reflection; it is used as the printer
            // client name and as the executer's name.
            _registeredClassName = MethodBase.GetCurrentMethod().DeclaringType.FullName;
            _managerExecuter = new ManagerExecuter((int)ManagerQueues.NumOfQueues, _registeredClassName);
        }

        /// <summary>
        /// The name we would want to be seen by the printer for us, even if the assembly will be changed
        /// </summary>
        public string PrinterClientName
        {
            get
            {
                return _registeredClassName;
            }
        }

        /// <summary>
        /// Locks the stack because runner events, Cancel and snapshot code change it from other
        /// threads.
        /// </summary>
        private bool IsSequenceStackPopulated()
        {
            lock (_sequencesStack)
            {
                return _sequencesStack.Any();
            }
        }

        /// <summary>
        /// Loads the sequence and wizard lists before base initialization, so lookups by name have
        /// data once initialization completes.
        /// </summary>
        public override void Initialize()
        {
            CreateOperations();
            base.Initialize();
        }

        #region IMaintenanceManager implementation

        public bool InMaintenance
        {
            get
            {
                return _inMaintenance == 1;
            }
            private set
            {
                // Returns early when the value is unchanged, so the change notification is raised
                // only on a real transition.
                if (value == (_inMaintenance==1))
                    return;
                Interlocked.Exchange(ref _inMaintenance, value ? 1 : 0);
                Interlocked.MemoryBarrier(); // Full memory barrier for coherence...
                NotifyPropertyChanged("", "InMaintenance");
            }
        }

        public IStateMachine StateMachine { get; set; }
        public bool DoNotResume { get; private set; }
        public bool CancelledByUser { get; set; }
        public bool CancelledByError { get; set; }
        public bool CancelledByRunPrintJob { get; set; }
        public bool CancelledByTimeout { get; set; }
        public bool CancelledDuringReadyToPrint { get; set; }
        public DateTime LastTopLevelSequenceStartTime { get; private set; }

        /// <summary>
        /// Name of the sequence the manager is running, or NoSequence ("None") when idle.
        /// </summary>
        public string CurrentMaintenanceSequence
        {

            get
            {
                return _currentMaintenanceSequence;
            }

            private set
            {
                if (value == _currentMaintenanceSequence)
                    return;
                _currentMaintenanceSequence = value;
                Logger.Log(LogLevel.Trace, "CurrentMaintenanceSequence changed to " + _currentMaintenanceSequence);
                NotifyPropertyChanged("", "CurrentMaintenanceSequence");
            }
        }

        /// <summary>
        /// Kept apart from CurrentMaintenanceSequence because on a print-job cancellation the
        /// completion handler keeps the sequence name in CurrentMaintenanceSequence while setting
        /// this one to NoSequence.
        /// </summary>
        public string CurrentMaintenanceSequenceForUI
        {

            get
            {
                return _currentMaintenanceSequenceForUI;
            }

            private set
            {
                if (value == _currentMaintenanceSequenceForUI)
                    return;
                _currentMaintenanceSequenceForUI = value;
                Logger.Log(LogLevel.Trace, "CurrentMaintenanceSequenceForUI changed to " + _currentMaintenanceSequenceForUI);
                NotifyPropertyChanged("", "CurrentMaintenanceSequenceForUI");
            }
        }

        public bool MaintenanceShutdown
        {
            get { return _maintenanceShutdown; }
            private set
            {
                if (value != _maintenanceShutdown)
                {

                    _maintenanceShutdown = value;
                    NotifyPropertyChanged("", "MaintenanceShutdown");
                }
            }
        }

        public bool PrintFromMaintenance
        {
            get
            {
                return _printFromMaintenance;
            }
            private set
            {
                if (value == _printFromMaintenance)
                    return;
                _printFromMaintenance = value;
                Logger.Log(LogLevel.Info,
                    $"PrintFromMaintenance changed to {_printFromMaintenance}.");
                NotifyPropertyChanged("", "PrintFromMaintenance");
            }
        }

        /// <summary>
        /// Set by StartPrintJobFromMaintenance when a print job primitive interrupts a sequence;
        /// while true, new sequences are not treated as top level. Callers see it through
        /// IsPrintFromMaintenance.
        /// </summary>
        private bool PreparePrintFromMaintenance
        {
            get
            {
                return _preparePrintFromMaintenance;
            }
            set
            {
                if (value == _preparePrintFromMaintenance)
                    return;
                _preparePrintFromMaintenance = value;
                Logger.Log(LogLevel.Info,
                    $"PreparePrintFromMaintenance changed to {_preparePrintFromMaintenance}.");
                NotifyPropertyChanged("", "PreparePrintFromMaintenance");
            }
        }

        public bool ResetSequenceCancelledByUserError
        {
            get
            {
                return _resetSequenceCancelledByUserError;
            }
            // Works as a pulse: the field holds the assigned value while NotifyPropertyChanged
            // runs and the opposite value afterwards, so setting true leaves the getter returning
            // false.
            private set
            {
                _resetSequenceCancelledByUserError = value;
                NotifyPropertyChanged("", "ResetSequenceCancelledByUserError");
                _resetSequenceCancelledByUserError = !value;
            }
        }

        public IOperationRunnerInfo CurrentOperationRunner => _currentOperationRunner;

        #endregion

        #region Implementation of IOperationRunnerInfo

        public event EventHandler<PromptUserEventArgs> PromptUser;

        public event EventHandler<NewPrimitiveActivatedEventArgs> NewPrimitiveActivated;

        public event EventHandler<GenericProgressEventArgs> GenericProgressEvent;
        
        public IOperation CurrentOperation => _currentOperationRunner?.CurrentOperation;

        public IList<IInJobMaintenanceSequence> InJobMaintenanceList => _operationFactory.InJobMaintenanceList;

        public IOperationSequence PrePrintSequence => _operationFactory.PrePrintSequence;
        
        public IOperationSequence PostPrintSequence => _operationFactory.PostPrintSequence;

        public IOperationSequence ShutdownSequence => _operationFactory.ShutdownSequence;

        public IOperationSequence RestartSequence => _operationFactory.RestartSequence;

        public IOperationSequence RestartAfterInstallationSequence => _operationFactory.RestartAfterInstallationSequence;

        public IOperationSequence StartupSequence => _operationFactory.StartupSequence;

        public IOperationSequence ReadyToPrintSequence => _operationFactory.ReadyToPrintSequence;

        public IOperationSequence ServiceSequence => _operationFactory.ServiceSequence;

        public IOperationSequence BitSequence => _operationFactory.BitSequence;

        /// <summary>
        /// Returns the factory's list reference under the lock; CreateOperations replaces the
        /// reference rather than changing the list.
        /// </summary>
        public IList<IWizardSequence> WizardSequenceList
        {
            get
            {
                lock (_lock)
                {
                    return _wizardSequences; // these are read-only
                }
            }
        }

        /// <summary>
        /// Compares by UniqueName, case-sensitive, and skips null entries in the wizard list.
        /// </summary>
        public bool IsWizardSequence(string sequence)
        {
            lock (_lock)
            {
                return _wizardSequences.Any(item => (item != null) && (item.UniqueName == sequence));
            }
        }

        public string NoSequence => "None";

        public bool IsPrintFromMaintenance => PreparePrintFromMaintenance;

        /// <summary>
        /// LINQ Last on a Stack enumerates from top to bottom, so it yields the outermost host.
        /// Example: sequence A embeds B and B embeds C; the stack holds B above A, so A is returned
        /// while C runs. With an empty stack it returns the current sequence name.
        /// </summary>
        public string CurrentMasterSequence
            =>
                IsSequenceStackPopulated() ? _sequencesStack.Last().CurrentSequenceName : _currentMaintenanceSequence;

        /// <summary>
        /// Each check returns false when there is no master sequence name; the first and third
        /// ignore case, and the HRW check needs an exact match.
        /// </summary>
        public bool IsInitialPrinterSetupWizardInProgress => CurrentMasterSequence?.ToLower().Contains("initial printer setup wizard") ?? false;
        public bool IsHrwInProgress => CurrentMasterSequence?.Equals("TELNEDEX HRW") ?? false;
        public bool IsThermistorCalibrationWizardInProgress => CurrentMasterSequence?.ToLower().Contains("thermistor calibration") ?? false;

        /// <summary>
        /// Lists in-use sequences whose type is Wizard or the default enum value; it is null until
        /// CreateOperations has loaded the list.
        /// </summary>
        public string[] MaintenanceSequences
        {
            get
            {
                lock (_lock)
                {
                    return
                        _operationSequences?.Where(o => (o != null) && o.InUse && ((o.SequenceType == default(OperationSequenceType)) || (o.SequenceType == OperationSequenceType.Wizard))).Select(o => o.UniqueName).ToArray();
                }
            }
        }

        public string PrintJob { get; private set; }

        public int GenericProgress { get; private set; }

        public DateTime GenericEstimatedCompletionTime { get; private set; }

        #endregion Implementation of IOperationRunner

        public void RegisterToPrinter()
        {
            _printer.RegisterToPrinterClients(this);
        }

        /// <summary>
        /// Returns true only when the factory's name list contains an exact match; a null name list
        /// gives false.
        /// </summary>
        public bool IsValidMaintenanceSequence(string sequenceName)
        {
            return _operationFactory.SequenceNames?.FirstOrDefault(s => s == sequenceName) != null;
        }
        private readonly string _registeredClassName;
        private int _lastUserPromptIndex;
        /// <summary>
        /// Starts a sequence by name, or resumes the runner prepared by a snapshot reload, at
        /// indexToStart. Returns false when the name is not in the loaded sequences, and true once
        /// the runner has been queued on a background task, before it has run anything. Callers
        /// include the UI, OnEmbeddedSequence for children and the completion handler for reloaded
        /// hosts.
        /// </summary>
        public bool PrepareForMaintenance(string sequenceName, bool logToDb = false, int indexToStart = OperationRunner.IndexToStartValue, bool isTopLevelSequence = true)
        {
            if (!IsInitialized)
                throw new InvalidOperationException("Not initialized");

            // avoid handling user cancellation while all
            // the maintenance data is being copied aside
            lock (_embCreationLock)
            {
                // Each new start clears any do-not-resume request left by an earlier Cancel or
                // user cancellation.
                DoNotResume = false;
                IOperationSequence seq;
                lock (_lock)
                    seq = _operationSequences?.FirstOrDefault(o => (o != null) && (o.UniqueName == sequenceName));

                if (seq == null)
                {
                    Logger.Log(LogLevel.Info, "OperationRunner failed to load sequence " + sequenceName);
                    return false;
                }


                // A sequence counts as top level only when the caller asks for it, no
                // print-from-maintenance is being prepared and no host is suspended. Example: a UI
                // start with an empty stack stays true; a child started by OnEmbeddedSequence
                // passes false and stays false.
                isTopLevelSequence = isTopLevelSequence && !PreparePrintFromMaintenance && !IsSequenceStackPopulated();
                Logger.Log(LogLevel.Info, $"IsTopLevelSequence {isTopLevelSequence}. SequenceName= {sequenceName}");

                // The per-sequence state is reset only for a fresh top-level start from the first
                // index, so embedded children and resumed runs keep the operation data and timing
                // of their host sequence.
                if ((!IsSequenceStackPopulated() && indexToStart == OperationRunner.IndexToStartValue) && isTopLevelSequence)
                {
                    _maintenanceOperationDataManager.ClearMaintenanceOperationData();  // makes sure we always start with empty MOD, if we start maitenance from CM 
                    PreventResume = false;
                    ResetSequenceCancelledByUserError = true;
                    _lastUserPromptIndex = -1;
                    LastTopLevelSequenceStartTime = DateTime.Now;
                    if (seq.SequenceType == OperationSequenceType.Wizard)
                    {
                        UnifiedLogger.Log($"Wizard begin {seq.UniqueName} {LastTopLevelSequenceStartTime:yyyy/MM/dd HH:mm:ss fff}");
                    }
                }

                // Flags are set before the runner exists so observers see the manager in
                // maintenance as soon as the sequence is registered.
                MaintenanceShutdown = false;
                InMaintenance = true;
                StopWizard = StopWizard.None;
                Logger.Log(LogLevel.Info, "InMaintenance = true, now the sequence is really registered");

                CurrentMaintenanceSequence = sequenceName;
                CurrentMaintenanceSequenceForUI = CurrentMaintenanceSequence;
                // Wizards push their material and waste preconditions to the material and
                // wet-waste managers before the runner starts, then announce that they have
                // started.
                if (IsWizardSequence(sequenceName))
                {
                    SetNeededPreconditions(sequenceName);
                    WizardStatusChanged?.RaiseEvent(this, new WizardStatusChangedEventArgs(seq?.UniqueName, WizardAction.Started));
                } 

                if (!_isReloadedFromSnapshot)
                {
                    // The predicate passed to the runner masks the system director's current
                    // properties and is true only when the CanRunMaintenance bit is set, so the
                    // runner can check at any time whether maintenance is still allowed.
                    _currentOperationRunner = _operationFactory.CreateOperationRunner(seq, _maintenanceOperationDataManager, () => (_systemDirector.CurrentProperties & TelnedexSolvatoStateProperty.CanRunMaintenance) == TelnedexSolvatoStateProperty.CanRunMaintenance, "MaintenanceManager");
                    _currentOperationRunner.StatusChanged += OnOperationStatusChanged;
                    _currentOperationRunner.PromptUser += OnPromptUser;
                    _currentOperationRunner.NewPrimitiveActivated += OnNewPrimitiveActivated;

                    _currentOperationRunner.Cancelled += OnOperationCancelled;
                    _currentOperationRunner.OperationRunnerEnded += OnOperationRunnerEnded;
                    _currentOperationRunner.OperationRunnerWizardStatusChanged += OnOperationRunnerWizardStatusChanged;
                    _currentOperationRunner.EmbedSequence += OnEmbeddedSequence;
                    _currentOperationRunner.PropertyChanged += OnOperationRunnerPropertyChanged;
                    _currentOperationRunner.ClearCacheEvent += OnClearCache;
                    _currentOperationRunner.GenericProgressEvent += OnOpRnrGenericProgress;
                    // Only wizards and the startup sequence may commit cached parameters; other
                    // runners can only clear the cache.
                    if (IsWizardSequence(sequenceName) || sequenceName == StartupSequence.UniqueName)
                    {
                        Logger.Log(LogLevel.Info, "Subscribe for commit cache event for sequence = " + sequenceName);
                        _currentOperationRunner.CommitCacheEvent += OnCommitCache;
                    }
                }
                else
                {
                    // The flag is consumed here, so only one PrepareForMaintenance call reuses a
                    // reloaded runner.
                    _isReloadedFromSnapshot = false;
                }

                NotifyPropertyChanged("CurrentOperationRunner", "PrepareForMaintenance");
                // A record is opened only on request or with verbose logging; if a suspended
                // record id is pending, that record is reopened instead of a new one being added.
                if (logToDb || _verboseDbLog) _currentOperationRunner.DbRecordId = OpenMaintenanceDataRecord(seq.UniqueName, seq.Guid, seq.Alert);
                // Runs on the thread pool so the caller, which may be handling a runner event
                // under _embCreationLock, is not blocked for the length of the sequence.
                Task.Run(() =>
                {
                    _currentOperationRunner.Run(indexToStart, isTopLevelSequence, null, LastTopLevelSequenceStartTime);
                });
                return true;
            }
        }

        /// <summary>
        /// Commits all cached parameter tables and then clears them, so later reads do not hit
        /// stale cache entries.
        /// </summary>
        private void OnCommitCache(object sender, EventArgs e)
        {
            _parameterManager.CommitCacheAllTables();
            _parameterManager.ClearCacheAllTables();
        }

        private void OnClearCache(object sender, EventArgs e)
        {
            _parameterManager.ClearCacheAllTables();
        }
        /// <summary>
        /// Stores the runner's percentage and estimated completion time, then re-raises the same
        /// arguments with this manager as sender; arguments of any other type are ignored.
        /// </summary>
        private void OnOpRnrGenericProgress(object sender, EventArgs e)
        {
            if (e is GenericProgressEventArgs)
            {
                GenericEstimatedCompletionTime = (e as GenericProgressEventArgs).EstimatedCompletionTime;
                GenericProgress = (e as GenericProgressEventArgs).PercentDone;
                GenericProgressEvent?.RaiseEvent(this, e as GenericProgressEventArgs);
            }
        }
      
        /// <summary>
        /// Mirrors the current runner's IsLastOperation through OnOperationRunnerPropertyChanged,
        /// and is also set to true by CancelSequenceOperations.
        /// </summary>
        public bool IsLastOperation
        {
            get { return _isLastOperation; }
            set
            {
                if (value == _isLastOperation)
                    return;
                _isLastOperation = value;
                Logger.Log(LogLevel.Info,
                    $"IsLastOperation of MaintenanceManager changed to {_isLastOperation}.");
                NotifyPropertyChanged("", "IsLastOperation");
            }
        }

        public bool IsBitRunning
        {
            get { return _isBitRunning; }
            set
            {
                if (value == _isBitRunning)
                    return;
                _isBitRunning = value;
                Logger.Log(LogLevel.Info,
                    $"IsBitRunning of MaintenanceManager changed to {_isBitRunning}.");
                NotifyPropertyChanged("", "IsBitRunning");
            }
        }

        public bool IsSystemInService => _systemDirector.CurrentState == TelnedexSolvatoStateId.Service;

        /// <summary>
        /// Reset to false at each fresh top-level start.
        /// </summary>
        public bool PreventResume
        {
            get
            {
                return _preventResume;
            }
            set
            {
                if (value == _preventResume)
                    return;
                _preventResume = value;
                Logger.Log(LogLevel.Info,
                    $"PreventResume of MaintenanceManager changed to {value}.");
                NotifyPropertyChanged("", "PreventResume");
            }
        }

        public bool IsPrintFromMaintenaceCanceled
        {
            get { return _isPrintFromMaintenaceCanceled; }
            set
            {
                if (value == _isPrintFromMaintenaceCanceled)
                    return;
                _isPrintFromMaintenaceCanceled = value;
                Logger.Log(LogLevel.Info,
                    $"IsSpecialWizardLastOperation of MaintenanceManager changed to {_isPrintFromMaintenaceCanceled}.");
                NotifyPropertyChanged("", "IsPrintFromMaintenaceCanceled");
            }
        }

        public bool IsRunningMaintenanceService
        {
            get { return _isRunningMaintenanceService; }
            set
            {
                if (value == _isRunningMaintenanceService)
                    return;
                _isRunningMaintenanceService = value;
                Logger.Log(LogLevel.Info,
                    $"IsRunningMaintenanceService changed to {_isRunningMaintenanceService}.");
                NotifyPropertyChanged("", "IsRunningMaintenanceService");
            }
        }

        /// <summary>
        /// Set by HandleUserResponse, and reset to None when a new prompt operation becomes
        /// current.
        /// </summary>
        public UserResponse LastUserResponseSincePrompt { get; private set; }

        public string UpdateMaintenanceOperationData => _maintenanceOperationDataManager.UpdateMaintenanceOperationData;

        public IMaintenanceOperationDataManager MaintenanceOperationDataManager => _maintenanceOperationDataManager;

        public StopWizard StopWizard { get; set; }

        /// <summary>
        /// Records the response even when no runner is active, then returns false in that case;
        /// otherwise it forwards the response and parameter to the current runner.
        /// </summary>
        public bool HandleUserResponse(UserResponse response, object parameter = null)
        {
            if (!IsInitialized)
                throw new InvalidOperationException("Not initialized");
            LastUserResponseSincePrompt = response;
            if (_currentOperationRunner == null)
                return false;
            _currentOperationRunner.HandleUserResponse(response, parameter);
            return true;
        }

        public void ResetLastUserResponse()
        {
            LastUserResponseSincePrompt = UserResponse.None;
        }

        /// <summary>
        /// Replaces any stored state. The current runner is written at depth 0 with the indexes
        /// passed in, then each stacked host is written at depth 1, 2 and so on in top-to-bottom
        /// order. Example: A embeds B, B embeds C and C starts a print job; the rows are C at 0, B
        /// at 1 and A at 2.
        /// </summary>
        private void SaveSnapshot(int nextOperationIndex, int index)
        {
            ClearSnapshot();
            var depth = 0;
            Logger.Log(LogLevel.Info, $"Saving snapshot of Sequence: {_currentOperationRunner.CurrentSequenceName}, index: {index}, nextIndex: {nextOperationIndex}, depth: {depth}, isTopLevel: {_currentOperationRunner.IsTopLevelSequence}, MaintenanceDBRecordID: {_currentOperationRunner.DbRecordId}.");
            _repository.SaveShutdownState(_currentOperationRunner.CurrentSequenceName, nextOperationIndex, index, depth,
                0, _currentOperationRunner.DbRecordId, _currentOperationRunner.IsTopLevelSequence);
            // save operations stack 
            lock (_sequencesStack)
            {
                foreach (var opr in _sequencesStack)
                {
                    depth++;
                    Logger.Log(LogLevel.Info, $"Saving snapshot of Sequence: {opr.CurrentSequenceName}, index: {opr.CurrentOperation.Index}, nextIndex: {opr.CurrentOperation.NextOperationIndex}, depth: {depth}, isTopLevel: {opr.IsTopLevelSequence}, MaintenanceDBRecordID: {opr.DbRecordId}.");
                    _repository.SaveShutdownState(opr.CurrentSequenceName, opr.CurrentOperation.NextOperationIndex,
                        opr.CurrentOperation.Index, depth, 0, opr.DbRecordId, opr.IsTopLevelSequence);
                }
            }
            // A fresh snapshot never counts as reloaded; only ContinueFromSnapshot sets the flag.
            _isReloadedFromSnapshot = false;
        }

        private void ClearSnapshot()
        {
            Logger.Log(LogLevel.Info, "Clearing sequences stack.");
            _repository.ClearAllShutdownStates();
        }

        /// <summary>
        /// Rebuilds the runner stack saved by SaveSnapshot and returns the sequence name and saved
        /// next index to resume, or an empty name and -1 when nothing was saved. Exceptions while
        /// rebuilding are logged, not rethrown, and the repository is cleared in every case, so a
        /// snapshot is used at most once.
        /// </summary>
        public Tuple<string, int> ContinueFromSnapshot()
        {
            Logger.Log(LogLevel.Info, "Continue from snapshot.");
            try
            {
                var nestedSequences = _repository.FindNestedSequences();
                // Rows are expected in descending depth. Example: for three rows, depths 2, 1 and
                // 0 each match maxDepth - 1 in turn; a row out of order is logged as Fatal but
                // still rebuilt, and maxDepth stays unchanged.
                var maxDepth = nestedSequences.Count;
                foreach (var nestedSequence in nestedSequences)
                {
                    var nestedSequenceName = nestedSequence.Sequence;
                    var nextIndex = nestedSequence.NextIndex;
                    var currentIndex = nestedSequence.CurrentIndex;
                    var depth = nestedSequence.Depth;
                    var isTopLevel = nestedSequence.IsTopLevel;
                    var dbId = nestedSequence.MaintDbRecordId;
                    if (depth == maxDepth - 1)
                    {
                        maxDepth = depth;
                    }
                    else
                    {
                        Logger.Log(LogLevel.Fatal, "inconsitency in depths of sequences");
                    }
                    Logger.Log(LogLevel.Info, $"Recovered from DB Sequence: {nestedSequenceName}, currentIndex: {currentIndex}, nextIndex: {nextIndex}, depth: {depth}, isTopLevel: {isTopLevel}, MaintenanceDBRecordID: {dbId}.");
                    var sequence = _operationSequences?.FirstOrDefault(o => (o != null) && (o.UniqueName == nestedSequenceName));
                    var operationRunner =
                        _operationFactory.CreateOperationRunner(sequence, _maintenanceOperationDataManager, () => (_systemDirector.CurrentProperties & TelnedexSolvatoStateProperty.CanRunMaintenance) == TelnedexSolvatoStateProperty.CanRunMaintenance,
                            nextIndex, currentIndex, dbId, isTopLevel, depth, "MaintenanceManager");
                    Logger.Log(LogLevel.Info, $"Adding the sequence: {operationRunner.CurrentSequenceName}, index: {currentIndex}, nextIndex: {nextIndex}, depth: {depth}, isTopLevel: {isTopLevel} back in the stack.");
                    lock (_sequencesStack)
                    {
                        // Pushing from the deepest row down puts the outermost sequence at the
                        // bottom and the depth-0 runner on top, which restores the layout
                        // SaveSnapshot wrote.
                        _sequencesStack.Push(operationRunner);
                    }

                    operationRunner.StatusChanged += OnOperationStatusChanged;
                    operationRunner.PromptUser += OnPromptUser;
                    operationRunner.NewPrimitiveActivated += OnNewPrimitiveActivated;
                    operationRunner.Cancelled += OnOperationCancelled;
                    operationRunner.OperationRunnerEnded += OnOperationRunnerEnded;
                    operationRunner.OperationRunnerWizardStatusChanged += OnOperationRunnerWizardStatusChanged;
                    operationRunner.EmbedSequence += OnEmbeddedSequence;
                    operationRunner.PropertyChanged += OnOperationRunnerPropertyChanged;
                    operationRunner.ClearCacheEvent += OnClearCache;
                    operationRunner.GenericProgressEvent += OnOpRnrGenericProgress;
                    if (IsWizardSequence(operationRunner.CurrentSequenceName) || operationRunner.CurrentSequenceName == StartupSequence.UniqueName)
                    {
                        Logger.Log(LogLevel.Info, "Subscribe for commit cache event for sequence = " + operationRunner.CurrentSequenceName);
                        operationRunner.CommitCacheEvent += OnCommitCache;
                    }
                    // Passing Started skips the cancel-reason mapping in
                    // UpdateMaintenanceDataRecord; that method decides whether anything is
                    // written.
                    UpdateMaintenanceDataRecord(operationRunner, MaintenanceDbStatus.Started);
                }
            }
            catch (Exception e)
            {
                Logger.Log(LogLevel.Exception, "Exception thrown while reloading sequences from database in ContinueFromSnapshot()");
                Logger.Log(e);
            }
            _repository.ClearAllShutdownStates();
            if (IsSequenceStackPopulated())
            {
                lock (_sequencesStack)
                {
                    // The depth-0 runner leaves the stack and becomes current, leaving its hosts
                    // suspended above one another as before.
                    _currentOperationRunner = _sequencesStack.Pop();
                }
                // The next PrepareForMaintenance reuses this runner and its database record
                // instead of creating new ones.
                _suspenededSequenceDbRecordId = _currentOperationRunner.DbRecordId;
                _isReloadedFromSnapshot = true;
                Logger.Log(LogLevel.Info, $"Running sequence: {_currentOperationRunner.CurrentSequenceName} from index: {_currentOperationRunner.SavedNextOperationIndex}");
                return new Tuple<string, int>(_currentOperationRunner.CurrentSequenceName,
                    _currentOperationRunner.SavedNextOperationIndex);
            }
            // With no saved state, all reload and print-job markers are reset so a later start
            // begins clean.
            _currentOperationRunner = null;
            _suspenededSequenceDbRecordId = -1;
            _isReloadedFromSnapshot = false;
            CancelledByRunPrintJob = false;
            Logger.Log(LogLevel.Info, "stack is empty!");
            return new Tuple<string, int>(string.Empty, -1);
        }

        /// <summary>
        /// This function waits until the maintenance manager is no longer stuck in an ApplicationState.Transitioning state. Returns false if this is the case after the timeout expires.
        /// </summary>
        /// <returns></returns>
        private bool WaitUntilApplicationStateIsNotTransitioning()
        {
            // Polls every 100 ms for up to five seconds, so about 50 checks; on timeout it returns
            // false and the caller continues anyway.
            DateTime timeoutToUse = DateTime.Now + TimeSpan.FromSeconds(5);
            while (StateMachine.State == ApplicationState.Transitioning)
            {
                Task.Delay(100).Wait();
                if (timeoutToUse <= DateTime.Now)
                {
                    // escape condition so we don't get caught in an infinite loop
                    break;
                }
            }

            return (StateMachine.State != ApplicationState.Transitioning);
        }

        /// <summary>
        /// Cancels the current runner and, unless this is a resumable non-user cancel, also every
        /// suspended host. Returns false when no runner is active. resume false sets DoNotResume;
        /// cancelledByUser sets StopWizard to User.
        /// </summary>
        public bool Cancel(bool resume = true, bool cancelledByUser = true)
        {
            // we spin until the currentoperation has set the state to error before attemping to use it or it could be null.
            if (StateMachine.State == ApplicationState.Transitioning)
            {
                Logger.Log(LogLevel.Info, $"Start - WaitUntilApplicationStateIsNotTransitioning: ApplicationState = {StateMachine.State}");
                var ok = WaitUntilApplicationStateIsNotTransitioning();
                Logger.Log(LogLevel.Info, $"End - WaitUntilApplicationStateIsNotTransitioning: ApplicationState = {StateMachine.State}, ok = {ok}. Continue...");
            }

            // avoid handling user cancellation while all
            // the maintenance data is being copied aside
            lock (_embCreationLock)
            {
                Logger.Log(LogLevel.Info,
                    $"Entered to MaintenanceManager.Cancel(); " +
                    $"IsInitialized = {IsInitialized}; _currentOperationRunner sequence = {_currentOperationRunner?.CurrentSequence?.UniqueName}; " +
                    $"PreparePrintFromMaintenance = {PreparePrintFromMaintenance}; cancelledByUser = {cancelledByUser}; " +
                    $"ApplicationState = {StateMachine.State};");
                if (!IsInitialized)
                    throw new InvalidOperationException("Not initialized");
                if (_currentOperationRunner == null)
                    return false;
                CancelledByUser = cancelledByUser;
                // Any cancel that is not by the user, a print job or a timeout counts as an error.
                // Example: Cancel(true, false) with neither print-job nor timeout flag set gives
                // CancelledByError true.
                CancelledByError = !CancelledByUser && !CancelledByRunPrintJob && !CancelledByTimeout;
                _cancelledByWarning = false;
                if (CancelledByUser)
                    StopWizard = StopWizard.User;
                if (StateMachine.State == ApplicationState.Initializing ||
                    StateMachine.State == ApplicationState.Loading)
                    CancelledDuringReadyToPrint = true;
                // The stack is kept only for a resumable non-user, non-error cancel, for example
                // resume true while a print job or timeout is in progress. A user cancel, resume
                // false or an error cancel clears the stack.
                if (!(resume && !CancelledByUser) || CancelledByError)
                {
                    // Clearing the filter makes the printer report its active errors again, so
                    // errors hidden during the sequence show up once it is cancelled.
                    RemoveErrorFromFilter();
                    lock (_sequencesStack)
                    {
                        foreach (var opr in _sequencesStack)
                        {
                            lock (_listOfOperationRunnersWaitingToBeDeleted)
                            {
                                // Each host is cancelled with the manager's reasons, and an embed
                                // operation it is waiting on is released through Continue; the
                                // host is then parked until it reports that it has ended.
                                opr?.Cancel(CancelledByUser, CancelledByRunPrintJob, CancelledByTimeout);
                                (opr?.CurrentOperation as IEmbeddedSequenceContinue)?.Continue();
                                AddToWaitingListToBeDeleted(opr);
                            }
                        }
                        _sequencesStack.Clear();
                    }
                    _currentOperationRunner.WithinARunPrintJob = false;
                    // Print-from-maintenance state survives only a resumable, non-user cancel.
                    if (!resume || CancelledByUser)
                    {

                        PrintFromMaintenance = false;
                        PreparePrintFromMaintenance = false;
                    }
                }
                // The current runner is cancelled after its hosts, with the same reasons.
                _currentOperationRunner.Cancel(CancelledByUser, CancelledByRunPrintJob, CancelledByTimeout);
                (_currentOperationRunner?.CurrentOperation as IEmbeddedSequenceContinue)?.Continue();
                DoNotResume = !resume;
                // Progress returns to its idle value of -1 with the estimate set to now.
                GenericProgress = -1;
                GenericEstimatedCompletionTime = DateTime.Now;
                return true;
            }
        }
        /// <summary>
        /// Drops every print-from-maintenance marker and the stored job name without touching the
        /// runner stack.
        /// </summary>
        public void ClearPrintFromMaintenance()
        {
            PreparePrintFromMaintenance = false;
            if (_currentOperationRunner != null)
                _currentOperationRunner.WithinARunPrintJob = false;
            PrintJob = string.Empty;
            PrintFromMaintenance = false;
        }

        /// <summary>
        /// The record update runs first because it only marks the suspended record Cancelled while
        /// PreparePrintFromMaintenance is still true, which ClearPrintFromMaintenance then resets.
        /// The operations are cancelled on a background task.
        /// </summary>
        public void CancelPrintFromMaintenance(string sequenceName)
        {
            UpdateMaintenanceDataRecord(null, MaintenanceDbStatus.Stopped);
            _maintenanceOperationDataManager.ClearMaintenanceOperationData();
            ClearPrintFromMaintenance();
            Task.Run(() =>
            {
                CancelSequenceOperations(sequenceName);
            });
        }

        /// <summary>
        /// Clear stack and set state
        /// </summary>
        public void ClearSequenceStack()
        {
            Logger.Log(LogLevel.Info, "Clearing after Cancel.");
            lock (_sequencesStack)
            {
                foreach (var opr in _sequencesStack)
                {
                    lock (_listOfOperationRunnersWaitingToBeDeleted)
                    {
                        opr?.Cancel(CancelledByUser, CancelledByRunPrintJob, CancelledByTimeout);
                        (opr?.CurrentOperation as IEmbeddedSequenceContinue)?.Continue();
                        AddToWaitingListToBeDeleted(opr);
                    }
                }
                _sequencesStack.Clear();
            }

            InMaintenance = false;
            CurrentMaintenanceSequence = NoSequence;
            CurrentMaintenanceSequenceForUI = CurrentMaintenanceSequence;
            ClearSnapshot();
        }

        #region Implementation of IDisposable

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// Client code should not override. Client code should use the default
        /// implementation.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_operationFactory != null)
                {
                    _operationFactory.MaintenanceConfigurationUpdated -= OnMaintenanceConfigurationChanged;
                }
                if (_currentOperationRunner != null)
                {
                    Logger.Log(LogLevel.Trace, "Unsubscribe from _currentOperationRunner with SequenceName = " + _currentOperationRunner?.CurrentSequenceName);
                    UnSubscribeFromOperationRunner(_currentOperationRunner);
                    _currentOperationRunner?.Dispose();
                }
                if (_printer != null)
                {
                    _printer.RemoveFromPrinterClients(this);
                }
            }
        }

        #endregion Implementation of IDisposable

        /// <summary>
        /// Cancels every operation of the named sequence with a new token each, using the current
        /// runner's cancel reasons or, with no runner, a user cancel; IsLastOperation becomes true
        /// only when the sequence is found. An empty or unknown name does nothing.
        /// </summary>
        private void CancelSequenceOperations(string sequenceName)
        {
            if (!string.IsNullOrEmpty(sequenceName))
            {
                IOperationSequence seq;
                lock (_lock)
                    seq = _operationSequences?.FirstOrDefault(o => (o != null) && (o.UniqueName == sequenceName));
                if (seq != null)
                {
                    foreach (var op in seq.Operations)
                    {
                        var cancelTokenSource = new CancellationTokenSource();
                        op.Cancel(cancelTokenSource.Token, _currentOperationRunner?.CancelledByUser ?? true,
                            _currentOperationRunner?.CancelledByRunPrintJob ?? false, _currentOperationRunner?.CancelledByTimeout ?? false);
                    }
                    IsLastOperation = true;
                    Logger.Log(LogLevel.Info, $"IsLastOperation of MaintenanceManager changed to {IsLastOperation}");
                }
            }
        }

        /// <summary>
        /// True only when a print was prepared from maintenance and the print job primitive
        /// supplied a job name.
        /// </summary>
        private bool PrintFromMaintenanceReady()
        {
            return PreparePrintFromMaintenance && !string.IsNullOrEmpty(PrintJob);
        }

        /// <summary>
        /// Occurs when an operation runner has been cancelled. 
        /// </summary>
        /// <param name="sender">The caller of the event.</param>
        /// <param name="e">The operation runner event arguments.</param>
        private void OnOperationCancelled(object sender, SequenceCancelledEventArgs e)
        {
            if (e.SequenceName is null)
            {
                Logger.Log(LogLevel.Exception, "Passed wrong _currentOperationRunner.CurrentSequenceName - not a string.");
                return;
            }

            if (_currentOperationRunner == null)
            {
                Logger.Log(LogLevel.Trace, $"OperationCancelled for sequence: {e.SequenceName}, but _currentOperationRunner is already deleted (=null). Ignore...");
                return;
            }

            if (!e.SequenceName.Equals(_currentOperationRunner.CurrentSequenceName))
            {
                Logger.Log(LogLevel.Trace, $"OperationCancelled for sequence: {e.SequenceName}, but it is not _currentOperationRunner.CurrentSequenceName ({_currentOperationRunner.CurrentSequenceName}). Ignore...");
                return;
            }
            Logger.Log(LogLevel.Trace, $"OperationCancelled for _currentOperationRunner.CurrentSequenceName: {_currentOperationRunner.CurrentSequenceName}");

            if (PrintFromMaintenanceReady())
            {
                PrintFromMaintenance = true;
            }
            else
            {
                // The printer is told to leave maintenance unless the runner stopped on a pure
                // error; an error raised as a warning still counts. In service state the printer
                // is left alone.
                if (!_currentOperationRunner.CancelledByError || _currentOperationRunner.CancelledByWarning) //This means that an error occured so don't try to communicated with the printer at this point since it will surely fail
                {
                    if (!IsSystemInService)
                        _printer.LeaveMaintenanceState();
                    else
                        Logger.Log($"The system is in Service. Don't move printer to idle state.");
                }

                // A user cancel stops a later resume.
                if (_currentOperationRunner.CancelledByUser)
                {
                    DoNotResume = true;
                }
            }
            lock (_sequencesStack)
            {
                foreach (var opr in _sequencesStack)
                {
                    Logger.Log(LogLevel.Info, "MaintenanceManager  OnOperationCancelled");
                    UpdateMaintenanceDataRecord(opr);
                    lock (_listOfOperationRunnersWaitingToBeDeleted)
                    {
                        // Hosts are cancelled with the warning flag from the last completion, so
                        // they share the child's reason.
                        opr?.Cancel(CancelledByUser, CancelledByRunPrintJob, CancelledByTimeout, false, _cancelledByWarning);
                        (opr?.CurrentOperation as IEmbeddedSequenceContinue)?.Continue();
                        AddToWaitingListToBeDeleted(opr);
                    }
                }
                _sequencesStack.Clear();
            }

            lock (_listOfOperationRunnersWaitingToBeDeleted)
            {
                AddToWaitingListToBeDeleted(_currentOperationRunner);
                _currentOperationRunner = null;
            }

            InMaintenance = false;
            CurrentMaintenanceSequence = NoSequence;
            CurrentMaintenanceSequenceForUI = CurrentMaintenanceSequence;
            CancelledByRunPrintJob = false;
            CancelledByTimeout = false;
        }

        private void OnPromptUser(object sender, PromptUserEventArgs e)
        {
            Logger.Log(LogLevel.Info, $"MaintenanceManager raising dialog message;  PromptName = {e.PromptName}, UserAction = {e.UserAction}");
            // Re-raised with new arguments and this manager as sender, so subscribers never see
            // the runner.
            PromptUser?.RaiseEvent(this, new PromptUserEventArgs(e.PromptName, e.UserAction, e.Parameter));
        }

        private void OnNewPrimitiveActivated(object sender, NewPrimitiveActivatedEventArgs newPrimitiveActivatedEventArgs)
        {
            NewPrimitiveActivated?.RaiseEvent(this, newPrimitiveActivatedEventArgs);
        }

        /// <summary>
        /// Occurs when an operation runner has changed its status. 
        /// </summary>
        /// <param name="sender">The caller of the event.</param>
        /// <param name="e">The operation runner event arguments.</param>
        private void OnOperationStatusChanged(object sender, OperationStatusChangedEventArgs e)
        {
            switch (e.NewOperationStatus)
            {
                case OperationStatus.OperationComplete:
                    if (e.Parameter as string is null)
                    {
                        Logger.Log(LogLevel.Exception, "Passed wrong operationRunner.CurrentSequenceName - not a string.");
                        break;
                    }
                    string currentSequenceName = e.Parameter as string;
                    IOperationRunner operationRunner;
                    // Resolves which runner completed: the current one by sequence name, otherwise
                    // a parked runner of that name; completions from unknown runners are ignored.
                    lock (_listOfOperationRunnersWaitingToBeDeleted)
                    {
                        if (_currentOperationRunner == null)
                        {
                            if (!_listOfOperationRunnersWaitingToBeDeleted.Any(o => o.CurrentSequenceName.Equals(currentSequenceName)))
                            {
                                Logger.Log(LogLevel.Trace, "OperationComplete for sequence: " + currentSequenceName + ", but _currentOperationRunner = null and there is no this sequence in \"waiting for deletion\" list. Ignore...");
                                break;
                            }
                            else
                            {
                                operationRunner = _listOfOperationRunnersWaitingToBeDeleted.FirstOrDefault(o => o.CurrentSequenceName.Equals(currentSequenceName));
                            }
                        }
                        else if (!currentSequenceName.Equals(_currentOperationRunner.CurrentSequenceName))
                        {
                            if (!_listOfOperationRunnersWaitingToBeDeleted.Any(o => o.CurrentSequenceName.Equals(currentSequenceName)))
                            {
                                Logger.Log(LogLevel.Trace, $"OperationComplete for sequence: {currentSequenceName}, but it is not _currentOperationRunner.CurrentSequenceName ({_currentOperationRunner.CurrentSequenceName}). Ignore...");
                                break;
                            }
                            else
                            {
                                operationRunner = _listOfOperationRunnersWaitingToBeDeleted.FirstOrDefault(o => o.CurrentSequenceName.Equals(currentSequenceName));
                            }
                        }
                        else
                        {
                            operationRunner = _currentOperationRunner;
                        }
                    }
                    CancelledByError = operationRunner.CancelledByError;
                    _cancelledByWarning = operationRunner.CancelledByWarning;
                    // A completion by error tells the system director that an error is in process.
                    if (CancelledByError)
                    {
                        if (_cancelledByWarning) Logger.Log(LogLevel.Info, "cancelledByError and cancelledByWarning on seq. " + operationRunner.CurrentSequenceName);
                        else Logger.Log(LogLevel.Info, "cancelledByError on seq. " + operationRunner.CurrentSequenceName);
                        _systemDirector.EnqueueTrigger(TelnedexSolvatoTriggerId.ErrorManagerAddErrorInProcess);
                    }

                    CancelledByUser = operationRunner.CancelledByUser;
                    // skipSameStackDepth is true when the user, an error, a print job or a timeout
                    // ended the run; doNotCancelOtherRunners drops the print-job case. Example: a
                    // print-job cancel gives true and false, so CurrentMaintenanceSequence keeps
                    // the name while the UI name becomes None; a normal completion gives false for
                    // both.
                    var skipSameStackDepth = !(!CancelledByUser && !CancelledByError && !CancelledByRunPrintJob) ||
                                    CancelledByTimeout;
                    var doNotCancelOtherRunners = !(!CancelledByUser && !CancelledByError) || CancelledByTimeout;

                    Logger.Log(LogLevel.Trace, $"OperationComplete for _currentOperationRunner.CurrentSequenceName: {operationRunner.CurrentSequenceName}, isTopLevel: {operationRunner.IsTopLevelSequence}, CancelledByUser: {CancelledByUser}, CancelledByError: {CancelledByError}, CancelledByRunPrintJob: {CancelledByRunPrintJob}, CancelledByTimeout: {CancelledByTimeout}");
                    CurrentMaintenanceSequence = !doNotCancelOtherRunners ? operationRunner.CurrentSequenceName : NoSequence;
                    if (skipSameStackDepth)
                        CurrentMaintenanceSequenceForUI = NoSequence;
                    else
                        CurrentMaintenanceSequenceForUI = CurrentMaintenanceSequence;
                    UpdateMaintenanceDataRecord(operationRunner);
                    // When a host is suspended, the finished runner is parked and the host popped
                    // from the stack becomes current.
                    if (IsSequenceStackPopulated())
                    {
                        lock (_listOfOperationRunnersWaitingToBeDeleted)
                        {
                            AddToWaitingListToBeDeleted(operationRunner);
                            lock (_sequencesStack)
                            {
                                _currentOperationRunner = _sequencesStack.Pop();
                                operationRunner = _currentOperationRunner;
                            }
                        }
                        CurrentMaintenanceSequence = !doNotCancelOtherRunners ? operationRunner.CurrentSequenceName : NoSequence;
                        if (skipSameStackDepth)
                            CurrentMaintenanceSequenceForUI = NoSequence;
                        else
                            CurrentMaintenanceSequenceForUI = CurrentMaintenanceSequence;
                        NotifyPropertyChanged("CurrentOperationRunner", "OnOperationStatusChanged");
                        // On normal completion the host resumes. If its current operation is an
                        // embed that can continue, a host rebuilt from a snapshot at depth above
                        // zero is first restarted through PrepareForMaintenance, which reuses it
                        // and its record because of the flags set here, and the embed is then
                        // released.
                        if (!skipSameStackDepth && operationRunner != null)
                        {
                            Logger.Log(LogLevel.Info, $"Reloaded sequence {CurrentMaintenanceSequence}, nextIndex: {operationRunner?.SavedNextOperationIndex}, isTopLevel: {operationRunner?.IsTopLevelSequence}, reloadFromSnapshotDepth: {operationRunner?.ReloadFromSnapshotDepth}");
                            UnifiedLogger.Log(LogLevel.Info, $"Reloaded sequence {CurrentMaintenanceSequence}, nextIndex: {operationRunner?.SavedNextOperationIndex}, isTopLevel: {operationRunner?.IsTopLevelSequence}, reloadFromSnapshotDepth: {operationRunner?.ReloadFromSnapshotDepth}");
                            var embSeqCont = operationRunner?.CurrentOperation as IEmbeddedSequenceContinue;
                            if (embSeqCont != null)
                            {
                                if (operationRunner?.ReloadFromSnapshotDepth > 0)
                                {
                                    _isReloadedFromSnapshot = true;
                                    _suspenededSequenceDbRecordId = operationRunner?.DbRecordId ?? -1;
                                    PrepareForMaintenance(CurrentMaintenanceSequence, true, operationRunner.SavedNextOperationIndex, operationRunner.IsTopLevelSequence);
                                }
                                embSeqCont.Continue();
                            }
                            else
                            {
                                Logger.Log(LogLevel.Exception, "After reload of " + CurrentMaintenanceSequence + ", CurrentOperation is not IEmbeddedSequenceContinue!");
                                // Without an embed operation to release, the host's sequence is
                                // started again at its saved next index through
                                // PrepareForMaintenance; since the reload flag is not set here, a
                                // new runner is created.
                                PrepareForMaintenance(CurrentMaintenanceSequence, false, operationRunner.SavedNextOperationIndex, operationRunner.IsTopLevelSequence);
                            }
                        }
                        else
                        {
                            // A cancelled child passes its cancellation up to the host with the
                            // same reasons, and the host's embed wait is released.
                            Logger.Log(LogLevel.Info, "Cancelling sequence " + CurrentMaintenanceSequence);
                            UpdateMaintenanceDataRecord(operationRunner);
                            operationRunner?.Cancel(CancelledByUser, CancelledByRunPrintJob, CancelledByTimeout, false, _cancelledByWarning);
                            (operationRunner?.CurrentOperation as IEmbeddedSequenceContinue)?.Continue();
                        }
                    }
                    else
                    {
                        // With no host left, a normal completion parks the runner and leaves
                        // maintenance. A cancelled or print-job run keeps the current runner and
                        // leaves InMaintenance as the cancel paths set it.
                        if (!skipSameStackDepth)
                        {
                            lock (_listOfOperationRunnersWaitingToBeDeleted)
                            {
                                AddToWaitingListToBeDeleted(_currentOperationRunner);
                                _currentOperationRunner = null;
                            }
                        }

                        CurrentMaintenanceSequence = NoSequence;
                        CurrentMaintenanceSequenceForUI = CurrentMaintenanceSequence;
                        _suspenededSequenceDbRecordId = -1;
                        CancelledByRunPrintJob = false;
                        CancelledByTimeout = false;
                        if (!skipSameStackDepth)
                            InMaintenance = false;
                    }

                    break;
                case OperationStatus.Shutdown:
                    InMaintenance = false;
                    CurrentMaintenanceSequence = NoSequence;
                    CurrentMaintenanceSequenceForUI = CurrentMaintenanceSequence;
                    MaintenanceShutdown = true;
                    break;
                case OperationStatus.PrintJob:
                    _systemDirector.EnqueueTrigger(TelnedexSolvatoTriggerId.PrimitiveRunPrintJob);
                    // The parameter must be a string job name; the cast throws otherwise.
                    PrintJob = (string)e.Parameter;
                    StartPrintJobFromMaintenance();
                    break;
                case OperationStatus.Timeout:
                    CancelByTimeout();
                    break;
            }
        }

        /// <summary>
        /// Adds a runner at most once per sequence name; a second runner with a name already parked
        /// is not added. Callers that already hold the list lock can call it, because the lock is
        /// re-entrant.
        /// </summary>
        private void AddToWaitingListToBeDeleted(IOperationRunner operationRunner)
        {

            if (operationRunner is null)
                return;
            lock (_listOfOperationRunnersWaitingToBeDeleted)
            {
                if (!_listOfOperationRunnersWaitingToBeDeleted.Any(o => o.CurrentSequenceName.Equals(operationRunner.CurrentSequenceName)))
                    _listOfOperationRunnersWaitingToBeDeleted.Add(operationRunner);
            }
        }

        private void OnOperationRunnerWizardStatusChanged(object sender, WizardStatusChangedEventArgs e)
        {
            WizardStatusChanged?.RaiseEvent(this, new WizardStatusChangedEventArgs(e.SequenceName, e.WizardStatus));
        }

        /// <summary>
        /// Disposes and removes every parked runner with the ended sequence name after
        /// unsubscribing it; a runner that is not parked, such as the current one, is left alone.
        /// </summary>
        private void OnOperationRunnerEnded(object sender, SequenceNameEventArgs e)
        {
            if (e.SequenceName is null)
            {
                Logger.Log(LogLevel.Exception, "OnOperationRunnerEnded called for wrong sequence name - not a string.");
                return;
            }
            lock (_listOfOperationRunnersWaitingToBeDeleted)
            {
                // The lazy query is fully enumerated before RemoveAll changes the list, so the
                // loop and the removal see the same runners.
                var operationRunnersToBeDeleted = _listOfOperationRunnersWaitingToBeDeleted.Where(o => o.CurrentSequenceName.Equals(e.SequenceName));
                foreach (var operationRunner in operationRunnersToBeDeleted)
                {
                    Logger.Log(LogLevel.Trace, "Unsubscribe from operationRunner with SequenceName = " + operationRunner?.CurrentSequenceName);
                    UnSubscribeFromOperationRunner(operationRunner);
                    operationRunner?.Dispose();
                }
                var removedCount = _listOfOperationRunnersWaitingToBeDeleted.RemoveAll(o => o.CurrentSequenceName.Equals(e.SequenceName));
                if (removedCount > 0)
                    Logger.Log(LogLevel.Trace, $"OnOperationRunnerEnded: operation runner with SequenceName = {e.SequenceName} was REMOVED from the list, listSize = {_listOfOperationRunnersWaitingToBeDeleted.Count}");
                else
                    Logger.Log(LogLevel.Trace, $"OnOperationRunnerEnded: operation runner with SequenceName = {e.SequenceName} was NOT FOUND in list, listSize = {_listOfOperationRunnersWaitingToBeDeleted.Count}");
            }
        }

        private void UnSubscribeFromOperationRunner(IOperationRunner operationRunner)
        {
            if (operationRunner is null)
                return;
            operationRunner.StatusChanged -= OnOperationStatusChanged;
            operationRunner.PromptUser -= OnPromptUser;
            operationRunner.NewPrimitiveActivated -= OnNewPrimitiveActivated;
            operationRunner.Cancelled -= OnOperationCancelled;
            operationRunner.OperationRunnerEnded -= OnOperationRunnerEnded;
            operationRunner.OperationRunnerWizardStatusChanged -= OnOperationRunnerWizardStatusChanged;
            operationRunner.EmbedSequence -= OnEmbeddedSequence;
            operationRunner.PropertyChanged -= OnOperationRunnerPropertyChanged;
            // Removing a handler that was never added is a no-op for C# events, so this is safe
            // for runners that never subscribed to commit cache.
            operationRunner.CommitCacheEvent -= OnCommitCache;
            operationRunner.ClearCacheEvent -= OnClearCache;
            operationRunner.GenericProgressEvent -= OnOpRnrGenericProgress;
        }

        /// <summary>
        /// Cancels the maintenance manager by reason of timeout.
        /// </summary>
        private void CancelByTimeout()
        {
            Logger.Log(LogLevel.Info, "Cancel - Prompt Timeout");
            StopWizard = StopWizard.Timeout;
            CancelledByUser = _currentOperationRunner.CancelledByUser;
            CancelledByError = _currentOperationRunner.CancelledByError;
            CancelledByTimeout = true;
            InMaintenance = false; // to avoid SystemInMaintenance error
            _currentOperationRunner.Cancel(CancelledByUser, CancelledByRunPrintJob, CancelledByTimeout);
        }

        /// <summary>
        /// The snapshot is saved before the runner is cancelled, so the host stack and resume
        /// indexes are stored while they still describe the interrupted sequence. The runner is
        /// then cancelled with the print-job reason, which its later events carry.
        /// </summary>
        private void StartPrintJobFromMaintenance()
        {
            Logger.Log(LogLevel.Info, "Saving snapshot before starting print job.");
            SaveSnapshot(_currentOperationRunner.CurrentOperation.NextOperationIndex, _currentOperationRunner.CurrentOperation.Index);
            PreparePrintFromMaintenance = true;
            InMaintenance = false; // to avoid SystemInMaintenance error
            CancelledByUser = _currentOperationRunner.CancelledByUser;
            CancelledByError = _currentOperationRunner.CancelledByError;
            CancelledByRunPrintJob = true;
            _cancelledByWarning = _currentOperationRunner.CancelledByWarning;
            _currentOperationRunner.WithinARunPrintJob = true;
            _currentOperationRunner.Cancel(CancelledByUser, CancelledByRunPrintJob, false, false, _cancelledByWarning);
        }

        /// <summary>
        /// Starts a child sequence only when the current runner is still active; a request from a
        /// cancelled or failed host is dropped. The host is pushed, then the child starts from the
        /// first index as a non-top-level sequence. e.NextIndex is only logged here.
        /// </summary>
        private void OnEmbeddedSequence(object sender, EmbeddedSequenceEventArgs e)
        {
            // avoid handling user cancellation while all
            // the maintenance data is being copied aside
            lock (_embCreationLock)
            {
                e.Stamp("OnEmbeddedSequence");
                if (_currentOperationRunner != null && !_currentOperationRunner.IsCanceled &&
                    !_currentOperationRunner.CancelledByError && !_currentOperationRunner.CancelledByUser)
                {
                    lock (_sequencesStack)
                    {
                        _sequencesStack.Push(_currentOperationRunner);
                    }
                    Logger.Log(LogLevel.Info, $"Running embedded sequence: {e.SequenceToRun}, nextIndex: {e.NextIndex}, from HostSequence: {e.HostSequence}");
                    _isReloadedFromSnapshot = false;
                    PrepareForMaintenance(e.SequenceToRun, false, OperationRunner.IndexToStartValue, false);
                }
            }
        }

        private void OnOperationRunnerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The value is read from the current runner, not from the sender, so a change from a
            // parked runner copies the current runner's flag.
            if (e.PropertyName == "IsLastOperation")
            {
                if (_currentOperationRunner != null)
                {
                    IsLastOperation = _currentOperationRunner.IsLastOperation;
                    Logger.Log(LogLevel.Info,
                        $"IsLastOperation of MaintenanceManager changed to {IsLastOperation}.");
                }
            }
            else if (e.PropertyName == "CurrentOperation")
            {
                // The last response is reset only when a different prompt operation becomes
                // current. Example: a prompt at index 4 resets it once; the runner then moves
                // through index 5 without a reset, and a prompt at index 7 resets it again.
                if (CurrentOperation?.Primitive == OperationPrimitive.PromptUser && _lastUserPromptIndex != CurrentOperation?.Index)
                {
                    _lastUserPromptIndex = CurrentOperation?.Index ?? -1;
                    LastUserResponseSincePrompt = UserResponse.None;
                }
            }
        }
        #region Operations

        /// <summary>
        /// Swaps both list references under _lock so readers see either the old or the new
        /// configuration.
        /// </summary>
        private void CreateOperations()
        {
            lock (_lock)
            {
                _operationSequences = _operationFactory.AllOperationsList;
                _wizardSequences = _operationFactory.WizardSequenceList;
            }
        }

        private void OnMaintenanceConfigurationChanged(object o, EventArgs e)
        {
            CreateOperations();
        }

        #endregion Operations

        #region updating headboard/printhead info in DB
        /// <summary>
        /// Queues the headboard update on the general queue with no arguments; the database write
        /// happens later on the executer.
        /// </summary>
        public override void UpdateOnHeadboardInfo()
        {
            var argv = ManagerArgsBase.NoArgs;
            var opr = new Action<ManagerArgsBase>(OnUpdateOnHeadboardInfo);
            _managerExecuter.AddEventToQueue((int)ManagerQueues.GeneralMessageQueue, argv, opr);
        }

        private void OnUpdateOnHeadboardInfo(ManagerArgsBase args)
        {
            // Nothing is recorded while the printer runs its bootloader.
            if (!_printer.RunningBootloader)
                _maintenanceDataManager.AddHeadboardEepromRecord(_printer.HeadboardInfo);
        }

        /// <summary>
        /// The slot travels in ManagerArgsPrintHeadInfo and is read back when the queued action
        /// runs.
        /// </summary>
        public override void UpdatePrintHeadInfo(int slot)
        {
            var argv = new ManagerArgsPrintHeadInfo(slot);
            var opr = new Action<ManagerArgsBase>(OnUpdatePrintHeadInfo);
            _managerExecuter.AddEventToQueue((int)ManagerQueues.GeneralMessageQueue, argv, opr);
        }

        private void OnUpdatePrintHeadInfo(ManagerArgsBase args)
        {
            var argv = args as ManagerArgsPrintHeadInfo;
            // Arguments of any other type are logged and skipped.
            if (argv == null)
            {
                Logger.Log(LogLevel.Exception, $"got arguments as {args.GetType()}");
                return;
            }
            _maintenanceDataManager.AddPrintheadEepromRecord(_printer.GetPrintheadInfo(argv.Slot));
        }

        #endregion updating headboard/printhead info in DB
        /// <summary>
        /// Asks the system director to handle a user cancel, then raises the clean-up action once
        /// and clears it, so every subscriber must subscribe again before the next user cancel.
        /// </summary>
        public void UserCancelRequested()
        {
#pragma warning disable CS0618
            Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Info, "OperationRunner clearing the data from the sequence.");
#pragma warning restore CS0618

            _systemDirector.EnqueueTrigger(TelnedexSolvatoTriggerId.ApplicationManagerRequestUserCancel);
            if (CleanByUserCancelAction != null)
            {
                CleanByUserCancelAction.RaiseEvent();
                CleanByUserCancelAction = null;
            }
            else
            {
                Logger.Log(LogLevel.Info, "CleanByUserCancelAction is null.");
            }
        }

        #region Maintenance Database

        /// <summary>
        /// Reopens a suspended record by setting it to Started and consumes its id; otherwise it
        /// adds a record using the printer's print time and on time. Returns -1 when no record is
        /// returned.
        /// </summary>
        private long OpenMaintenanceDataRecord(string name, Guid guid, uint alert)
        {
            if (_suspenededSequenceDbRecordId > -1)
            {
                _maintenanceDataManager.UpdateRecordState(_suspenededSequenceDbRecordId, MaintenanceDbStatus.Started);
                var dbId = _suspenededSequenceDbRecordId;
                _suspenededSequenceDbRecordId = -1;
                return dbId;
            }
            var record = _maintenanceDataManager.AddSequenceRecord(name, guid, alert, _printer.PrintTime, _printer.OnTime);
            return record?.Id ?? -1;
        }

        public void CloseMaintenanceDataRecordById(int operationId)
        {
            _maintenanceDataManager.UpdateRecordState(operationId, MaintenanceDbStatus.Stopped);
        }

        /// <summary>
        /// Maps a non-Started status to the runner's cancel reason, in order: error, then user or
        /// timeout as Cancelled, then print job as Interrupted, which also stores the record id for
        /// reuse. If none applies, the passed status, Stopped by default, is kept. As a side effect
        /// it copies the runner's user and error flags into the manager.
        /// </summary>
        private void UpdateMaintenanceDataRecord(IOperationRunner operationRunner,
            MaintenanceDbStatus status = MaintenanceDbStatus.Stopped)
        {
            if (operationRunner != null && _currentOperationRunner != null && operationRunner.DbRecordId != -1)
            {
                if (MaintenanceDbStatus.Started != status) //all we need is from started to interrupted or cancelled  status
                {
                    CancelledByUser = operationRunner.CancelledByUser;
                    CancelledByError = operationRunner.CancelledByError;
                    if (operationRunner.CancelledByError)
                        status = MaintenanceDbStatus.Error;
                    else if (CancelledByUser || CancelledByTimeout) //this is needed only when the cancel is executed from the UI
                        status = MaintenanceDbStatus.Cancelled;
                    else if (CancelledByRunPrintJob || operationRunner.CancelledByRunPrintJob)
                    {
                        status = MaintenanceDbStatus.Interruped;
                        _suspenededSequenceDbRecordId = operationRunner.DbRecordId;
                    }
                }

                // The record of the first in-use sequence whose name contains "HOW" is never
                // updated; without such a sequence every record is.
                if (CurrentMasterSequence != MaintenanceSequences.ToList().Where(p => p.Contains("HOW")).FirstOrDefault())
                _maintenanceDataManager.UpdateRecordState(operationRunner.DbRecordId, status);
            }
            else if (_currentOperationRunner == null && _suspenededSequenceDbRecordId != -1)
            {
                if (PreparePrintFromMaintenance)
                {
                    _maintenanceDataManager.UpdateRecordState(_suspenededSequenceDbRecordId, MaintenanceDbStatus.Cancelled);
                }
            }
        }
        #endregion

        #region Filter functionality

        /// <summary>
        /// Matches on the error code held in Item1, under the list's own lock.
        /// </summary>
        public bool IsErrorFiltered(uint error)
        {
            lock (_errorFilter.Lock)
            {
                return _errorFilter.Any(t => t.Item1 == error);
            }
        }


        /// <summary>
        /// Asks the printer to raise its active errors only when the filter held entries. Example:
        /// three entries are cleared and the printer is asked; an empty filter triggers nothing.
        /// </summary>
        private void RemoveErrorFromFilter()
        {
            lock (_errorFilter.Lock)
            {
                var prev = _errorFilter.Count;
                _errorFilter.Clear();
                if (_errorFilter.Count == 0 && prev > 0)
                {
                    Logger.Log(LogLevel.Info, "Calling GetActiveErrors - _errorFilter is empty.");
                    _printer.RaiseActiveErrors();
                }
            }
        }

        #endregion

        #region needed preconditions here

        /// <summary>
        /// Reads the wizard's precondition rows; only integer Material and Waste values count, and
        /// a later row of the same kind overrides an earlier one. A wizard without rows gets 0 for
        /// both. The amounts then go to the material and wet-waste managers, followed by the
        /// material precondition mask update.
        /// </summary>
        private void SetNeededPreconditions(string wizardName)
        {
            var materialAmount = 0;
            var wasteAmount = 0;
            var result = _parameterManager.GetPreconditions(wizardName).ToList();
            if (result.Count != 0)
            {
                Logger.Log(LogLevel.Info, "Wizard " + wizardName + " was found in Preconditions table in DB; Get all Preconditions;");
                foreach (var item in result)
                {
                    switch (item.Condition)
                    {
                        case "Material":
                            var valueMat = _parameterManager.GetPreconditionValue(item.Sequence, item.Condition) as IIntegerPreconditionValue;
                            if (valueMat != null) materialAmount = valueMat.Value;
                            break;
                        case "Waste":
                            var valueWs = _parameterManager.GetPreconditionValue(item.Sequence, item.Condition) as IIntegerPreconditionValue;
                            if (valueWs != null) wasteAmount = valueWs.Value;
                            break;
                        default:
                            break;
                    }
                }
            }
            else
            {
                Logger.Log(LogLevel.Error, "Wizard " + wizardName + " was not found in Preconditions table in DB;");
            }
            Logger.Log(LogLevel.Info, $"Set needed preconditions for wizard {wizardName}; Material amount = {materialAmount} [mg]; Waste amount = {wasteAmount} [grams]");
            _materialManager.NeededAmountForWizard = materialAmount;
            _wetWasteManager.NeededAmountForWizard = wasteAmount;
            _materialManager.UpdateMaterialAmountForWizard();
            _wetWasteManager.UpdateWasteAmountForWizard();
            Logger.Log(LogLevel.Info, $"Update preconditions mask");
            _materialManager.UpdateMaterialsPreconditionsMask();
        }
        #endregion
        /// <summary>
        /// Only the error code is forwarded to the base class's error event.
        /// </summary>
        public void RaiseError(Error error)
        {
            RaiseErrorEvent(error.Code);
        }
    }
}
