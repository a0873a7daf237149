// Stands in for JobManager.SlicerWrapper's JobSpooler (spools jobs to the printer): spools nothing.
namespace JobManager.SlicerWrapper.Spoolers
{
    /// <summary>
    /// Spools print jobs.
    /// </summary>
    public interface IJobSpooler
    {
    }

    /// <summary>
    /// Registered by the job manager host (025); no member is called yet.
    /// </summary>
    public class JobSpooler : IJobSpooler
    {
    }
}
