using System;
using System.ComponentModel;
using System.Diagnostics;

using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.StateMachines;
using Common.Services;
using Common.Services.Interfaces.Errors;

using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.StateMachines.States
{
    /// <summary>
    /// A base class for PrePrint, Printing and PostPrint classes.
    /// </summary>
    public abstract class PrintStateBase : StateBase
    {
        #region Fields

        /// <summary>
        /// A flag indicating if currently subscribed to events.
        /// </summary>
        private bool _subscribed;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates an instance of the printing state.
        /// </summary>
        /// <param name="stateMachine">The parent's state machine.</param>
        /// <param name="operationFactory">The <see cref="IOperationFactory"/> instance.</param>
        /// <param name="state">The current state.</param>
        /// <param name="printManager">The <see cref="IPrintManager" /> instance.</param>
        /// <param name="errorHandler">The IErrorHandler instance.</param>
        protected PrintStateBase(IStateMachine stateMachine,
                                 IOperationFactory operationFactory,
                                 ApplicationState state,
                                 IPrintManager printManager,
                                 IErrorHandler errorHandler)
            : base(stateMachine, operationFactory, state, errorHandler)
        {
            // Null is rejected so PrintManager can be used without checks, although some handlers
            // still guard it.
            if (printManager == null)
                throw new ArgumentNullException(nameof(printManager));

            PrintManager = printManager;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the print manager instance.
        /// </summary>
        protected IPrintManager PrintManager { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Changes the application's state.
        /// </summary>
        /// <param name="state">The new state.</param>
        /// <param name="permit">Passed as the permit argument to the state machine.</param>
        protected void ChangeState(ApplicationState state, bool permit = false)
        {
            // Unsubscribing before the change keeps this state from handling events raised during
            // or after the transition.
            UnSubscribe();
            StateMachine.ChangeState(state, permission: permit);
        }

        /// <summary>
        /// Subscribes to events.
        /// </summary>
        protected virtual void Subscribe()
        {
            // The flag makes Subscribe idempotent, so calling it again from re-entry does not
            // attach the handlers twice.
            if (_subscribed)
                return;
            PrintManager.PropertyChanged += OnPrintManagerPropertyChanged;
            PrintManager.PrintJobCancelled += OnPrintJobCancelled;
            _subscribed = true;
        }

        /// <summary>
        /// Unsubscribes from events.
        /// </summary>
        protected virtual void UnSubscribe()
        {
            // The flag keeps handlers from being detached twice.
            if (!_subscribed) return;
            if (PrintManager == null)
                return;
            PrintManager.PropertyChanged -= OnPrintManagerPropertyChanged;
            PrintManager.PrintJobCancelled -= OnPrintJobCancelled;
            _subscribed = false;
        }

        /// <summary>
        /// Called when the PrintManger raises the PropertyChanged event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event args.</param>
        protected virtual void OnPrintManagerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {

            if(e.PropertyName == "Status")
                Logger.Log(LogLevel.Trace, $"PropertyChanged; PrintManagerStatus = {PrintManager?.Status}");

        }

        /// <summary>
        /// Called when the <see cref="PrintManager"/> raises the PrintJobCancelled event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event args.</param>
        protected virtual void OnPrintJobCancelled(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Disposes of the object.
        /// </summary>
        /// <param name="disposing">True if disposing.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only disposing releases the event handlers; finalization leaves them alone.
                if (_subscribed)
                {
                    UnSubscribe();
                }
            }
            
            base.Dispose(disposing);
        }

        #endregion
    }
}
