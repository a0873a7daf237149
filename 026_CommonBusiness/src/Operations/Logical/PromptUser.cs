/*
 * Provides the shared blocking mechanism for operations that ask the user for input and wait for
 * the answer. A derived Run raises RequestPrompt, then awaits DoWork, which blocks a pool thread
 * on ContinueSignal. It can also race TimeoutTask, which blocks on OperationCompleteEvent for
 * Timeout. The derived HandleUserResponse stores the answer and sets both events, while Cancel
 * sets only the events whose waits are active, as tracked by _isWaiting and _wasTimeoutSet. A
 * timed wait that ends without a signal is logged, and unless cancellation was requested it raises
 * StatusChanged with OperationStatus.Timeout.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using Common.Business.Interfaces;
using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Services;
using Common.Services.Interfaces.Errors;

using Jaldetia.Common.Utilities.Events;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.Operations.Logical
{
    public abstract class PromptUser : Operation, IPromptUser, IStatusChange
    {
        #region EV
        /// <summary>
        /// Ends the timed wait when set. Because it is manual-reset, it stays set until the finally
        /// block in WaitForOperationCompleteWithTimeout resets it.
        /// </summary>
        protected readonly ManualResetEventSlim OperationCompleteEvent;
        #endregion
        #region PROPS
        /// <summary>
        /// True only while WaitForOperationCompleteWithTimeout is running, so Cancel sets
        /// OperationCompleteEvent only when a timed wait is active.
        /// </summary>
        private bool _wasTimeoutSet;
        /// <summary>
        /// True from the start of DoWork until the untimed wait ends, so Cancel signals
        /// ContinueSignal only when a waiter exists or is about to block.
        /// </summary>
        private bool _isWaiting;
        #endregion
        #region CONTRUCTOR
        public PromptUser(OperationPrimitive primitive, IPromptUserConfiguration configuration, IErrorHandler errorHandler, IParameterManager parameterManager)
            : base(primitive, configuration, errorHandler, parameterManager)
        {
            if (configuration == null)
                throw new ArgumentNullException("configuration");
            if (!configuration.IsValid)
                throw new ArgumentOutOfRangeException("configuration");

            RequiredAction = configuration.RequiredAction;
            Prompt = configuration.Prompt;
            Timeout = configuration.Timeout;

            OperationCompleteEvent = new ManualResetEventSlim();
            _wasTimeoutSet = false;
            _isWaiting = false;
        }
        #endregion
        #region Events
        public event EventHandler<PromptUserEventArgs> RequestPrompt;
        public event EventHandler<OperationStatusChangedEventArgs> StatusChanged;
        #endregion

        #region PROPS

        public string Prompt
        {
            get;
            set;
        }

        public UserAction RequiredAction
        {
            get;
            protected set;
        }

        public TimeSpan Timeout
        {
            get;
            set;
        }
        #endregion
        #region CMethod
        /// <summary>
        /// Auto-reset: each Set releases one WaitOne and is then consumed. A Set made before the
        /// waiter blocks is held until it does.
        /// </summary>
        protected AutoResetEvent ContinueSignal = new AutoResetEvent(false);

        public abstract void HandleUserResponse(UserResponse response, object parameter = null);

        public override void Initialize(string sequenceName, Guid guid, CancellationToken cancellationToken, IMaintenanceOperationData maintenanceOperationData, IErrorStatus errorStatus = null)
        {
            base.Initialize(sequenceName, guid, cancellationToken, maintenanceOperationData, errorStatus);

            // Clears both flags so that state left from a previous run of this instance cannot
            // make Cancel signal events nobody waits on.
            _wasTimeoutSet = false;
            _isWaiting = false;
        }

        public override void Cancel(CancellationToken token, bool userCancel, bool runPrintJobCancel = false, bool timeoutCancel = false)
        {
            // Signals only the waits that are active. Setting the manual-reset
            // OperationCompleteEvent with no wait running would leave it set and end the next
            // timed wait at once.
            if (_wasTimeoutSet)
                OperationCompleteEvent.Set();

            if (_isWaiting)
                ContinueSignal.Set();
        }

        protected void RaiseRequestPromptEvent(object sender, string promptName, UserAction userAction, object parameter = null)
        {
            // Passes the prompt name, required action and optional parameter to listeners so they
            // can show the prompt.
            RequestPrompt.RaiseEvent(this, new PromptUserEventArgs(promptName, userAction, parameter));
        }

        protected async Task<bool> DoWork(CancellationToken cancellationToken)
        {
            _isWaiting = true;
            // The task completes once ContinueSignal is set. If cancellationToken is already
            // cancelled, Task.Run does not start the delegate and the await throws.
            await Task.Run(() => { WaitForOperationComplete(); }, cancellationToken);
            return true;
        }

        private void WaitForOperationComplete()
        {
            try
            {
                _isWaiting = true;
                // Blocks with no time limit; only a Set on ContinueSignal ends it.
                ContinueSignal.WaitOne();
            }
            catch (Exception e)
            {
                Logger.Log("Exception caught while waiting for operation " + DisplayName);
                Logger.Log(e);
            }
            finally
            {
                _isWaiting = false;
                // Clears a second pending Set, for example when both a user response and Cancel
                // signalled, so it cannot release the next wait early.
                ContinueSignal.Reset();
            }
        }

        protected async Task<bool> TimeoutTask(CancellationToken cancellationToken)
        {
            // Runs the timed wait on a pool thread and returns true whether the user answered, the
            // time ran out or the token was cancelled.
            await Task.Run(() => { WaitForOperationCompleteWithTimeout(Timeout, cancellationToken); }, cancellationToken);
            return true;
        }

        private void WaitForOperationCompleteWithTimeout(TimeSpan timeout, CancellationToken cancellationToken)
        {
            try
            {
                _wasTimeoutSet = true;

                // Wait returns true when the event is set within timeout and false on timeout. On
                // cancellation it throws OperationCanceledException, which the catch logs before
                // control falls through to the cancel branch below.
                if (OperationCompleteEvent.Wait(timeout, cancellationToken))
                    return;
            }
            catch (Exception e)
            {
                Logger.Log("Exception caught while waiting for operation " + DisplayName);
                Logger.Log(e);
            }
            finally
            {
                _wasTimeoutSet = false;
                // The reset also runs on the early return, so a signalled event does not carry
                // into the next timed wait.
                OperationCompleteEvent.Reset();
            }

            // Timeout or cancel
            if (cancellationToken.IsCancellationRequested)
            {
                Logger.Log(LogLevel.Warn, "Operation cancelled while waiting for user response for operation " + DisplayName);
            }
            else
            {
                Logger.Log(LogLevel.Error, "Timeout waiting for user response for operation " + DisplayName);
                // Only a genuine timeout reports OperationStatus.Timeout to listeners; a
                // cancellation only logs a warning.
                StatusChanged.RaiseEvent(this, new OperationStatusChangedEventArgs(OperationStatus.Timeout));
            }
        }
        #endregion
    }
}
