// Stands in for JobManager.SlicerWrapper's JobQueue (the printer's job queue): holds no jobs.
namespace JobManager.SlicerWrapper.JobManagement
{
    /// <summary>
    /// The printer's job queue.
    /// </summary>
    public interface IJobQueue
    {
    }

    /// <summary>
    /// Registered by the job manager host (025); no member is called yet.
    /// </summary>
    public class JobQueue : IJobQueue
    {
    }
}
