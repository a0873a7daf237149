// Stands in for JobManager.Logic's JobLogging (logs each job's progress): does nothing.
namespace JobManager.Logic
{
    /// <summary>
    /// Logs each job's progress.
    /// </summary>
    public interface IJobLogging
    {
    }

    /// <summary>
    /// Registered by the job manager host (025); no member is called yet.
    /// </summary>
    public class JobLogging : IJobLogging
    {
    }
}
