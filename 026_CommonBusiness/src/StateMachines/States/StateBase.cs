using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Operations;
using Common.Business.Interfaces.StateMachines;
using Common.Services;
using Common.Services.Errors;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities;
using Jaldetia.Common.Utilities.Errors;
using Jaldetia.Common.Utilities.Events;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.MVVM;
using System;

namespace Common.Business.StateMachines.States
{
    /// <summary>
    /// Base for application states: validates shared dependencies, tracks the current operation,
    /// raises operator prompts and forwards errors to the error handler.
    /// </summary>
    public abstract class StateBase : DisposableModelBase, IState
    {
        #region private members

        private IOperation _currentOperation;
        private readonly IErrorHandler _errorHandler;

        #endregion

        #region events

        /// <summary>
        /// An event that occurs when an error occurs within the state
        /// </summary>
        protected event EventHandler<ErrorEventArgs> Error;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="operationFactory">operation factory</param>
        /// <param name="state">application state</param>
        /// <param name="errorHandler">error handler</param>
        protected StateBase(IStateMachine stateMachine, IOperationFactory operationFactory, ApplicationState state, IErrorHandler errorHandler)
        {
            if (stateMachine == null) throw new ArgumentNullException(nameof(stateMachine));
            if (operationFactory == null) throw new ArgumentNullException(nameof(operationFactory));
            // None is not a usable state identifier because the state machine matches states by
            // it.
            if (state == ApplicationState.None) throw new ArgumentOutOfRangeException(nameof(state));
            if (errorHandler == null) throw new ArgumentNullException(nameof(errorHandler));

            StateMachine = stateMachine;
            OperationFactory = operationFactory;
            State = state;

            _errorHandler = errorHandler;
        }

        #endregion

        #region IState

        /// <summary>
        /// Gets the state machine that the state is bound to
        /// </summary>
        /// <remarks>needed for state transition requests, </remarks>
        protected IStateMachine StateMachine { get; }

        /// <summary>
        /// Gets the operation factory
        /// </summary>
        protected IOperationFactory OperationFactory { get; }

        /// <summary>
        /// Gets the state identifier
        /// </summary>
        /// <remarks>identifier is used by the state machine to match a state to its respective state operations </remarks>
        public ApplicationState State { get; }

        /// <summary>
        /// The state enter handler - invoked upon entering the state
        /// <remarks>The implementation will vary from state to state</remarks>
        /// </summary>
        public virtual void Enter()
        {
        }

        /// <summary>
        /// Gets the current operation the state is actioning
        /// </summary>
        public IOperation CurrentOperation
        {
            get => _currentOperation;
            protected set
            {
                // Assigning the same operation again raises neither the change notification nor a
                // prompt.
                if (value == _currentOperation) return;
                _currentOperation = value;
                NotifyPropertyChanged("", nameof(CurrentOperation));

                // is the current operation a prompted operation?
                if(_currentOperation is IPromptUser po)
                {
                    RaisePromptUser(po.Prompt, po.RequiredAction);
                }
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// A message that a interactive dialog request with the operator should be presented
        /// </summary>
        public event EventHandler<PromptUserEventArgs> PromptUser;

        #endregion

        #region virtual members

        /// <summary>
        /// Handle the user response to a dialog request
        /// </summary>
        /// <param name="response">response</param>
        /// <param name="parameter">optional parameter to return to controller from the option user input screen</param>
        /// <returns>result of action</returns>
        public virtual bool HandleUserResponse(UserResponse response, object parameter = null)
        {
            // default is to do nothing
            // remark - overridden in maintenance and service state
            return false;
        }

        /// <summary>
        /// Set the selected channels from the operator
        /// </summary>
        public virtual bool HandleSelectedChannels(bool[] selectedChannels)
        {
            // default is to do nothing
            return false;
        }

        #endregion

        #region virtual raise events methods

        /// <summary>
        /// Raise a dialog event (dialog usually presented in ormac.gui)
        /// </summary>
        /// <param name="promptName">message name</param>
        /// <param name="userAcknowledgement">dialogType</param>
        /// <param name="parameter">parameters</param>
        protected void RaisePromptUser(string promptName, UserAction userAcknowledgement, object parameter = null)
        {
            Logger.Log(LogLevel.Debug, $"State {State} raising dialog message; PromptName = {promptName}, UserAction = {userAcknowledgement}");
            // With no subscribers nothing is raised, and only the log entry remains.
            PromptUser?.RaiseEvent(this, new PromptUserEventArgs(promptName, userAcknowledgement, parameter));
        }

        /// <summary>
        /// Raise and error
        /// </summary>
        protected void RaiseError(uint errorCode)
        {            
            // Temporarily wire up the error handler to respond to the event
            Error += _errorHandler.OnError;

            // Exceptions thrown by the handler are swallowed, so a failing handler cannot stop the
            // caller.
            try
            {
                Error?.Invoke(this, new ErrorEventArgs(errorCode));
            }
            catch (Exception)
            {
                //no one is listening to me
            }

            // Remove wiring
            Error -= _errorHandler.OnError;
        }

        #endregion

        #region virtual event enter methods

        /// <summary>
        /// Enter the idle state
        /// </summary>
        /// <param name="permit">determines whether the state machine needs permission to enter the state</param>
        protected void EnterIdleState(bool permit = false)
        {
            // With permit false the state machine changes state without asking for permission
            // first.
            StateMachine.ChangeState(ApplicationState.Idle, permission: permit);
        }

        /// <summary>
        /// Enter the maintenance state
        /// </summary>
        /// <param name="permit">determines whether the state machine needs permission to enter the state</param>
        protected void EnterMaintenanceState(bool permit = false)
        {
            StateMachine.ChangeState(ApplicationState.Maintenance, permission: permit);
        }

        #endregion
    }
}
