/*
 * Handles the service application state. On entry it subscribes to the maintenance manager's
 * prompts and, unless a bit sequence is running, unlocks the printer's front door. A parameter
 * update response goes to the parameter manager, and every other response is passed on to the
 * maintenance manager. Prompts raised by the maintenance manager are raised again through the
 * state's own PromptUser event, so listeners on the state see them. Dispose removes the
 * subscription and drops the manager reference.
 */
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.StateMachines;
using Common.Services;
using Common.Services.Errors;
using Common.Services.Interfaces;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities;
using Jaldetia.Common.Utilities.Errors;
using Jaldetia.Common.Utilities.Logging;
using System;

namespace Common.Business.StateMachines.States
{
    public class ServiceState : StateBase
    {
        /// <summary>
        /// Not readonly because Dispose sets it to null, which is also how a second Dispose call
        /// knows to skip unsubscribing.
        /// </summary>
        private IMaintenanceManager _maintenanceManager;
        private readonly IParameterManager _parameterManager;
        private readonly IPrintManager _printManager;

        public ServiceState(IStateMachine stateMachine, IOperationFactory operationFactory, IMaintenanceManager maintenanceManager, IErrorHandler errorHandler, IParameterManager parameterManager, IPrintManager printManager) : base(stateMachine, operationFactory, ApplicationState.Service, errorHandler)
        {
            if (maintenanceManager == null) throw new ArgumentNullException(nameof(maintenanceManager));
            if (parameterManager == null) throw new ArgumentNullException(nameof(parameterManager));
            if (printManager == null) throw new ArgumentNullException(nameof(printManager));

            _maintenanceManager = maintenanceManager;          
            _parameterManager = parameterManager;
            _printManager = printManager;
        }


        /// <summary>
        /// State entry - establish subscription
        /// </summary>
        public override void Enter()
        {
            // Subscribing comes before the door call, so prompts the manager raises from this
            // point on reach the state's listeners.
            Subscribe();

            // Start unlocking the door if we're not involved in a q-bit
            if (!_maintenanceManager.IsBitRunning)
            {
                Logger.Log(LogLevel.Debug, "Service state: unlock the front door");
                // Passing lockDoor false asks the printer to unlock the door rather than lock it.
                _printManager.Printer.LockUnlockDoor(lockDoor: false);
            }
        }

        /// <summary>
        /// Handle the user response
        /// </summary>
        /// <param name="response">response</param>
        /// <param name="parameter">optional maintenance parameters</param>
        /// <returns>result of action</returns>
        public override bool HandleUserResponse(UserResponse response, object parameter = null)
        {
            if (response == UserResponse.UpdateParameters)
            {
                // The as-cast gives null for a null parameter or any other type, so the method
                // then returns false without calling the parameter manager.
                var parameters = parameter as IParameter[];
                // Parameters are written past the cache, as in the idle state; true only when the
                // manager returns Success.
                return parameters != null && _parameterManager.SetParameters(parameters, bypassCache: true, bypassWriteToHasp: false) == ResponseCode.Success;
            }

            // The result here is whatever the maintenance manager reports for the response.
            return _maintenanceManager.HandleUserResponse(response, parameter);
        }

        /// <summary>
        /// Subscribe to events
        /// </summary>
        private void Subscribe()
        {
            _maintenanceManager.PromptUser += OnPromptUser;
        }

        /// <summary>
        /// Unsubscribe from events
        /// </summary>
        private void UnSubscribe()
        {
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
                    // After this, the null check above fails, so a repeated Dispose does not
                    // unsubscribe twice.
                    _maintenanceManager = null;
                }
            }

            base.Dispose(disposing);
        }

        private void OnPromptUser(object sender, PromptUserEventArgs e)
        {
            // The prompt name, action and parameter are passed on unchanged; the base method logs
            // them and raises PromptUser with this state as sender.
            RaisePromptUser(e.PromptName, e.UserAction, e.Parameter);
        }
    }
}
