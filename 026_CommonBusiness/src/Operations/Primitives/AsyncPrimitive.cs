/*
 * Base class for primitives whose printer command returns an id and finishes later with a
 * completion message. DoWork subscribes this object as a printer client. It holds AsyncIdSemaphore
 * while the subclass's DoStart issues the command and sets AsyncId, then waits on
 * OperationCompleteEvent for up to Timeout. The printer passes each finished id to
 * UpdateAsyncMessageComplete, which takes the same semaphore, so a reply cannot be compared before
 * AsyncId is set. On a match it unsubscribes and sets the event. WaitingForTaskCompletionSource
 * marks the end of DoWork so that Cancel can block until it finishes.
 */
using Common.Business.Interfaces;
using Common.Business.Interfaces.Operations;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.Interfaces.Errors;
using Common.Utilities;
using Newtonsoft.Json.Linq;
using Jaldetia.Common.Utilities.Logging;
using System;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace Common.Business.Operations.Primitives
{
    public abstract class AsyncPrimitive : Primitive, IAsyncPrimitive, IPrinterClient
    {
        //Special value to indicate that the AsyncId is for a sync command issued during this primitives execution.
        public static int AsyncIdForSyncCmd = -100;
        #region fields
        protected volatile ManualResetEventSlim OperationCompleteEvent;
        /// <summary>
        /// Starts at -1 until DoStart sets it. A value of zero or below, other than
        /// AsyncIdForSyncCmd, means the command was not started.
        /// </summary>
        protected int AsyncId;
        /// <summary>
        /// Has a capacity of one, so writing AsyncId in DoWork and reading it in
        /// UpdateAsyncMessageComplete never overlap.
        /// </summary>
        protected readonly SemaphoreSlim AsyncIdSemaphore;
        protected bool IsCancelled;
        protected TaskCompletionSource WaitingForTaskCompletionSource;
        private readonly string _registeredClassName;
        #endregion
        protected AsyncPrimitive(OperationPrimitive uniquePrimitive,
                                 IAsyncPrimitiveConfiguration configuration,
                                 IPrinter printer,
                                 IErrorHandler errorHandler,
                                 IParameterManager parameterManager)
            : base(uniquePrimitive, configuration, printer, errorHandler, parameterManager)
        {
            // Throws for an invalid configuration before any field here is set.
            if (!configuration.IsValid) throw new ArgumentOutOfRangeException(nameof(configuration));

            AsyncIdSemaphore = new SemaphoreSlim(1,1);
            AsyncId = -1;
            Timeout = configuration.Timeout;
            OperationCompleteEvent = new ManualResetEventSlim(false);
            IsCancelled = false;
            // GetCurrentMethod inside this constructor yields the AsyncPrimitive constructor, so
            // every subclass reports the same PrinterClientName.
            _registeredClassName = MethodBase.GetCurrentMethod().DeclaringType.FullName;
        }

        protected abstract Task<bool> DoStart(CancellationToken cancellationToken);
        
        #region IPrinterClient
        public string PrinterClientName => _registeredClassName;
        #endregion
        #region IAsyncPrimitive
        [Units(Units.MilliSeconds)]
        public TimeSpan Timeout { get; set; }
        #endregion

        /// <summary>
        /// Clears the cancel flag and the completion source, so a reused instance does not make
        /// Cancel wait on the previous run.
        /// </summary>
        public override void Initialize(string sequenceName, 
                                        Guid guid, 
                                        CancellationToken cancellationToken,
                                        IMaintenanceOperationData maintenanceOperationData,
                                        IErrorStatus errorStatus = null)
        {
            base.Initialize(sequenceName, guid, cancellationToken, maintenanceOperationData);
            IsCancelled = false;
            WaitingForTaskCompletionSource = null;
        }

        /// <summary>
        /// Blocks until the current DoWork signals WaitingForTaskCompletionSource, which DoWork
        /// does on each of its three return paths. IsCancelled is true only while this wait lasts.
        /// If no run has begun since Initialize, Cancel returns at once.
        /// </summary>
        public override async void Cancel(CancellationToken token, bool userCancel, bool runPrintJobCancel = false, bool timeoutCancel = false)
        {
            IsCancelled = true;
            bool wasWaiting = false;
            if (WaitingForTaskCompletionSource != null)
            {
                if (WaitingForTaskCompletionSource.Task.Status != TaskStatus.RanToCompletion &&
                    WaitingForTaskCompletionSource.Task.Status != TaskStatus.Canceled &&
                    WaitingForTaskCompletionSource.Task.Status != TaskStatus.Faulted)
                {
                    Logger.Log(LogLevel.Debug, $"AsyncPrimitive::{DisplayName} - cancelling, waiting for completion...");
                    wasWaiting = true;
                }

                // Waits even when the task has already finished, in which case the wait returns
                // immediately; the status check above only decides whether to log.
                WaitingForTaskCompletionSource.Task.Wait();
            }
            if(wasWaiting)
                Logger.Log(LogLevel.Debug, $"AsyncPrimitive::{DisplayName} - cancelled");
            IsCancelled = false;
        }

        #region private methods

        protected override async Task<bool> DoWork(CancellationToken cancellationToken)
        {
            // A fresh source is created for each run before subscribing, so a concurrent Cancel
            // has something to wait on from this point on.
            WaitingForTaskCompletionSource = new TaskCompletionSource();
            // Subscribing before the command is sent means a fast completion is still delivered.
            // That handler then blocks on the semaphore until AsyncId is set.
            Subscribe();
            Logger.Log(LogLevel.Verbose, " AsyncPrimitive :: DoWork, acquiring lock for " + this.GetType().Name);
            AsyncIdSemaphore.Wait();
            Logger.Log(LogLevel.Verbose, " AsyncPrimitive : DoWork lock acquired for " + this.GetType().Name);

            var started = await DoStart(cancellationToken);

            AsyncIdSemaphore.Release();
            Logger.Log(LogLevel.Verbose, $"AsyncPrimitive - DoWork releasing lock for {this.GetType().Name} AsyncId = {AsyncId}");

            if (!started)
            {
                Logger.Log(LogLevel.Error, $"Error starting async operation {DisplayName}");

                UnSubscribe();
                WaitingForTaskCompletionSource.SetResult();
                return false;
            }
            // A subclass that ran a synchronous command sets this value. The event is set here so
            // the wait below returns at once.
            if (AsyncId == AsyncIdForSyncCmd)
            {
                Logger.Log(LogLevel.Debug, $"Sync cmd done during async operation for {DisplayName}, AsyncId = {AsyncId}. Set OperationCompleteEvent for cmd...");
                OperationCompleteEvent.Set();
            }
            else if (AsyncId <= 0)
            {
                Logger.Log(LogLevel.Error, $"Error: Async operation {DisplayName} was not started, AsyncId = {AsyncId}. Continue without waiting for operation completion timeout...");
                UnSubscribe();
                WaitingForTaskCompletionSource.SetResult();
                return false;
            }

            // The blocking wait runs on a worker thread. Passing CancellationToken.None ensures
            // the task always starts, so SetResult below is reached even after cancellation.
            await Task.Run(() =>
            {
                WaitForOperationComplete(Timeout, cancellationToken);
            }, CancellationToken.None);

            Logger.Log(LogLevel.Debug, $"AsyncPrimitive::{DisplayName} - completed");
            WaitingForTaskCompletionSource.SetResult();
            return true;
        }

        /// <summary>
        /// Returns silently if the event is set within the timeout. On timeout or cancellation,
        /// Wait returns false or throws (the exception is caught here), and the method logs which
        /// of the two happened. In every case the finally block unsubscribes and resets the event,
        /// so the next run starts unsignalled.
        /// </summary>
        protected void WaitForOperationComplete(TimeSpan timeout, CancellationToken cancellationToken)
        {
            try
            {
                if (OperationCompleteEvent.Wait(timeout, cancellationToken)) return;
            }
            catch (Exception ex)
            {
                Logger.Log($"Exception caught while waiting for async operation {DisplayName}");
                Logger.Log(ex);
            }
            finally
            {
                UnSubscribe();
                OperationCompleteEvent.Reset();
            }

            if (cancellationToken.IsCancellationRequested)
                Logger.Log(LogLevel.Debug, $"Operation cancelled while waiting for async response from printer in {DisplayName}");
            else
            {
                Logger.Log(LogLevel.Error, $"Timeout waiting for async response from printer in {DisplayName} .Timeout {timeout.ToString()}");
            }
        }

        protected virtual void Subscribe() => Printer.RegisterToPrinterClients(this);
        protected virtual void UnSubscribe() => Printer.RemoveFromPrinterClients(this);
        #endregion

        public override void UpdateAsyncMessageComplete(int asyncId, JObject response)
        {
            Logger.Log(LogLevel.Verbose, $"AsyncPrimitive - OnAsyncMessageComplete acquiring lock for {this.GetType().Name} e.AsyncId: {asyncId}");
            // Waits for the lock for at most Timeout. If the lock is still held, the message is
            // dropped with a warning.
            if (!AsyncIdSemaphore.Wait(Timeout))
            {
                Logger.Log(LogLevel.Warning, $"Timeout acquiring lock for {this.GetType().Name} ... e.AsyncId: {asyncId} != AsyncId : {AsyncId}");
                return;
            }

            // Ids that belong to other commands are ignored, and the lock is released before
            // returning.
            if (asyncId != AsyncId)
            {
                Logger.Log(LogLevel.Verbose, $"AsyncPrimitive - OnAsyncMessageComplete no match  for {this.GetType().Name} e.AsyncId: {asyncId} != AsyncId : {AsyncId}");
                AsyncIdSemaphore.Release();
                return;
            }
            
            AsyncIdSemaphore.Release();
            Logger.Log(LogLevel.Verbose, $"AsyncPrimitive - OnAsyncMessageComplete match found for {this.GetType().Name} e.AsyncId: {asyncId} == AsyncId : {AsyncId}");
            UnSubscribe();
            OnOperationComplete(response);
        }

        /// <summary>
        /// Subclasses may override this to read the response. An override that skips this base call
        /// leaves the DoWork wait running until Timeout.
        /// </summary>
        protected virtual void OnOperationComplete(JObject response)
        {
            OperationCompleteEvent.Set();
        }
    }
}
