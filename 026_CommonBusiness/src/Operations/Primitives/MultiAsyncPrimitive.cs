/*
 * Base for primitives that issue several asynchronous printer commands one after another in a
 * single run. A subclass's DoStart fills DoStarts with one start delegate per command. DoWork then
 * subscribes for each delegate in order, takes AsyncIdSemaphore, runs the delegate so it sets
 * AsyncId, releases the semaphore and waits for that command before starting the next.
 * WaitingForTaskCompletionSource is created per run and completed on each handled exit.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Hardware.Interfaces.Printer;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.Operations.Primitives
{
    public abstract class MultiAsyncPrimitive : AsyncPrimitive
    {
        /// <summary>
        /// Each delegate returns false if its command could not be started and is expected to
        /// assign AsyncId; a null array means nothing was prepared.
        /// </summary>
        protected Func<bool>[] DoStarts;

        protected MultiAsyncPrimitive(OperationPrimitive uniquePrimitive,
            IAsyncPrimitiveConfiguration configuration,
            IPrinter printer,
            IErrorHandler errorHandler,
            IParameterManager parameterManager) : base(
            uniquePrimitive, configuration, printer, errorHandler, parameterManager)
        {
        }

        protected override async Task<bool> DoWork(CancellationToken cancellationToken)
        {
            WaitingForTaskCompletionSource = new TaskCompletionSource();
            try
            {
                // DoStart's boolean result is not consulted; only whether DoStarts is populated
                // afterwards decides whether the commands run.
                await DoStart(cancellationToken);
            }
            catch (OperationCanceledException)
            {
                WaitingForTaskCompletionSource.SetResult();
                throw;
            }
            Logger.Log(LogLevel.Trace,
                       " AsyncPrimitive :: DoWork, acquiring lock for " + GetType().Name);

            if (DoStarts == null)
            {
                WaitingForTaskCompletionSource.SetResult();
                return false;
            }

            // Commands run strictly in sequence: command i+1 is not started until the wait for
            // command i has returned.
            for (var i = 0; i < DoStarts.Length; i++)
            {
                Subscribe();
                try
                {
                    // The semaphore is held only while the start delegate runs and assigns
                    // AsyncId, and it is released before the completion wait, including on the
                    // exception path below.
                    AsyncIdSemaphore.Wait(cancellationToken);
                }
                catch (OperationCanceledException)
                {
                    UnSubscribe();
                    WaitingForTaskCompletionSource.SetResult();
                    throw;
                }
                Logger.Log(LogLevel.Trace,
                           $" MultiAsyncPrimitive : DoWork lock acquired for {GetType().Name}, async cmd #{i + 1}");
                bool started;
                try
                {
                    // The lambda captures the loop variable i, which still holds the current index
                    // because the task is awaited before the loop advances.
                    started = await Task.Run(() => DoStarts[i](), cancellationToken);
                }
                catch (Exception e)
                {
                    Logger.Log(LogLevel.Error, $"Exception thrown starting {DisplayName} async cmd #{i + 1}");
                    Logger.Log(e);
                    AsyncIdSemaphore.Release();
                    UnSubscribe();
                    WaitingForTaskCompletionSource.SetResult();
                    return false;
                }

                AsyncIdSemaphore.Release();
                Logger.Log(LogLevel.Trace,
                           $"MultiAsyncPrimitive - DoWork releasing lock for {GetType().Name} AsyncId = {AsyncId} async cmd #{i + 1}");
                if (!started)
                {
                    Logger.Log(LogLevel.Error, $"Error starting async operation {DisplayName} async cmd #{i + 1}");
                    UnSubscribe();
                    WaitingForTaskCompletionSource.SetResult();
                    return false;
                }

                // A command that finished synchronously is marked complete by setting
                // OperationCompleteEvent, so the following wait returns without a printer
                // completion. Because this test comes first, the sync marker is never reported as
                // a failed start.
                if (AsyncId == AsyncIdForSyncCmd)
                {
                    Logger.Log(LogLevel.Debug,
                               $"Sync cmd #{i + 1} done during async operation for {DisplayName}, AsyncId = {AsyncId}. Set OperationCompleteEvent for cmd #{i + 1}...");
                    OperationCompleteEvent.Set();
                }
                else if (AsyncId <= 0)
                {
                    Logger
                        .Log(LogLevel.Error,
                             $"Error: Async operation {DisplayName} async cmd #{i + 1} was not started, AsyncId = {AsyncId}. Continue without waiting for operation completion timeout...");
                    UnSubscribe();
                    WaitingForTaskCompletionSource.SetResult();
                    return false;
                }

                try
                {
                    await Task.Run(() => WaitForOperationComplete(Timeout, cancellationToken), cancellationToken);
                }
                catch (OperationCanceledException)
                {
                    UnSubscribe();
                    WaitingForTaskCompletionSource.SetResult();
                    throw;
                }

                // Operation completed
                if (IsCancelled)
                {
                    // Cancellation is honoured only between commands. With three commands and a
                    // cancel during the second, the second finishes, the third is never started
                    // and the run still returns true.
                    Logger.Log(LogLevel.Debug,
                               $"MultiAsyncPrimitive::{DisplayName} - finished, because was cancelled after completion of async cmd #{i + 1} of Total: {DoStarts.Length}");
                    WaitingForTaskCompletionSource.SetResult();
                    return true;
                }
            }

            Logger.Log(LogLevel.Debug, $"MultiAsyncPrimitive::{DisplayName} - completed");
            WaitingForTaskCompletionSource.SetResult();
            return true;
        }
    }
}
