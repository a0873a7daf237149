/*
 * Runs the ReadyToPrint maintenance sequence and moves the machine to ReadyToPrint once that
 * sequence finishes without a cancel. Enter subscribes to the maintenance manager's property and
 * prompt events and starts the sequence; completion is detected when InMaintenance turns false,
 * and prompts are relayed to this state's listeners. One lock guards both the completion handler
 * and Dispose, so a notification that arrives during disposal either finishes first or finds the
 * manager already cleared.
 */
using System.ComponentModel;

using Jaldetia.Common.Utilities.Logging;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.StateMachines;
using Common.Business.Operations;
using Common.Services;
using Common.Services.Interfaces;
using Common.Services.Logging;

using Exception = System.Exception;
using Common.Services.Interfaces.Errors;

namespace Common.Business.StateMachines.States
{
    public class PrepareForReadyState : StateBase
    {
        private IMaintenanceManager _maintenanceManager;
        /// <summary>
        /// Guards against adding the handlers twice when Enter runs again, and against removing
        /// them when none were added.
        /// </summary>
        private bool _subscribed = false;
        private readonly object _lock = new object();

        public PrepareForReadyState(IStateMachine stateMachine, IOperationFactory operationFactory,
            IMaintenanceManager maintenanceManager, Common.Services.Interfaces.Errors.IErrorHandler errorHandler)
            : base(stateMachine, operationFactory, ApplicationState.PrepareForReadyState, errorHandler)
        {
            if (maintenanceManager == null)
                throw new ArgumentNullException("maintenanceManager");
            _maintenanceManager = maintenanceManager;
        }




        public override void Enter()
        {
            Logger.Log(LogLevel.Trace, "PrepareFoReady: running ReadyToPrint sequence");
            Subscribe();
            
            // Cleared before the sequence starts, so a value left from an earlier run does not
            // apply to this one.
            _maintenanceManager.CancelledDuringReadyToPrint = false;

            // ReadyToPrintSequence is dereferenced without a null check, so it must be configured
            // before this state is entered.
            _maintenanceManager.PrepareForMaintenance(_maintenanceManager.ReadyToPrintSequence.UniqueName,
                    false, OperationRunner.IndexToStartValue, true);

        }

        public override bool HandleUserResponse(UserResponse response, object parameter = null)
        {
            // Every user response, with its parameter, goes straight to the maintenance manager,
            // and its result is returned unchanged.
            return _maintenanceManager.HandleUserResponse(response,parameter);
        }

        private void Subscribe()
        {
            if (_subscribed)
                return;

            _maintenanceManager.PropertyChanged += OnMaintenanceManagerPropertyChanged;
            _maintenanceManager.PromptUser += OnPromptUser;
            _subscribed = true;
        }

        private void UnSubscribe()
        {
            if (!_subscribed)
                return;

            _maintenanceManager.PropertyChanged -= OnMaintenanceManagerPropertyChanged;
            _maintenanceManager.PromptUser -= OnPromptUser;

            _subscribed = false;
        }

        private void OnMaintenanceManagerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            lock (_lock)
            {
                // A null manager means Dispose has already run, so late notifications are dropped.
                if (_maintenanceManager == null)
                    return;

                Logger.Log(LogLevel.Trace, $"PropertyChanged; e.PropertyName = {e?.PropertyName}; InMaintenance = {_maintenanceManager.InMaintenance}; DoNotResume = {_maintenanceManager.DoNotResume}");
                // The handler goes on only when InMaintenance has just turned false and
                // DoNotResume is not set; any other property, a running sequence or DoNotResume
                // ends it without action.
                if ((e?.PropertyName != "InMaintenance" || _maintenanceManager.InMaintenance || _maintenanceManager.DoNotResume))
                    return;

                //If manager is busy during user cancel/error cancel, do not enter ReadyState
                if (!StateMachine.ErrorCancelInProcess && !StateMachine.ErrorCancelRequestPending &&
                    !StateMachine.UserCancelInProcess && !StateMachine.UserCancelRequestPending && !_maintenanceManager.CancelledByTimeout)
                {
                    Logger.Log(LogLevel.Trace, "ReadyToPrint sequence complete");
                    EnterReadyToPrintState();
                }
                else
                {
                        // On this path the handlers stay attached and the state does not change,
                        // so a later InMaintenance change can still complete the state.
                        Logger.Log(LogLevel.Trace,
                        "ReadyToPrint sequence is not complete - Need to restart ReadyToPrint sequence");
                }
            }            
        }

        private void EnterReadyToPrintState()
        {
            // Unsubscribing before the state change stops further maintenance notifications from
            // requesting ReadyToPrint a second time.
            UnSubscribe();
            Logger.Log(LogLevel.Trace, "Enter ReadyToPrintState.");
            StateMachine.ChangeState(ApplicationState.ReadyToPrint);
        }

        protected override void Dispose(bool disposing)
        {
            if(disposing)
            {
                lock(_lock)
                {
                    if(_maintenanceManager != null)
                    {
                        // Detaching and clearing the manager inside _lock means a handler already
                        // waiting on the lock returns at the null check instead of acting on a
                        // disposed state.
                        UnSubscribe();
                        _maintenanceManager = null;
                    }
                }
                
            }
            base.Dispose(disposing);
        }
        private void OnPromptUser(object sender, PromptUserEventArgs e)
        {
            RaisePromptUser(e.PromptName, e.UserAction, e.Parameter);
        }
    }
}
