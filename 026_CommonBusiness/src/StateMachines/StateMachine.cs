/*
 * Runs the application-level state machine. Start and ChangeState run under _stateLock, and
 * ChangeState first clears pending prompt data and checks the cancel flags. Both then call
 * EnterState, which disposes the current IState, asks the factory for the next one, routes its
 * PromptUser event into the public prompt properties and copies out its State and error code. A
 * separate _safeCancelLock guards the cancel bookkeeping: callers mark critical sections with
 * SetCriticalSection, wait with PrepareToCancel, and clear flags with the Reset methods. While a
 * cancel is pending or running, ordinary state changes are refused unless forced. The transition
 * table built in the constructor is used only to log whether a move is listed.
 */
using Common.Business.Interfaces.StateMachines;
using Common.Business.Interfaces.Factories;
using Common.Services;
using Jaldetia.Common.Utilities.MVVM;
using Common.Utilities;
using Common.Services.Interfaces;
using Jaldetia.Common.Utilities.Events;
using Common.Services.Errors;
using Common.Hardware;
using Common.Hardware.Interfaces.Printer;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities.Logging;
using Common.Business.Interfaces.Operations;
using Common.UniLogger.Logging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Common.Business.StateMachines
{
	public partial class StateMachine : DisposableModelBase, IStateMachine, IReportState
	{
		#region Fields

		private readonly IStateMachineFactory _factory;
		private readonly IFirmwareUpdatePending _firmwareUpdatePending;
		private readonly IErrorHandler _errorHandler;
		private readonly IPrinter _printer;
		/// <summary>
		/// Must be at least ten seconds, as the constructor checks, and bounds how long
		/// WaitForTransition polls the printer.
		/// </summary>
		private readonly TimeSpan _transitionTimeout;

		/// <summary>
		/// Serialises state entry, user responses, prompt updates, printer polls and disposal.
		/// ChangeState holds it while IsPermittedToChangeState takes _safeCancelLock, so where both
		/// are held, this one is taken first.
		/// </summary>
		private readonly object _stateLock = new object();
		/// <summary>
		/// Guards CanHandleCancel and the four cancel flags so each check-and-update on them
		/// happens as one step.
		/// </summary>
		private readonly object _safeCancelLock = new object();
		private ApplicationState _state;
		private IStateTimestamp _stateTimestamp;
		private uint _currentError = 0;
		private UserAction _currentUserAction = UserAction.None;
		private string[] _selectFromList = null;
		private string[] _loopFromList = null;
		private IParameter[] _updateParameters = null;
		private ICoreValue[] _updateProperties = null;
		private IState _currentState;
		private string _userPrompt;
		private string[] _userPromptArgs;
		/// <summary>
		/// CanHandleCancel false marks a critical section. The InProcess flags record a cancel that
		/// was granted, and the RequestPending flags record one that was refused and is waiting.
		/// </summary>
		private bool _canHandleCancel = true;
		private bool _userCancelInProcess = false;
		private bool _userCancelRequestPending = false;
		private bool _errorCancelInProcess = false;
		private bool _errorCancelRequestPending = false;
		private bool _isCycloneInitialized = false;

		//DICTIONARY FOR VALID TRANSITIONS
		private Dictionary<ApplicationState, List<ApplicationState>> appStateDict;

		#endregion Fields

		#region Events

		/// <summary>
		/// Private event, hooked to the error handler in the constructor and unhooked on dispose;
		/// only RaiseError fires it.
		/// </summary>
		private event EventHandler<ErrorEventArgs> Error = null;

		public event EventHandler<PropertyChangedWithValueEventArgs> WithValuePropertyChanged;

		#endregion Events

		#region ctor

		/// <summary>
		/// Each dependency must be non-null and the timeout at least ten seconds, so
		/// TimeSpan.FromSeconds(5) throws ArgumentOutOfRangeException.
		/// </summary>
		public StateMachine(IStateMachineFactory factory, IPrinter printer, TimeSpan transitionTimeout, IFirmwareUpdatePending firmwareUpdatePending, IErrorHandler errorHandler)
		{
			if (factory == null)
				throw new ArgumentNullException("factory");
			if (printer == null)
				throw new ArgumentNullException("printer");
			if (transitionTimeout < TimeSpan.FromSeconds(10))
				throw new ArgumentOutOfRangeException("transitionTimeout");
			if (firmwareUpdatePending == null)
				throw new ArgumentNullException("firmwareUpdatePending");
			if (errorHandler == null)
				throw new ArgumentNullException("errorHandler");

			_factory = factory;
			_printer = printer;
			_transitionTimeout = transitionTimeout;
			_firmwareUpdatePending = firmwareUpdatePending;
			_errorHandler = errorHandler;

			Error += _errorHandler.OnError;
			_canHandleCancel = true;
			_userCancelInProcess = false;
			_userCancelRequestPending = false;
			_errorCancelInProcess = false;
			_errorCancelRequestPending = false;
			_isCycloneInitialized = false;

			// Stays Init until the first EnterState replaces it.
			_stateTimestamp = new StateTimestamp(ApplicationState.Init);
			InitAppStateDict();
			// Registers this instance as the IStateMachine in InterfaceRepository once
			// construction has finished.
			InterfaceRepository.Add(typeof(IStateMachine), this);
		}

		#endregion ctor

		#region IStateMachine

		public ApplicationState State
		{
			get { return _state; }
			private set
			{
				if (value == _state)
					return;
				_state = value;
				NotifyPropertyChanged("", "State");
				// Raised in addition to the plain notification and carries the new value.
				WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs("State", value));
			}
		}
		public bool IsCycloneInitialized
		{
			get { return _isCycloneInitialized; }
			set
			{
				if (value == _isCycloneInitialized)
					return;
				_isCycloneInitialized = value;
				Logger.Log(LogLevel.Debug, $"IsCycloneInitialized is changed to {_isCycloneInitialized}");
				NotifyPropertyChanged("", "IsCycloneInitialized");
			}
		}

		public uint CurrentError
		{
			get { return _currentError; }
			private set
			{
				if (value == _currentError)
					return;
				_currentError = value;
				NotifyPropertyChanged("", "CurrentError");
				WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs("CurrentError", value));
			}
		}

		public bool CanHandleCancel
		{
			get { return _canHandleCancel; }
			private set
			{
				if (value == _canHandleCancel)
					return;

				_canHandleCancel = value;
				NotifyPropertyChanged("", "CanHandleCancel");
			}
		}

		public bool UserCancelInProcess
		{
			get { return _userCancelInProcess; }
			private set
			{
				if (value == _userCancelInProcess)
					return;

				_userCancelInProcess = value;
				NotifyPropertyChanged("", "UserCancelInProcess");
			}
		}

		public bool UserCancelRequestPending
		{
			get { return _userCancelRequestPending; }
			private set
			{
				if (value == _userCancelRequestPending)
					return;

				_userCancelRequestPending = value;
				NotifyPropertyChanged("", "UserCancelRequestPending");
			}
		}

		public bool ErrorCancelInProcess
		{
			get { return _errorCancelInProcess; }
			private set
			{
				if (value == _errorCancelInProcess)
					return;

				_errorCancelInProcess = value;
				NotifyPropertyChanged("", "ErrorCancelInProcess");
			}
		}

		public bool ErrorCancelRequestPending
		{
			get { return _errorCancelRequestPending; }
			private set
			{
				if (value == _errorCancelRequestPending)
					return;

				_errorCancelRequestPending = value;
				NotifyPropertyChanged("", "ErrorCancelRequestPending");
			}
		}

		/// <summary>
		/// Null when no state object is active, for example before Start or after Dispose.
		/// </summary>
		public IOperation CurrentOperation => _currentState?.CurrentOperation;

		public UserAction CurrentUserAction
		{
			get { return _currentUserAction; }
			private set
			{
				if (value == _currentUserAction)
					return;

				_currentUserAction = value;
				NotifyPropertyChanged("", "CurrentUserAction");
			}
		}

		/// <summary>
		/// The array setters compare by reference, so a new array with equal contents still
		/// notifies, while reassigning the same instance does not.
		/// </summary>
		public string[] SelectFromList
		{
			get { return _selectFromList; }
			private set
			{
				if (value == _selectFromList)
					return;

				_selectFromList = value;
				NotifyPropertyChanged("", "SelectFromList");
			}
		}

		public string[] LoopFromList
		{
			get { return _loopFromList; }
			private set
			{
				if (value == _loopFromList)
					return;

				_loopFromList = value;
				NotifyPropertyChanged("", "LoopFromList");
			}
		}

		public IParameter[] UpdateParameters
		{
			get { return _updateParameters; }
			private set
			{
				if (value == _updateParameters)
					return;

				_updateParameters = value;
				NotifyPropertyChanged("", "UpdateParameters");
			}
		}
		public ICoreValue[] UpdateProperties
		{
			get { return _updateProperties; }
			private set
			{
				if (value == _updateProperties)
					return;

				_updateProperties = value;
				NotifyPropertyChanged("", "UpdateProperties");
			}
		}
		public string UserPrompt
		{
			get { return _userPrompt; }
			private set
			{
				if (value == _userPrompt)
					return;

				_userPrompt = value;
				NotifyPropertyChanged("", "UserPrompt");
			}
		}

		public string[] UserPromptArgs
		{
			get { return _userPromptArgs; }
			private set
			{
				if (value == _userPromptArgs)
					return;

				_userPromptArgs = value;
				NotifyPropertyChanged("", "UserPromptArgs");
			}
		}

		public bool FirmwareUpdatePending => _firmwareUpdatePending.FirmwareUpdatePending;

		public IStateTimestamp LastUpdated => _stateTimestamp;

		/// <summary>
		/// Unlike ChangeState, this skips the equal-state check and the cancel permission check,
		/// and it leaves the current prompt data in place.
		/// </summary>
		public void Start(ApplicationState initialState, object parameter = null)
		{
			lock (_stateLock)
			{
				Logger.Log(LogLevel.Debug, "Starting in state: " + initialState.ToString());
				EnterState(initialState, parameter);
			}
		}

		public void ChangeState(ApplicationState nextState, object parameter = null, bool permission = false)
		{
			lock (_stateLock)
			{
				// Requesting the current state does nothing: no prompt data is cleared and the
				// state object is not recreated.
				if (State == nextState)
					return;

				Logger.Log(LogLevel.Debug, $"Request to change ApplicationState from {State} to {nextState}");

				// A refused change returns without clearing prompts or entering the state, and the
				// caller gets no result to tell it happened.
				if (!IsPermittedToChangeState(permission))
					return;

				//Process the request by setting transition indicators
				//and then move to the next state
				CurrentUserAction = UserAction.None;
				// Prompt data from the old state is cleared before entering, so a question raised
				// by the old state does not carry over into the new one.
				SelectFromList = null;
				LoopFromList = null;
				UpdateParameters = null;
				UpdateProperties = null;
				UserPrompt = null;
				UserPromptArgs = null;

				Logger.Log(LogLevel.Debug, $"Changing from ApplicationState from {State} to {nextState}");

				EnterState(nextState, parameter);
			}
		}

		/// <summary>
		/// Entering sets CanHandleCancel false. While it is false, IsPermittedToCancel refuses both
		/// kinds of cancel and IsPermittedToChangeState allows every change.
		/// </summary>
		public void SetCriticalSection(bool isEntering)
		{
			lock (_safeCancelLock)
			{
				CanHandleCancel = !isEntering;
				Logger.Log(LogLevel.Debug, $"SafeCancel; CanHandleCancel = {CanHandleCancel}");
			}
		}

		private bool IsPermittedToCancel(bool userCancel)
		{
			lock (_safeCancelLock)
			{
				if (userCancel)
				{
					// A user cancel is allowed only outside a critical section; not in Shutdown,
					// Shutdown_InProcess, Shutdown_Complete or Error; not in Recovery_Idle while
					// the printer reports EngineBusy; and not while an error cancel is running or
					// pending. For example, in Recovery_Idle with the printer at EngineBusy, the
					// user cancel is refused and UserCancelRequestPending stays true until
					// ResetUserCancelIndicators.
					if (CanHandleCancel && State != ApplicationState.Shutdown_Complete && State != ApplicationState.Shutdown &&
						State != ApplicationState.Shutdown_InProcess && State != ApplicationState.Error &&
						(State != ApplicationState.Recovery_Idle || _printer.Status != PrinterStatus.EngineBusy) &&
						!ErrorCancelInProcess && !ErrorCancelRequestPending)
					{
						Logger.Log(LogLevel.Debug, "SafeCancel; UserCancel Permitted;");
						UserCancelInProcess = true;
						return true;
					}
					Logger.Log(LogLevel.Error, "SafeCancel; UserCancel Not Permitted;");
					UserCancelRequestPending = true;
					return false;
				}
				else
				{
					// An error cancel needs only CanHandleCancel and a state other than
					// Shutdown_Complete, so it can still be granted where a user cancel is
					// refused.
					if (CanHandleCancel && State != ApplicationState.Shutdown_Complete)
					{
						Logger.Log(LogLevel.Debug, "SafeCancel; ErrorCancel Permitted;");
						// A granted error cancel clears its own pending flag; a granted user
						// cancel does not clear UserCancelRequestPending.
						ErrorCancelRequestPending = false;
						ErrorCancelInProcess = true;
						return true;
					}
					Logger.Log(LogLevel.Error, "SafeCancel; ErrorCancel Not Permitted;");
					ErrorCancelRequestPending = true;
					return false;
				}
			}
		}

		public bool IsPermittedToChangeState(bool permission = false)
		{
			lock (_safeCancelLock)
			{
				// Passing permission true skips the flag checks entirely and only logs them.
				if (permission)
				{
					Logger.Log(LogLevel.Debug, $"SafeCancel; State Permitted; UserCancelInProcess = {UserCancelInProcess};" +
										   $" UserCancelRequestPending = {UserCancelRequestPending}; ErrorCancelInProcess = {ErrorCancelInProcess};" +
										   $" ErrorCancelRequestPending = {ErrorCancelRequestPending}");
					return true;
				}

				// Inside a critical section every change is allowed; otherwise any cancel flag,
				// granted or pending, blocks it. For example, after a refused user cancel,
				// ChangeState is blocked until ResetUserCancelIndicators runs.
				bool bIsPermitted = !CanHandleCancel ||
				(!UserCancelInProcess && !UserCancelRequestPending && !ErrorCancelInProcess && !ErrorCancelRequestPending);
				Logger.Log(LogLevel.Debug, bIsPermitted ?
										   $"SafeCancel; State Permitted;  UserCancelInProcess = {UserCancelInProcess};" +
										   $" UserCancelRequestPending = {UserCancelRequestPending}; ErrorCancelInProcess = {ErrorCancelInProcess}; " +
										   $"ErrorCancelRequestPending = {ErrorCancelRequestPending}" :
										   $"SafeCancel; State Not Permitted;  UserCancelInProcess = {UserCancelInProcess}; UserCancelRequestPending = {UserCancelRequestPending};" +
										   $" ErrorCancelInProcess = {ErrorCancelInProcess}; ErrorCancelRequestPending = {ErrorCancelRequestPending}");
				return bIsPermitted;
			}
		}

		/// <summary>
		/// Blocks the calling thread and retries every 200 ms with no upper bound until the cancel
		/// is granted. Each refused try sets the pending flag again, which meanwhile blocks
		/// unforced state changes.
		/// </summary>
		public void PrepareToCancel(bool userCancel)
		{
			Logger.Log(LogLevel.Debug, "SafeCancel; Check permission - start");
			while (!IsPermittedToCancel(userCancel))
			{
				Logger.Log(LogLevel.Error, "SafeCancel; Check permission - wait");
				System.Threading.Tasks.Task.Delay(200).Wait();
			}
			Logger.Log(LogLevel.Debug, "SafeCancel; Check permission - end");
		}

		/// <summary>
		/// Also sets CanHandleCancel back to true, which ends any critical section.
		/// </summary>
		public void ResetUserCancelIndicators()
		{
			lock (_safeCancelLock)
			{
				Logger.Log(LogLevel.Debug, "SafeCancel; Reset user cancel indicators;");
				UserCancelRequestPending = false;
				UserCancelInProcess = false;
				CanHandleCancel = true;
			}
		}

		public void ResetErrorCancelIndicators()
		{
			lock (_safeCancelLock)
			{
				Logger.Log(LogLevel.Debug, "SafeCancel; Reset error cancel indicators;");
				ErrorCancelRequestPending = false;
				ErrorCancelInProcess = false;
				CanHandleCancel = true;
			}
		}

		/// <summary>
		/// Clears only the in-process flag and leaves the pending flag and CanHandleCancel as they
		/// are.
		/// </summary>
		public void ResetErrorCancelInProcessIndicator()
		{
			lock (_safeCancelLock)
			{
				Logger.Log(LogLevel.Debug, "SafeCancel; Reset ErrorCancelInProcess indicator;");
				ErrorCancelInProcess = false;
			}
		}

		/// <summary>
		/// Prompt data is cleared before the response is forwarded, so it is gone even if the state
		/// rejects the response. Returns false when no state object is active.
		/// </summary>
		public bool HandleUserResponse(UserResponse response, object parameter = null)
		{
			lock (_stateLock)
			{
				CurrentUserAction = UserAction.None;
				SelectFromList = null;
				LoopFromList = null;
				UpdateParameters = null;
				UpdateProperties = null;
				UserPrompt = null;
				UserPromptArgs = null;

				return _currentState != null && _currentState.HandleUserResponse(response, parameter);
			}
		}

		public void HandleNewPrimitiveActivated(NewPrimitiveActivatedEventArgs eventArgs)
		{
			lock (_stateLock)
			{
				// Only a primitive whose alias is GenericWait, compared case-insensitively, clears
				// the current action and prompt; any other alias changes nothing.
				bool canStopWait = string.Equals(eventArgs.Alias, "GenericWait", StringComparison.OrdinalIgnoreCase);
				if (canStopWait)
				{
					CurrentUserAction = UserAction.None;
					UserPrompt = null;
				}
			}
		}

		#endregion IStateMachine

		#region Implementation

		/// <summary>
		/// Called with _stateLock already held by Start or ChangeState.
		/// </summary>
		private void EnterState(ApplicationState applicationState, object parameter = null)
		{
			if (!Transition(applicationState))
				Logger.Log(LogLevel.Debug, $"Transition to {applicationState} timed out; Forcing ApplicationState to {applicationState}");

			// The old state is unhooked and disposed before the new one is created. PromptUser is
			// attached before Enter, so prompts raised during Enter still reach OnPromptUser.
			DisposeCurrentState();
			_currentState = _factory.CreateState(this, applicationState, parameter);
			_currentState.PromptUser += OnPromptUser;
			_stateTimestamp = new StateTimestamp(applicationState);
			_currentState.Enter();

			// State still holds the previous value here, so these logs show the old state; State
			// and CurrentError change only after Enter returns.
			Logger.Log(LogLevel.Debug, $"ApplicationState changed from {State} to {applicationState}");
			UnifiedLogger.Log(LogLevel.Debug, $"StateChanged Application: ApplicationState {State}; PrinterStatus = {_printer?.Status}");
			// Uses the state the new object reports, not the requested value. CurrentError is the
			// object's error code for an IErrorState and 0 otherwise.
			State = _currentState.State;
			CurrentError = _currentState is IErrorState ? ((IErrorState)_currentState).Error : 0;
		}

		/// <summary>
		/// Checks the move against the table of valid transitions; an unlisted move is only logged.
		/// </summary>
		private bool Transition(ApplicationState nextState)
		{
			// Validity is only logged; the move goes ahead either way.
			IsValidTransition(nextState);
			return true;
		}

		/// <summary>
		/// Each list property is set only for its matching UserAction and nulled otherwise, using a
		/// direct cast of e.Parameter, so a parameter of the wrong type throws
		/// InvalidCastException. For the seven prompt actions listed below, the prompt name and
		/// string arguments are published; for any other action, UserPrompt stays null.
		/// </summary>
		private void OnPromptUser(object sender, PromptUserEventArgs e)
		{
			lock (_stateLock)
			{
				CurrentUserAction = e.UserAction;

				SelectFromList = e.UserAction == UserAction.SelectFromList ? (string[])e.Parameter : null;
				LoopFromList = e.UserAction == UserAction.CallParentWithDataProvider ? (string[])e.Parameter : null;
				UpdateParameters = e.UserAction == UserAction.UpdateParameters ? (IParameter[])e.Parameter : null;
				UpdateProperties = e.UserAction == UserAction.UpdateProperties ? (ICoreValue[])e.Parameter : null;
				UserPrompt = null;
				UserPromptArgs = null;

				//Handle user prompts
				if ((e.UserAction == UserAction.Continue) ||
				(e.UserAction == UserAction.SelectYesNo) ||
				(e.UserAction == UserAction.PrinterButton) ||
				(e.UserAction == UserAction.SelectRetryCancel) ||
				(e.UserAction == UserAction.SelectOkCancel) ||
				(e.UserAction == UserAction.Wait) ||
				(e.UserAction == UserAction.NotifyMessage))
				{
					Logger.Log(LogLevel.Debug, $"PromptName: {e.PromptName}, RequiredAction: {e.UserAction}");
					UserPrompt = e.PromptName;
					UserPromptArgs = (string[])e.Parameter;
				}
			}
		}

		private void DisposeCurrentState()
		{
			if (_currentState != null)
			{
				_currentState.PromptUser -= OnPromptUser;
				_currentState.Dispose();
				_currentState = null;
			}
		}

		/// <summary>
		/// Polls the printer status every 100 ms until it matches an entry of transitionStates or
		/// _transitionTimeout runs out; with a 10 s timeout that is about 100 polls. On timeout it
		/// logs the expected statuses, raises StateTransitionTimeout through RaiseError and returns
		/// false.
		/// </summary>
		private bool WaitForTransition(PrinterStatus[] transitionStates)
		{
			DateTime start = DateTime.Now;
			while (DateTime.Now - start < _transitionTimeout)
			{
				PrinterStatus _printerState = _printer.Status;
				if (transitionStates.Any(state => _printerState == state))
				{
					return true;
				}
				Logger.Log(LogLevel.Error, $"WaitForTransition 1; PrinterStatus = {_printer.Status}");
				System.Threading.Tasks.Task.Delay(100).Wait();
			}
			Logger.Log(LogLevel.Error, $"WaitForTransition 2; PrinterStatus = {_printer.Status}");
			transitionStates.ToList().ForEach(i => Logger.Log(LogLevel.Error, "transitionStates: " + i.ToString()));
			RaiseError();
			return false;
		}

		/// <summary>
		/// Any exception from an Error handler is swallowed here, so it does not reach the polling
		/// caller.
		/// </summary>
		private void RaiseError()
		{
			try
			{
				Error?.Invoke(this, new ErrorEventArgs(CycloneErrorsAlerts.StateTransitionTimeout.Code));
			}
			catch (Exception)
			{
				//for unit testing exception is thrown. To Cover in unit testing  the catch statement is added
			}
		}

		/// <summary>
		/// Runs the supplied poll under _stateLock so it cannot overlap with state entry or prompt
		/// handling.
		/// </summary>
		public IPrinterState CallPrinterStatePoll(Func<IPrinterState> poll)
		{
			lock (_stateLock)
			{
				return poll();
			}
		}

		/// <summary>
		/// When disposing is true, disposes the active state under the state lock and then unhooks
		/// the error handler.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				lock (_stateLock)
				{
					DisposeCurrentState();
				}
				Error -= _errorHandler.OnError;
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Keys are current states and values list their allowed next states. An empty list, as for
		/// Init or Shutdown_Complete, makes every move from that state log as invalid; for example,
		/// Idle to Error is listed but Idle to Initialize is not.
		/// </summary>
		private void InitAppStateDict()
		{
			appStateDict = new Dictionary<ApplicationState, List<ApplicationState>>();

			appStateDict.Add(ApplicationState.Init,
				new List<ApplicationState>()
				{
				});

			appStateDict.Add(ApplicationState.Initialize,
				new List<ApplicationState>()
				{
					ApplicationState.InitializeRetry,
					ApplicationState.Idle
				});

			appStateDict.Add(ApplicationState.Idle,
				new List<ApplicationState>()
				{
					ApplicationState.Recovery_Idle,
					ApplicationState.Recovery_MaintenanceAll,
					ApplicationState.Error,
					ApplicationState.Shutdown_Pending,
					ApplicationState.Firmware
				});

			appStateDict.Add(ApplicationState.Recovery_MaintenanceAll,
				new List<ApplicationState>()
				{
					ApplicationState.Idle,
					ApplicationState.Recovery_Idle,
					ApplicationState.Error
				});

			appStateDict.Add(ApplicationState.Recovery_Idle,
				new List<ApplicationState>()
				{
					ApplicationState.Idle,
					ApplicationState.Recovery_Spreading,
					ApplicationState.Error
				});

			appStateDict.Add(ApplicationState.Recovery_Spreading,
				new List<ApplicationState>()
				{
					ApplicationState.Recovery_SpreadingCancelling,
					ApplicationState.Recovery_SpreadingComplete,
					ApplicationState.Error,
					ApplicationState.Shutdown
				});

			appStateDict.Add(ApplicationState.Recovery_SpreadingCancelling,
				new List<ApplicationState>()
				{
					ApplicationState.Recovery_Spreading,
					ApplicationState.Recovery_SpreadingCancelled,
					ApplicationState.Idle
				});

			appStateDict.Add(ApplicationState.Shutdown,
				new List<ApplicationState>()
				{
					ApplicationState.Shutdown_InProcess
				});

			appStateDict.Add(ApplicationState.Shutdown_InProcess,
				new List<ApplicationState>()
				{
					ApplicationState.Recovery_SpreadingCancelling,
					ApplicationState.Error
				});

			appStateDict.Add(ApplicationState.Recovery_SpreadingCancelled,
				new List<ApplicationState>()
				{
					ApplicationState.Recovery_Idle,
					ApplicationState.Recovery_SpreadingComplete,
					ApplicationState.Idle
				});

			appStateDict.Add(ApplicationState.Recovery_SpreadingComplete,
				new List<ApplicationState>()
				{
					ApplicationState.Idle,
					ApplicationState.Recovery_MaintenanceAll,
					ApplicationState.Error
				});

			appStateDict.Add(ApplicationState.InitializeRetry,
				new List<ApplicationState>()
				{
				});

			appStateDict.Add(ApplicationState.Recovery_ResumePrint,
				new List<ApplicationState>()
				{
				});

			appStateDict.Add(ApplicationState.Calibration_Complete,
				new List<ApplicationState>()
				{
				});

			appStateDict.Add(ApplicationState.Firmware_InProgress,
				new List<ApplicationState>()
				{
					ApplicationState.Firmware
				});

			appStateDict.Add(ApplicationState.Error,
				new List<ApplicationState>()
				{
					ApplicationState.Idle,
					ApplicationState.Recovery_SpreadingCancelled,
					ApplicationState.Recovery_SpreadingCancelling,
					ApplicationState.Recovery_MaintenanceAll,
					ApplicationState.Recovery_Idle
				});

			appStateDict.Add(ApplicationState.Shutdown_Complete,
				new List<ApplicationState>()
				{
				});

			appStateDict.Add(ApplicationState.Shutdown_Pending,
				new List<ApplicationState>()
				{
					ApplicationState.Idle,
					ApplicationState.Firmware_Complete,
					ApplicationState.Error
				});

			appStateDict.Add(ApplicationState.Firmware_Complete,
				new List<ApplicationState>()
				{
					ApplicationState.Recovery_Idle,
					ApplicationState.Error
				});

			appStateDict.Add(ApplicationState.Firmware,
				new List<ApplicationState>()
				{
					ApplicationState.Idle,
					ApplicationState.Firmware_InProgress
				});
		}

		// for validation of the state transition.
		private void IsValidTransition(ApplicationState nextState)
		{
			// Looks up by the old State, since EnterState has not updated it yet. From
			// Recovery_Idle, Recovery_Spreading logs valid and Shutdown logs invalid, and a state
			// with no entry logs Invalid key.
			if (appStateDict.TryGetValue(this.State, out var desiredState))
			{
				if (desiredState.Contains(nextState))
					Logger.Log(LogLevel.Debug, "ApplicationState - Valid transition");
				else
					Logger.Log(LogLevel.Debug, "ApplicationState - Invalid transition");
			}
			else
			{
				Logger.Log(LogLevel.Debug, "Invalid key");
			}
		}

		#endregion Implementation
	}
}
