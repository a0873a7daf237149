namespace JobManager.Logic.Utils.Mutexes
{
    /// <summary>
    /// Named system mutexes that keep a program to one instance.
    /// </summary>
    public interface IMutexManagementService
    {
        MutexOwnership GetMutexOwner(string mutexName);

        /// <summary>
        /// Creates the mutex and holds it for the rest of the process; false when it already exists.
        /// </summary>
        bool AcquireMutexOwnership(string mutexName);
    }
}
