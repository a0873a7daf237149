/*
 * Runs an operation sequence one step at a time. Each operation is looked up by its Index and
 * awaited with a shared cancellation token, and its result gives the next index. The run stops
 * when that index drops to zero or below, when a result fails, or when the run is cancelled.
 * SetupSequence subscribes to every operation's events and initializes them, and TeardownSequence
 * undoes this; in between, the runner re-raises those events as its own. Before each step it polls
 * a run-permission callback and queues start, begin/end-primitive and stop triggers on the system
 * director. Cancel only records the cancellation reasons, and Run's finally block reads them to
 * decide which events, error codes and cache commits follow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Interfaces;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Business.Interfaces.StateMachines;
using Common.Services;
using Common.Services.Errors;
using Common.Services.Interfaces.Errors;
using Common.UniLogger.Logging;
using static MTConnectCycloneAdapter.MTConnectCommon;
using Jaldetia.Common.Utilities;
using Jaldetia.Common.Utilities.Events;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.MVVM;

namespace Common.Business.Operations
{
    /// <summary>
    /// The runner passes itself to its operations, as the operations accessor in Run and through
    /// IErrorAccessorSet.Set in SetupSequence, so operations can reach GetOperations and the error
    /// members.
    /// </summary>
    public class OperationRunner : DisposableModelBase, 
        IOperationRunner,
        IOperationRunnerInfo, 
        IEmbeddedSequenceEvent,
        IOperationsAccessor,
        IErrorAccessor
    {
        public event EventHandler<PromptUserEventArgs> PromptUser;
        public event EventHandler<OperationStatusChangedEventArgs> StatusChanged;
        public event EventHandler<SequenceCancelledEventArgs> Cancelled;
        public event EventHandler<SequenceNameEventArgs> OperationRunnerEnded;
        public event EventHandler<WizardStatusChangedEventArgs> OperationRunnerWizardStatusChanged;
        public event EventHandler CommitCacheEvent;
        public event EventHandler ClearCacheEvent;

        /// <summary>
        /// When this event has no subscriber, OnEmbeddedSequence makes the requesting operation
        /// continue on its own.
        /// </summary>
        public event EventHandler<EmbeddedSequenceEventArgs> EmbedSequence;

        // Event thrown when a new primitive is activated
        public event EventHandler<NewPrimitiveActivatedEventArgs> NewPrimitiveActivated;

        // event when loaded from snapshot and completed the embedded sequence
        public event EventHandler<EmbeddedSequenceEventArgs> ReloadedFromSnapshotEmbedSequenceCompleted;

        // Event thrown when a generic event needs to progress up chain
        public event EventHandler<GenericProgressEventArgs> GenericProgressEvent;

        /// <summary>
        /// Subscribed to the error handler's OnError in both constructors and detached in Dispose,
        /// so every error code the runner raises goes to that handler.
        /// </summary>
        private event EventHandler<ErrorEventArgs> ErrorEvent;

        // Creator source for debugging
        public string Creator { get; set; }

        /// <summary>
        /// Guards _cancelled in Cancel, and the creation, disposal and subscription work in
        /// SetupSequence, TeardownSequence and Dispose.
        /// </summary>
        private readonly object _lock = new object();
        private readonly IOperationSequence _sequence;
        private readonly IErrorHandler _errorHandler;
        private readonly IMaintenanceOperationData _maintenanceOperationData;
        private readonly IMaintenanceOperationDataManager _maintenanceOperationDataManager;
        private readonly ISharedOperationData _sharedOperationData;
        private readonly ITelnedexSolvatoFsm _systemDirector;

        private IOperation _currentOperation;
        /// <summary>
        /// A new source is created by each SetupSequence call and disposed and nulled on teardown
        /// or dispose. While it is null, both loops in Run stop.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;
        /// <summary>
        /// Set by Cancel or by an unexpected exception in Run. Run's loops check it before each
        /// step, and the end-of-run logic reads it together with the Cancelled* flags.
        /// </summary>
        private bool _cancelled;
        private bool _isLastOperation;
        private bool _cancelledByUser;
        private bool _cancelledByTimeout;
        private DateTime _wizardBeginTime;
        private DateTime _wizardEndTime;
        /// <summary>
        /// May be null, in which case Run never waits for permission.
        /// </summary>
        private readonly Func<bool> _checkRunAllowed;

        public bool IsTopLevelSequence { get; private set; }

        /// <summary>
        /// Holds the next index handed to the snapshot constructor.
        /// </summary>
        public int SavedNextOperationIndex { get; set; }

        /// <summary>
        /// Sentinel for Run's indexToStart: start at the first operation in the list and apply the
        /// retry-limit check.
        /// </summary>
        public const int IndexToStartValue = -99;

        /// <summary>
        /// Constructor for a fresh run. It only registers the sequence for timing and sets defaults
        /// (DbRecordId and ReloadFromSnapshotDepth are -1); event subscription is left to Run
        /// through SetupSequence.
        /// </summary>
        public OperationRunner(IOperationSequence sequence, IErrorHandler errorHandler,
            IMaintenanceOperationDataManager maintenanceOperationDataManager, ISharedOperationData sharedOperationData,
            ITelnedexSolvatoFsm systemDirector, Func<bool> checkRunAllowed, string creator, int operationRunnerId)
        {
            if (sequence == null) throw new ArgumentNullException("sequence");
            if (errorHandler == null) throw new ArgumentNullException("errorHandler");
            if (sharedOperationData == null) throw new ArgumentNullException("sharedOperationData");
            if (systemDirector == null) throw new ArgumentNullException("systemDirector");

            _sequence = sequence;
            _errorHandler = errorHandler;
            _maintenanceOperationDataManager = maintenanceOperationDataManager;
            // The data object is fetched once and kept for the runner's lifetime, while Run's
            // finally block may clear the manager's data.
            _maintenanceOperationData = _maintenanceOperationDataManager.GetMaintenanceOperationData();
            ErrorEvent += _errorHandler.OnError;
            // Default error raised when the user cancels; Cancel swaps in the preempted code when
            // sequencePreempted is set.
            ErrorThrownOnCancel = CycloneErrorsAlerts.SequenceCancelledError;

            DbRecordId = -1;

            // The entry added here is the one SetupSequence later fetches with Get and starts.
            _maintenanceOperationData.SequenceTimingList.Add(sequence.UniqueName);
            _sharedOperationData = sharedOperationData;
            Creator = creator;
            _systemDirector = systemDirector;
            _checkRunAllowed = checkRunAllowed;
            // Both times start equal, so a wizard's reported duration stays zero until Run and
            // PerformLastOperationProcedureIfNeeded set them.
            _wizardBeginTime = DateTime.Now;
            _wizardEndTime = DateTime.Now;

            IsLastOperation = false;
            SequenceInitilized = false;
            ReloadFromSnapshotDepth = -1;
            OperationRunnerId = operationRunnerId;
        }

        // Run Sequence from snapshot
        public OperationRunner(IOperationSequence sequence, IErrorHandler errorHandler,
            IMaintenanceOperationDataManager maintenanceOperationDataManager, ISharedOperationData sharedOperationData,
            ITelnedexSolvatoFsm systemDirector, Func<bool> checkRunAllowed, int nextIndex, int index, long maintDbRecordId,
            bool isTopLevel, int reloadFromSnapshotDepth, string creator, int operationRunnerId)
        {
            // Constructor that resumes a sequence from a snapshot, starting at the operation whose
            // Index equals index and keeping the stored database record id.
            if (sequence == null) throw new ArgumentNullException("sequence");
            if (errorHandler == null) throw new ArgumentNullException("errorHandler");
            if (sharedOperationData == null) throw new ArgumentNullException("sharedOperationData");
            if (systemDirector == null) throw new ArgumentNullException("systemDirector");

            _sequence = sequence;
            _errorHandler = errorHandler;
            _maintenanceOperationDataManager = maintenanceOperationDataManager;
            _maintenanceOperationData = _maintenanceOperationDataManager.GetMaintenanceOperationData();
            ErrorEvent += _errorHandler.OnError;
            ErrorThrownOnCancel = CycloneErrorsAlerts.SequenceCancelledError;

            DbRecordId = maintDbRecordId;

            _maintenanceOperationData.SequenceTimingList.Add(sequence.UniqueName);
            _sharedOperationData = sharedOperationData;
            Creator = creator;

            IsLastOperation = false;
            SavedNextOperationIndex = nextIndex;
            _systemDirector = systemDirector;
            _checkRunAllowed = checkRunAllowed;

            IsTopLevelSequence = isTopLevel;
            SequenceInitilized = false;
            ReloadFromSnapshotDepth = reloadFromSnapshotDepth;
            OperationRunnerId = operationRunnerId;

            // Picks the first operation whose Index matches; if none matches, _currentOperation
            // stays null.
            foreach (var o in CurrentSequence.Operations)
            {
                if (o.Index == index)
                {
                    _currentOperation = o;
                    break;
                }
            }

            // Setup runs here, so SequenceInitilized is already true when Run is called and Run
            // does not subscribe a second time. The token source used just below also exists from
            // this point.
            SetupSequence(null);

            // Only for a reload depth above zero does the current operation get to initiate its
            // embedded sequence, and only if it implements IEmbeddedSequenceInitiate.
            if (ReloadFromSnapshotDepth > 0)
            {
                (_currentOperation as IEmbeddedSequenceInitiate)?.Initiate(_cancellationTokenSource.Token);
            }
        }

        public IOperationSequence CurrentSequence
        {
            get { return _sequence; }
        }

        public IOperation CurrentOperation
        {
            get { return _currentOperation; }
        }

        /// <summary>
        /// The setter raises a property change only when the value actually changes.
        /// </summary>
        public bool CancelledByUser
        {
            get { return _cancelledByUser; }
            private set
            {
                if (value == _cancelledByUser) return;

                _cancelledByUser = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// When set, this suppresses the retry-count reset, the cache commit and the wizard
        /// completed-with-error event.
        /// </summary>
        public bool CancelledByRunPrintJob { get; private set; }

        public bool CancelledByTimeout
        {
            get { return _cancelledByTimeout; }
            private set
            {
                if (value == _cancelledByTimeout) return;

                _cancelledByTimeout = value;
                NotifyPropertyChanged();
            }
        }

        public bool CancelledByError { get; private set; }
        public bool CancelledByWarning { get; private set; }
        /// <summary>
        /// True between SetupSequence and TeardownSequence. Run uses it to avoid a second setup,
        /// and Dispose uses it to decide whether to unsubscribe.
        /// </summary>
        public bool SequenceInitilized { get; set; }
        /// <summary>
        /// -1 means the runner is not resuming an embedded sequence from a snapshot; Run resets it
        /// to -1 once it starts.
        /// </summary>
        public int ReloadFromSnapshotDepth { get; private set; }
        public long DbRecordId { get; set; }

        public string CurrentSequenceName
        {
            get { return _sequence.UniqueName; }
        }

        public Guid CurrentSequenceGuid
        {
            get { return _sequence.Guid; }
        }

        public Error ErrorThrownOnCancel { get; set; }
        /// <summary>
        /// Set by operations or callers; TeardownSequence reads it to choose the cancellation flags
        /// and raises its code.
        /// </summary>
        public Error ErrorThrownOnEarlyExit { get; set; }
        /// <summary>
        /// When true, a top-level run keeps the shared and maintenance data instead of clearing
        /// them at the end.
        /// </summary>
        public bool WithinARunPrintJob { get; set; }

        /// <summary>
        /// Runs the sequence to completion. All outcomes end in the finally block, which always
        /// queues the stop trigger and raises OperationRunnerEnded. sequenceBeginTime is used only
        /// for wizard sequences.
        /// </summary>
        public async Task Run(
            int indexToStart = IndexToStartValue,
            bool isTopLevelSequence = true,
            IErrorStatus errorStatus = null,
            DateTime sequenceBeginTime = new DateTime())
        {
            IsTopLevelSequence = isTopLevelSequence;
            // Marks the retry-limit exit. In that case the finally block skips teardown and data
            // clearing, because this call returns before reaching SetupSequence.
            var cancelOnRetriesExceeded = false;
            try
            {
                // The retry limit is checked only for a fresh top-level start; a resume at an
                // explicit index skips it.
                if (indexToStart == IndexToStartValue)
                {
                    if (isTopLevelSequence && _sequence.RetriesExceeded())
                    {
                        Logger.Log(LogLevel.Warn,
                            "The number of retries for sequence " + _sequence.UniqueName + " has exceeded the limit");
                        // The count is reset and an error is raised. CancelledByError then makes
                        // the finally block report a cancellation (and a wizard error) instead of
                        // success.
                        _sequence.ResetRetryCount();
                        ErrorEvent.RaiseEvent(this,
                            new ErrorEventArgs(new ErrorData(CycloneErrorsAlerts.SequenceRetryLimitExceeded.Code, -1)));
                        cancelOnRetriesExceeded = true;
                        CancelledByError = true;
                        return;
                    }
                }


                // Skipped when the snapshot constructor has already run the setup.
                if (!SequenceInitilized) SetupSequence(errorStatus);

                ReloadFromSnapshotDepth = -1;

                // Wait until the previous task finish execution and release the state controller permission
                uint lag = 0;
                // Operation ids are Index values, not list positions. A sentinel start takes the
                // Index of the first listed operation.
                var operationId = indexToStart == IndexToStartValue ? _sequence.Operations[0].Index : indexToStart;
                // Polls once a second. It logs at lag 0, 10, 20 … 200 and raises
                // StateTransitionTimeout once, when lag reaches 200, but keeps waiting. A starting
                // id of zero or less skips the wait and the main loop.
                while (!_cancelled && operationId > 0 && _cancellationTokenSource != null && _checkRunAllowed != null &&
                       _checkRunAllowed.Invoke() == false)
                {
                    if (lag <= 200 && lag % 10 == 0)
                    {
                        Logger.Log($"/// Operation runner cannot start due to state permissions: {_sequence?.UniqueName}/{_currentOperation?.Alias}");
                    }

                    lag += 1;
                    if (lag == 200)
                        ErrorEvent.RaiseEvent(this,
                            new ErrorEventArgs(new ErrorData(CycloneErrorsAlerts.StateTransitionTimeout.Code, -1)));
                    Task.Delay(1000).Wait();
                }

                // Queued once, after permission is first granted and before any operation runs.
                _systemDirector.EnqueueTrigger(TelnedexSolvatoTriggerId.OperationRunnerStartSequence);

                // Non-wizard sequences keep the begin time set in the constructor.
                if (_sequence?.SequenceType == OperationSequenceType.Wizard) _wizardBeginTime = sequenceBeginTime;

                UnifiedLogger.Log($"Debug BeginTime Wizard[{_wizardBeginTime:T}] Sequence[{sequenceBeginTime:T}]");

                // lag carries over from the wait above. For example, after a 5-second wait the
                // first step logs "waited for 5 seconds", and lag then returns to 0 once that
                // operation finishes.
                while (!_cancelled && operationId > 0 && _cancellationTokenSource != null)
                {
                    // Permission is re-checked before every step. While it is denied, operationId
                    // does not change, so the same step is retried each second.
                    if (_checkRunAllowed != null && _checkRunAllowed.Invoke() == false)
                    {
                        if (lag <= 200 && lag % 10 == 0) 
                        {
                            Logger.Log($"/// Operation runner cannot continue due to state permissions: {_sequence?.UniqueName}/{_currentOperation?.Alias}");
                        }

                        lag += 1;
                        if (lag == 200)
                            ErrorEvent.RaiseEvent(this,
                                new ErrorEventArgs(
                                    new ErrorData(CycloneErrorsAlerts.StateTransitionTimeout.Code, -1)));
                        Task.Delay(1000).Wait();
                    }
                    else
                    {
                        if (lag != 0)
                        {
                            Logger.Log($"/// {_sequence?.UniqueName}/{_currentOperation?.Alias} waited for {lag} seconds due to state permissions.");
                        }
                        // Looks up by Index. With indexes 10, 20 and 30 and a result whose
                        // NextOperationId is 30, operation 20 is skipped. An unknown id throws,
                        // and the general catch below handles it.
                        _currentOperation = null;

                        if (_sequence != null)
                            _currentOperation =
                                _sequence.Operations.FirstOrDefault(o => o.Index == operationId);

                        if (_currentOperation == null)
                            throw new InvalidOperationException($"No operation with ID {operationId}");

                        // Listeners learn the new current operation and its alias before it starts
                        // running.
                        NotifyPropertyChanged("CurrentOperation");
                        NewPrimitiveActivated.RaiseEvent(this,
                            new NewPrimitiveActivatedEventArgs(_currentOperation.Alias));



                        Logger.Log(LogLevel.Info,
                            $"Operation runner - Creator {Creator} is running sequence {_sequence?.UniqueName} DbRecordId={DbRecordId}, OperationRunnerId={OperationRunnerId}, primitive {_currentOperation.DisplayName} ({_currentOperation.Alias}), operationID={operationId}");
                        UnifiedLogger.Log(
                            $"Run sequence {_sequence?.UniqueName}, operation {_currentOperation.DisplayName} ({_currentOperation.Alias}), index ={operationId}");

                        // Start primitive here
                        _systemDirector.EnqueueTrigger(TelnedexSolvatoTriggerId.OperationRunnerBeginPrimitive);

                        // This hands the operation the runner as its IOperationsAccessor.
                        _currentOperation.OperationsAccessor(this); // ugly but necessary, used in DockAndMoveTo
                        // Cancellation through the token may surface here as
                        // OperationCanceledException, which the first catch handles.
                        var result = await _currentOperation
                            .Run(_cancellationTokenSource.Token);
                        // Resetting here means each permission wait is measured from the last
                        // completed operation.
                        lag = 0;

                        // End primitive here
                        _systemDirector.EnqueueTrigger(TelnedexSolvatoTriggerId.OperationRunnerEndPrimitive);

                        // Timing failures are only logged, so a timing problem never ends the
                        // sequence.
                        try
                        {
                            if (_currentOperation != null)
                                _maintenanceOperationData.UpdateSequenceTiming(_sequence?.UniqueName, _currentOperation);
                        }
                        catch (Exception ex)
                        {
                            Logger.Log(LogLevel.Error,
                                $"Error trying to time {_currentOperation?.Alias} ({_currentOperation?.DisplayName})");
                            Logger.Log(ex);
                        }

                        // A failed result leaves operationId positive.
                        // PerformLastOperationProcedureIfNeeded therefore commits nothing unless a
                        // user or timeout cancel is also recorded.
                        if (!result.Succeeded)
                        {
                            Logger.Log(LogLevel.Error,
                                "Operation " + _currentOperation.DisplayName + " failed, exiting sequence " +
                                _sequence?.UniqueName);
                            UnifiedLogger.Log(LogLevel.Error, "Operation " + _currentOperation.DisplayName + " failed, exiting sequence " +
                                                              _sequence?.UniqueName);
                            CancelledByError = true;
                            break;
                        }

                        // A value of zero or less ends the loop. Only -1 or lower counts as a
                        // natural end for the cache commit: a next id of 0 stops without commit,
                        // while -1 commits for a top-level sequence.
                        operationId = result.NextOperationId;
                    }
                }

                // Reached only when the loop exits without an exception.
                PerformLastOperationProcedureIfNeeded(isTopLevelSequence, operationId);
            }
            catch (OperationCanceledException)
            {
                // A cancellation exception counts as an error unless Cancel recorded a user
                // cancel.
                CancelledByError = !CancelledByUser;
                CancelledByWarning = false;
                Logger.Log(LogLevel.Info, "Sequence cancelled:" + _sequence.UniqueName);
            }
            catch (Exception e)
            {
                // Any other exception sets both error and warning, and the token is cancelled so
                // that operations watching it stop.
                CancelledByError = true;
                CancelledByWarning = true;
                Logger.Log(LogLevel.Error, "Unexpected exception running sequence " + _sequence.UniqueName);
                Logger.Log(e);

                if (_cancellationTokenSource != null)
                {
                    _cancelled = true;
                    _cancellationTokenSource.Cancel();
                }
            }
            finally
            {
                // Queued on every exit path, including the retry-limit return.
                _systemDirector.EnqueueTrigger(TelnedexSolvatoTriggerId.OperationRunnerStopSequence);

                // The retry count is reset on success or on a timeout cancel. It is kept when an
                // error or print-job cancel ended the run, unless a timeout was also recorded. For
                // example, a failed step leaves the count unchanged.
                if (!(CancelledByError || CancelledByRunPrintJob) || CancelledByTimeout)
                {
                    _sequence?.ResetRetryCount();
                }

                if (!cancelOnRetriesExceeded)
                    TeardownSequence();

                // Only a top-level run outside a print job clears the shared data, so nested runs
                // leave it for their host sequence.
                if (isTopLevelSequence && !WithinARunPrintJob && !cancelOnRetriesExceeded)
                {
                    _sharedOperationData.Clear();
                    _maintenanceOperationDataManager.ClearMaintenanceOperationData();
                    Logger.Log(LogLevel.Warn, "OperationRunner _sharedOperationData is cleared!");
                }

                // Any cancellation or error raises Cancelled. A wizard also reports
                // completed-with-error, except when a print job cancelled it.
                if ((_cancelled || CancelledByUser) || CancelledByError)
                {
                    if (_sequence.SequenceType == OperationSequenceType.Wizard)
                    {
                        if (!CancelledByRunPrintJob)
                        {
                            OperationRunnerWizardStatusChanged.RaiseEvent(this,
                                new WizardStatusChangedEventArgs(_sequence?.UniqueName,
                                    WizardAction.CompletedWithError));
                        }
                    }

                    Cancelled.RaiseEvent(this, new SequenceCancelledEventArgs(CurrentSequenceName));
                }

                // The cancel error is raised only for user cancels, and only if it is set and not
                // None.
                if (CancelledByUser)
                {
                    if (ErrorThrownOnCancel != null && ErrorThrownOnCancel != CycloneErrorsAlerts.None)
                        ErrorEvent.RaiseEvent(this, new ErrorEventArgs(
                            new ErrorData(ErrorThrownOnCancel.Code, -1)));
                }

                // This branch runs only when the run ended without any cancellation, error or
                // failed result, so it is reported as "completed without errors".
                if (!_cancelled && !CancelledByUser && !CancelledByError)
                {
                    Logger.Log(LogLevel.Info, $"Sequence {_sequence?.UniqueName} completed without errors ");

                    // The duration uses the end time set in PerformLastOperationProcedureIfNeeded
                    // and the begin time chosen at the start of Run.
                    if (_sequence.SequenceType == OperationSequenceType.Wizard)
                    {
                        UnifiedLogger.Log(
                            $"Wizard {_sequence?.UniqueName} completed successfully. " +
                            $"Duration {_wizardEndTime.Subtract(_wizardBeginTime):g}, [{_wizardBeginTime:T},{_wizardEndTime:T}]");
                        OperationRunnerWizardStatusChanged.RaiseEvent(this,
                            new WizardStatusChangedEventArgs(_sequence?.UniqueName,
                                WizardAction.CompletedWithoutError));
                    }
                }

                // Raised on every exit, whether success, failure, cancellation or retry-limit
                // return.
                OperationRunnerEnded.RaiseEvent(this, new SequenceNameEventArgs(CurrentSequenceName));
            }
        }

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, the branch runs when there is no print-job
        /// cancel and the run is a top-level natural end (id &lt;= -1), a timeout cancel or a user
        /// cancel. For example, a top-level run ending at -1 without cancellation commits the cache
        /// and becomes the last operation, while a nested run ending at -1 sets IsLastOperation to
        /// false.
        /// </summary>
        private void PerformLastOperationProcedureIfNeeded(bool isTopLevelSequence, int operationId)
        {
            if (!CancelledByRunPrintJob &&
                ((isTopLevelSequence && operationId <= -1 || CancelledByTimeout) || CancelledByUser))
            {
                if (isTopLevelSequence && operationId <= -1 && !_cancelled) CommitCacheEvent.RaiseEvent(this);

                // A timeout cancel clears the cache instead of committing it.
                if (CancelledByTimeout) ClearCacheEvent.RaiseEvent(this);

                IsLastOperation = true;

                _wizardEndTime = DateTime.Now;
            }
            else
            {
                IsLastOperation = false;
            }
        }

        /// <summary>
        /// Each call overwrites all reason flags from its arguments. CancelledByError is true when
        /// none of user, print job or timeout is given. So Cancel() alone, or
        /// Cancel(sequencePreempted: true), counts as an error; the preempted code is raised only
        /// later, and only for a user cancel.
        /// </summary>
        public void Cancel(bool userCancel = false, bool runPrintJobCancel = false, bool timeoutCancel = false, bool sequencePreempted = false, bool cancelledByWarning = false)
        {
            CancelledByUser = userCancel;
            CancelledByRunPrintJob = runPrintJobCancel;
            CancelledByTimeout = timeoutCancel;
            CancelledByError = (!userCancel && !runPrintJobCancel && !timeoutCancel);
            CancelledByWarning = cancelledByWarning;

            Logger.Log(LogLevel.Info, $"Entered OperationRunner.Cancel(). " +
                                $"CancelledByUser = {CancelledByUser}, CancelledByError = {CancelledByError}, CancelledByWarning = {CancelledByWarning}, CancelledByRunPrintJob = {CancelledByRunPrintJob}, CancelledByTimeout = {CancelledByTimeout}, sequencePreempted = {sequencePreempted}." +
                                $" for sequence {_sequence?.UniqueName} ID={DbRecordId}");
            UnifiedLogger.Log(
                $"Cancel sequence {_sequence?.UniqueName} on operation {_currentOperation?.DisplayName}.\n" +
                $"CancelledByUser = {CancelledByUser}, CancelledByError = {CancelledByError}, " +
                $"CancelledByRunPrintJob = {CancelledByRunPrintJob}, CancelledByTimeout = {CancelledByTimeout}, " +
                $"sequencePreempted = {sequencePreempted}");

            if (sequencePreempted)
            {
                ErrorThrownOnCancel = CycloneErrorsAlerts.SequencePreempted;
            }

            // Only the flag is set under the lock. Run's loop sees it at its next check, and the
            // current operation is told directly, using a default token if the source is already
            // gone. The token source itself is not cancelled here.
            lock (_lock)
            {
                Logger.Log(LogLevel.Info, "Cancelling operation");
                _cancelled = true;
            }
            _currentOperation?.Cancel(_cancellationTokenSource?.Token ?? new CancellationToken(), CancelledByUser,
                CancelledByRunPrintJob, CancelledByTimeout);

            Logger.Log(LogLevel.Info, "Canceled operation: " + _currentOperation?.DisplayName + "/" + _currentOperation?.Alias);
        }

        /// <summary>
        /// A response is ignored unless the current operation implements IPromptUser.
        /// </summary>
        public void HandleUserResponse(UserResponse response, object parameter = null)
        {
            var operation = _currentOperation as IPromptUser;
            if (operation == null) return;

            Logger.Log(LogLevel.Info, "Handling user response: " + response);
            operation.HandleUserResponse(response, parameter);
        }

        /// <summary>
        /// Unsubscribes without cancelling the operations, disposes the token source under the lock
        /// and detaches the error handler.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                lock (_lock)
                {
                    Logger.Log(LogLevel.Trace,
                        "Dispose is called for operation runner with SequenceName = " + CurrentSequenceName);
                    if (SequenceInitilized) UnSubscribeFromSequence(false);
                    if (_cancellationTokenSource != null)
                    {
                        _cancellationTokenSource.Dispose();
                        _cancellationTokenSource = null;
                    }
                }

                if (ErrorEvent != null && _errorHandler != null)
                {
                    ErrorEvent -= _errorHandler.OnError;
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Set by PerformLastOperationProcedureIfNeeded, and by TeardownSequence for warning,
        /// installation or note early exits; a property change is raised only when the value
        /// changes.
        /// </summary>
        public bool IsLastOperation
        {
            get { return _isLastOperation; }
            set
            {
                if (value == _isLastOperation) return;

                _isLastOperation = value;
                NotifyPropertyChanged();
            }
        }

        public bool IsCanceled => _cancelled;

        public bool IsCancelled => _cancelled;

        public IMaintenanceOperationData MaintenanceOperationData => _maintenanceOperationData;

        public int OperationRunnerId { get; }

        /// <summary>
        /// Mirror of SetupSequence. It removes each handler, uninitializes every operation with the
        /// cancelled state and, when requested and cancelled, also cancels every operation, not
        /// only the current one.
        /// </summary>
        private void UnSubscribeFromSequence(bool withCancelIfNeeded)
        {
            Logger.Log(LogLevel.Trace, $"UnSubscribeFromSequence with SequenceName = {CurrentSequenceName}, withCancelIfNeeded = {withCancelIfNeeded}");

            foreach (var o in _sequence.Operations)
            {
                if (o is IStatusChange)
                {
                    (o as IStatusChange).StatusChanged -= OnStatusChanged;
                }

                if (o is IPromptUser)
                {
                    (o as IPromptUser).RequestPrompt -= OnRequestPrompt;
                }

                if (o is IEmbeddedSequenceEvent)
                {
                    (o as IEmbeddedSequenceEvent).EmbedSequence -= OnEmbeddedSequence;
                    (o as IEmbeddedSequenceEvent).ReloadedFromSnapshotEmbedSequenceCompleted -=
                        OnReloadedFromSnapshotEmbedSequenceCompleted;
                }

                if (o is IGenericProgressSource)
                {
                    (o as IGenericProgressSource).GenericProgressEvent -= OnPrmtvGenericProgress;
                }

                o.Uninitialize(_cancelled);

                if (withCancelIfNeeded && _cancelled)
                    o.Cancel(_cancellationTokenSource?.Token ?? new CancellationToken(),
                        CancelledByUser, CancelledByRunPrintJob, CancelledByTimeout);
            }
        }

        /// <summary>
        /// Creates a fresh token source, wires every operation's events to the runner, gives each
        /// operation the runner as error accessor and initializes it with the shared token and
        /// maintenance data. It then starts the sequence timer. Calling it twice without teardown
        /// would attach the handlers twice, which SequenceInitilized prevents.
        /// </summary>
        private void SetupSequence(IErrorStatus errorStatus)
        {
            lock (_lock)
            {
                _cancellationTokenSource = new CancellationTokenSource();

                foreach (var o in _sequence.Operations)
                {
                    if (o is IStatusChange)
                    {
                        (o as IStatusChange).StatusChanged += OnStatusChanged;
                    }

                    if (o is IPromptUser)
                    {
                        (o as IPromptUser).RequestPrompt += OnRequestPrompt;
                    }

                    if (o is IEmbeddedSequenceEvent)
                    {
                        (o as IEmbeddedSequenceEvent).EmbedSequence += OnEmbeddedSequence;
                        (o as IEmbeddedSequenceEvent).ReloadedFromSnapshotEmbedSequenceCompleted +=
                            OnReloadedFromSnapshotEmbedSequenceCompleted;
                    }

                    if (o is IGenericProgressSource)
                    {
                        (o as IGenericProgressSource).GenericProgressEvent += OnPrmtvGenericProgress;
                    }

                    (o as IErrorAccessorSet)?.Set(this);

                    o.Initialize(_sequence.UniqueName, _sequence.Guid, _cancellationTokenSource.Token,
                        _maintenanceOperationData, errorStatus);
                }

                // Relies on the timing entry added in the constructor under the same unique name.
                _maintenanceOperationData.SequenceTimingList.Get(_sequence.UniqueName).Start();
                SequenceInitilized = true;
            }
        }

        /// <summary>
        /// Unsubscribes and cancels operations as needed, drops the current operation and token
        /// source, then turns any early-exit error into cancellation flags and an error event. It
        /// ends by reporting OperationComplete.
        /// </summary>
        private void TeardownSequence()
        {
            lock (_lock)
            {
                UnSubscribeFromSequence(true);
                SequenceInitilized = false;
                _currentOperation = null;
                if (_cancellationTokenSource != null)
                {
                    _cancellationTokenSource.Dispose();
                    _cancellationTokenSource = null;
                }
            }

            if (ErrorThrownOnEarlyExit != null && ErrorThrownOnEarlyExit != CycloneErrorsAlerts.None)
            {
                // Action-type codes count as a user cancel. All other codes count as an error, and
                // warning, installation or note codes also mark the last operation and a warning.
                if (ErrorEvaluator.IsAction(ErrorThrownOnEarlyExit.Code))
                    CancelledByUser = true;
                else
                {
                    CancelledByError = true;
                    if (ErrorEvaluator.IsWarning(ErrorThrownOnEarlyExit.Code) ||
                        ErrorEvaluator.IsInstallation(ErrorThrownOnEarlyExit.Code) ||
                        ErrorEvaluator.IsNote(ErrorThrownOnEarlyExit.Code))
                    {
                        IsLastOperation = true;
                        CancelledByWarning = true;
                    }
                }

                // The stored error is replaced by a new one with the same code and description and
                // null as the third argument before the code is raised.
                ErrorThrownOnEarlyExit =
                    new Error(ErrorThrownOnEarlyExit.Code, ErrorThrownOnEarlyExit.Description, null);
                ErrorEvent.RaiseEvent(this,
                    new ErrorEventArgs(new ErrorData(ErrorThrownOnEarlyExit.Code, -1)));
            }

            // Raised on every teardown, including cancelled runs.
            StatusChanged.RaiseEvent(this,
                new OperationStatusChangedEventArgs(OperationStatus.OperationComplete, CurrentSequenceName));
        }

        /// <summary>
        /// Forwards an operation's prompt request with the runner as sender.
        /// </summary>
        private void OnRequestPrompt(object sender, PromptUserEventArgs e)
        {
            Logger.Log(LogLevel.Info,
                $"OperationRunner raising dialog message; PromptName = {e.PromptName}, UserAction = {e.UserAction}");
            PromptUser.RaiseEvent(this, e);
        }

        /// <summary>
        /// Forwards an operation's status change with the runner as sender.
        /// </summary>
        private void OnStatusChanged(object sender, OperationStatusChangedEventArgs e)
        {
            StatusChanged.RaiseEvent(this, e);
        }

        /// <summary>
        /// Stamps the arguments and passes the request up.
        /// </summary>
        private void OnEmbeddedSequence(object sender, EmbeddedSequenceEventArgs e)
        {
            e.Stamp("OnEmbeddedSequence");
            if (EmbedSequence == null) // if EmbedSequence doesnt have conditions to run, continue as usual
            {
                Logger.Log(LogLevel.Info, "Cannot run embedded sequence " + (sender as IEmbeddedSequence)?.Sequence + " ");
                (sender as IEmbeddedSequenceContinue)?.Continue();
            }
            else
            {
                EmbedSequence.RaiseEvent(this, e);
            }
        }

        // Catch and re-emit higher level
        private void OnPrmtvGenericProgress(object sender, EventArgs e)
        {
            // Only GenericProgressEventArgs are forwarded; other argument types are dropped.
            if (e is GenericProgressEventArgs)
            {
                GenericProgressEvent.RaiseEvent(this, (GenericProgressEventArgs)e);
            }
        }

        // called when an embedded archive sequence is completed
        private void OnReloadedFromSnapshotEmbedSequenceCompleted(object sender, EmbeddedSequenceEventArgs e)
        {
            // Handles the end of an embedded sequence started from a snapshot. It closes the
            // current primitive and its timing, then either forwards the completion or, if
            // cancelled, performs the same end-of-sequence steps as Run's finally block.
            Logger.Log(LogLevel.Trace,
                $"*** Embedded sequence {e?.SequenceToRun} from HostSequence: {e?.HostSequence} completed");

            // Closes the primitive whose embedded sequence has just finished.
            _systemDirector.EnqueueTrigger(TelnedexSolvatoTriggerId.OperationRunnerEndPrimitive);

            try
            {
                if (_currentOperation != null)
                    _maintenanceOperationData.UpdateSequenceTiming(_sequence?.UniqueName, _currentOperation);
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error,
                    $"Error trying to time {_currentOperation?.Alias} ({_currentOperation?.DisplayName})");
                Logger.Log(ex);
            }

            // When not cancelled, the completion is only passed up and the sequence carries on.
            if (!_cancelled)
            {
                ReloadedFromSnapshotEmbedSequenceCompleted.RaiseEvent(this, e);
            }
            else
            {
                // From here the cancelled path repeats Run's ending: stop trigger, retry reset,
                // teardown, data clearing, Cancelled and the user-cancel error. It raises no
                // wizard status and does not check a retry-limit exit.
                _systemDirector.EnqueueTrigger(TelnedexSolvatoTriggerId.OperationRunnerStopSequence);

                if (!(CancelledByError || CancelledByRunPrintJob) || CancelledByTimeout)
                {
                    _sequence?.ResetRetryCount();
                }

                TeardownSequence();

                if (IsTopLevelSequence && !WithinARunPrintJob)
                {
                    _sharedOperationData.Clear();
                    _maintenanceOperationDataManager.ClearMaintenanceOperationData();
                    Logger.Log(LogLevel.Warn, "OperationRunner _sharedOperationData is cleared!");
                }

                Cancelled.RaiseEvent(this, new SequenceCancelledEventArgs(CurrentSequenceName));

                if (CancelledByUser)
                {
                    if (ErrorThrownOnCancel != null && ErrorThrownOnCancel != CycloneErrorsAlerts.None)
                        ErrorEvent.RaiseEvent(this, new ErrorEventArgs(
                            new ErrorData(ErrorThrownOnCancel.Code, -1)));
                }


                // Passed up even after cancellation, followed by OperationRunnerEnded.
                ReloadedFromSnapshotEmbedSequenceCompleted.RaiseEvent(this, e);
                OperationRunnerEnded.RaiseEvent(this, new SequenceNameEventArgs(CurrentSequenceName));
            }
        }

        /// <summary>
        /// Returns the whole operation list when names are null or the sequence's Alert matches one
        /// of the three alert codes checked below. Otherwise it maps each alias to the first
        /// operation with that alias, keeping the requested order and duplicates: ["A","A"] returns
        /// the same operation twice, and an empty list returns an empty list.
        /// </summary>
        public IList<IOperation> GetOperations(IList<string> operationNames)
        {
            if (_sequence.Alert == CycloneErrorsAlerts.HOWChannelStatusAlert.Code || operationNames == null)
            {
                return _sequence.Operations;
            }

            if (_sequence.Alert == CycloneErrorsAlerts.HRWStatusAlert.Code)
            {
                return _sequence.Operations;
            }

            if (_sequence.Alert == CycloneErrorsAlerts.PatternTestDataAlert.Code)
            {
                return _sequence.Operations;
            }

            var list = new List<IOperation>();
            foreach (var name in operationNames)
            {
                var operation = _sequence.Operations.FirstOrDefault(o => o.Alias == name);

                if (operation != null)
                {
                    list.Add(operation);
                }
                else
                {
                    // Any unknown alias throws, so a partial list is never returned.
                    throw new ArgumentOutOfRangeException("operationNames");
                }
            }

            return list;
        }
    }
}
