using System;
using System.Collections.Concurrent;
using Common.Business.Interfaces.Sync;
using Jaldetia.Common.Utilities.Logging;
using System.Threading;
using System.Threading.Tasks;

namespace Common.Business.Sync
{
    /// <summary>
    /// Event handling class that allows StateMachines to post/schedule their state update functions in an orderly manner
    /// </summary>
    public class CentralStateChanger : ICentralStateChanger
    {
        /// <summary>
        /// Internal class containing references to the event and arguments of interest
        /// </summary>
        private class StateChangeWork
        {
            /// <summary>
            /// Event delegate
            /// </summary>
            public EventHandler Work;

            /// <summary>
            /// Original argument from the origin event
            /// </summary>
            public object OriginalSender;
            
            /// <summary>
            /// Original arguments from the origin event
            /// </summary>
            public EventArgs OriginalArgs;
        }

        /// <summary>
        /// Thread-safe queue containing delegates/arguments of events to handle
        /// </summary>
        private ConcurrentQueue<StateChangeWork> _workQueue;

        /// <summary>
        /// Helper handle to block the worker thread while it is waiting for work
        /// </summary>
        private AutoResetEvent _workEvent;

        /// <summary>
        /// Creates the work queue and starts the worker task that carries out dispatched state changes
        /// </summary>
        public CentralStateChanger()
        {
            _workQueue = new ConcurrentQueue<StateChangeWork>();
            // Created signalled so the worker's first WaitOne returns at once; an item dispatched
            // before the worker starts is still picked up.
            _workEvent = new AutoResetEvent(true);
            // The constructor never awaits or keeps this task; the worker loop runs for the
            // lifetime of the process.
            Task.Run(Worker);
        }

        /// <summary>
        /// Dequeues an event handler and its arguments from work queue and invokes the handler 
        /// </summary>
        private void Worker()
        {
            // A single worker drains the queue, so handlers run one at a time in enqueue order.
            while (true)
            {
                // Checking the queue before waiting means a Set that arrives while a handler runs
                // is not lost: the item is dequeued on the next pass, and the auto-reset event at
                // most causes one extra empty loop.
                if( _workQueue.TryDequeue(out StateChangeWork workItem))
                {
                    // Items with no handler or with null args are dropped without logging; a null
                    // sender is allowed.
                    if(workItem != null && workItem.Work != null && workItem.OriginalArgs != null)
                    {
                        // Catching here keeps one failing handler from ending the loop and
                        // stalling every later state change.
                        try
                        {
                            workItem.Work(workItem.OriginalSender, workItem.OriginalArgs);
                        }
                        catch(Exception e)
                        {
                            Logger.Log(LogLevel.Error, "Scheduled state change caused an exception: " + e.Message + "\r\n" + e.StackTrace);
                        }
                    }
                }
                else
                {
                    _workEvent.WaitOne();
                }
            }
        }
        
        /// <summary>
        /// Allows a state machine to enqueue its event handler and its arguments to worker thread
        /// to be carried out later.
        /// </summary>
        /// <param name="work">State change function delegate</param>
        /// <param name="originalSender">original sender object</param>
        /// <param name="originalArgs">original event arguments</param>
        /// <returns></returns>
        public bool Dispatch(EventHandler work, object originalSender, EventArgs originalArgs)
        {
            try
            {
                _workQueue.Enqueue(new StateChangeWork() { Work = work, OriginalSender = originalSender, OriginalArgs = originalArgs });
            }
            catch(Exception e)
            {
                Logger.Log(LogLevel.Error, "Failed to enqueue state change work: " + e.Message);
                return false;
            }

            // Signal only after the item is in the queue, so the woken worker is sure to find it.
            _workEvent.Set();

            // True means queued, not handled; the handler runs later on the worker thread.
            return true;
        }
    }
}
