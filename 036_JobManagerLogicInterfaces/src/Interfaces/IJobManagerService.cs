namespace JobManager.Logic.Interfaces
{
    /// <summary>
    /// Starts and stops the job manager's WCF host.
    /// </summary>
    public interface IJobManagerService
    {
        void StartJobManager();

        bool StopJobManager();
    }
}
