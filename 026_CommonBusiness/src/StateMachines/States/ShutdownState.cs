/*
 * Runs the maintenance manager's shutdown sequence when the shutdown state is entered, or asks the
 * state machine to return to idle when no such sequence exists. While the sequence runs, the state
 * forwards the manager's prompts through its own PromptUser event. It also watches the manager's
 * property changes to log when InMaintenance turns false. Yes and Continue responses clear the
 * current operation, No clears it and returns to idle, and any other response is logged as an
 * error and returns false. Dispose unhooks both handlers and drops the manager reference.
 */
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.StateMachines;
using Common.Business.Operations;
using Common.Services;
using Common.Services.Errors;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities;
using Jaldetia.Common.Utilities.Logging;
using System;
using System.ComponentModel;

namespace Common.Business.StateMachines.States
{
    public class ShutdownState : StateBase
    {
        private IMaintenanceManager _maintenanceManager;

        public ShutdownState(IStateMachine stateMachine, IOperationFactory operationFactory, IMaintenanceManager maintenanceManager, IErrorHandler errorHandler) : base(stateMachine, operationFactory, ApplicationState.Shutdown, errorHandler)
        {
            if (maintenanceManager == null) throw new ArgumentNullException(nameof(maintenanceManager));
            _maintenanceManager = maintenanceManager;
        }

        public override void Enter()
        {
            // Handlers are only attached when a sequence exists; removing them in Dispose when
            // they were never added does nothing in C#.
            if(_maintenanceManager.ShutdownSequence != null)
            {
                Logger.Log(LogLevel.Debug, "ShutdownState: running shutdown sequence");

                // Subscribing before the run starts means a prompt or property change raised while
                // PrepareForMaintenance runs is not missed.
                Subscribe();

                // The sequence is identified by its unique name and starts at
                // OperationRunner.IndexToStartValue.
                _maintenanceManager.PrepareForMaintenance(_maintenanceManager.ShutdownSequence.UniqueName, false, OperationRunner.IndexToStartValue, true);
            }
            else
            {
                Logger.Log(LogLevel.Debug, "ShutdownState: no shutdown sequence found, going back to idle!!!");
                EnterIdleState();
            }
        }

        public override bool HandleUserResponse(UserResponse response, object parameter = null)
        {
            switch(response)
            {
                case UserResponse.Yes:
                case UserResponse.Continue:
                    // The base setter only notifies and checks for a prompt when the value
                    // changes, so clearing an already null operation does nothing.
                    CurrentOperation = null;
                    return true;
                case UserResponse.No:
                    CurrentOperation = null;
                    // EnterIdleState uses its default permit of false for the state change
                    // request.
                    EnterIdleState();
                    return true;
                default:
                    Logger.Log(LogLevel.Error, $"{response} not valid");
                    return false;
            }
        }

        private void Subscribe()
        {
            _maintenanceManager.PropertyChanged += OnMaintenanceManagerPropertyChanged;
            _maintenanceManager.PromptUser += OnPromptUser;
        }

        private void UnSubscribe()
        {
            _maintenanceManager.PropertyChanged -= OnMaintenanceManagerPropertyChanged;
            _maintenanceManager.PromptUser -= OnPromptUser;
        }

        /// <summary>
        /// Dispose
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Clean up managed objects                
                if (_maintenanceManager != null)
                {
                    UnSubscribe();
                    _maintenanceManager = null;
                }
            }

            base.Dispose(disposing);
        }

        private void OnMaintenanceManagerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Returns early unless InMaintenance changed and is now false, meaning the sequence
            // has ended; this handler only logs and changes no state.
            if (e.PropertyName != nameof(IMaintenanceManager.InMaintenance) || _maintenanceManager.InMaintenance) return;

            Logger.Log(LogLevel.Debug, "Shutdown sequence complete");
        }

        private void OnPromptUser(object sender, PromptUserEventArgs e)
        {
            RaisePromptUser(e.PromptName, e.UserAction, e.Parameter);
        }
    }
}
