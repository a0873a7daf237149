/*
 * Puts the application into an error-handling state that passes user responses to the error
 * manager and relays that manager's PromptUser events through the base RaisePromptUser. The
 * handler is attached in the constructor and detached in Dispose(true), so the relay works for the
 * whole life of the object rather than only between Enter and exit.
 */
namespace Common.Business.StateMachines.States
{
    using System;
    using Common.Business.Interfaces.Factories;
    using Common.Business.Interfaces.Managers;
    using Common.Business.Interfaces.StateMachines;
    using Common.Services;
    using Common.Services.Errors;
    using Common.Services.Interfaces.Errors;
    using Jaldetia.Common.Utilities.Logging;
    /// <summary>
    /// Represents a state where the application is handling errors
    /// </summary>
    public class ErrorHandlerState : StateBase 
    {
        /// <summary>
        /// Receives user responses and is the source of the prompts relayed by this state; the
        /// constructor guarantees it is non-null.
        /// </summary>
        private readonly IErrorManager _errorManager;

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ErrorHandlerState"/> class
        /// </summary>
        /// <param name="stateMachine">The state machine</param>
        /// <param name="operationFactory">The operation factory</param>
        /// <param name="errorManager">Error Manager</param>
        public ErrorHandlerState(IStateMachine stateMachine, IOperationFactory operationFactory, IErrorManager errorManager, IErrorHandler errorHandler)
            : base(stateMachine, operationFactory, ApplicationState.ErrorHandler, errorHandler)
        {
            if (errorManager == null) throw new ArgumentNullException(nameof(errorManager));
            _errorManager = errorManager;
            // Subscribing here means the error manager holds a reference to this state until
            // Dispose(true) detaches it, and it keeps forwarding prompts until then.
            Subscribe();
        }
        #endregion

        #region Methods
        /// <summary>
        /// a user response
        /// </summary>
        public override bool HandleUserResponse(UserResponse response, object parameter = null)
        {
            // The result comes straight from the error manager; this state adds no response
            // handling of its own.
            return _errorManager.HandleUserResponse(response, parameter);
        }
        private void OnPromptUser(object sender, PromptUserEventArgs e)
        {
            RaisePromptUser(e.PromptName, e.UserAction, e.Parameter);
        }

        private void Subscribe()
        {
            _errorManager.PromptUser += OnPromptUser;
        }

        private void UnSubscribe()
        {
            _errorManager.PromptUser -= OnPromptUser;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Detaching only on the managed path mirrors the single subscription made in the
                // constructor.
                UnSubscribe();
            }
        }

        #endregion
    }
}
