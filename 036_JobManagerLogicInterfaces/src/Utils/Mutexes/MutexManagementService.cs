/*
 * Keeps named system mutexes for the life of the process. AcquireMutexOwnership creates a mutex
 * owned by the calling thread and stores it in a static dictionary only when the mutex is new;
 * that dictionary is shared by all instances and nothing here removes entries from it.
 * GetMutexOwner checks the dictionary under its lock before probing the system by name.
 */
using System.Collections.Generic;
using System.Threading;
using Common.LoggerWrapper;

namespace JobManager.Logic.Utils.Mutexes
{
    /// <summary>
    /// Named system mutexes, owned by this process until it exits.
    /// </summary>
    public class MutexManagementService : IMutexManagementService
    {
        // Held for the whole process, whichever instance acquired them.
        private static readonly Dictionary<string, Mutex> OwnedMutexes = new Dictionary<string, Mutex>();
        private readonly ICommonLoggerWrapper _logger;

        public MutexManagementService(ICommonLoggerWrapper logger)
        {
            _logger = logger;
        }

        public MutexOwnership GetMutexOwner(string mutexName)
        {
            lock (OwnedMutexes)
            {
                if (OwnedMutexes.ContainsKey(mutexName))
                {
                    return MutexOwnership.Our;
                }
            }

            // A mutex that exists by name but is not in the dictionary is reported as
            // OtherProcess, and the handle opened for this probe is disposed.
            if (!Mutex.TryOpenExisting(mutexName, out var mutex))
            {
                return MutexOwnership.NoOwner;
            }

            mutex.Dispose();
            return MutexOwnership.OtherProcess;
        }

        public bool AcquireMutexOwnership(string mutexName)
        {
            // If the name already existed, createdNew is false and this thread does not own the
            // mutex.
            var mutex = new Mutex(true, mutexName, out var createdNew);
            if (!createdNew)
            {
                mutex.Dispose();
                _logger.Debug("Mutex {0} is held by another process.", mutexName);
                return false;
            }

            lock (OwnedMutexes)
            {
                OwnedMutexes[mutexName] = mutex;
            }

            _logger.Debug("Mutex {0} acquired.", mutexName);
            return true;
        }
    }
}
