namespace JobManager.Logic.Interfaces
{
    /// <summary>
    /// Sets up the logger and the parameters database before the job manager starts.
    /// </summary>
    public interface IJobManagerServiceInitializer
    {
        bool InitializeParametersDatabase();

        void InitializeLoggerParameters();
    }
}
