/*
 * Wraps thread creation, starting, sleeping and timed event waits behind IThreadInvoker, so the
 * watchdog's timing can be substituted. Threads it creates are background threads and do not keep
 * the process alive.
 */
using System;
using System.Threading;

namespace JobManager.Service.WatchDog
{
    public class ThreadInvoker : IThreadInvoker
    {
        public Thread CreateThread(ThreadStart start, string name, ThreadPriority priority)
        {
            return new Thread(start) { Name = name, Priority = priority, IsBackground = true };
        }

        public void Start(Thread thread)
        {
            thread.Start();
        }

        public void Sleep(TimeSpan timeSpan)
        {
            Thread.Sleep(timeSpan);
        }

        public void WaitOne(AutoResetEvent autoResetEvent, TimeSpan timeSpan)
        {
            // The WaitOne result is discarded, so callers cannot tell a signal from a timeout.
            autoResetEvent.WaitOne(timeSpan);
        }

        /// <summary>
        /// Always returns true in this implementation.
        /// </summary>
        public bool KeepJobManagerUp()
        {
            return true;
        }
    }
}
