// Stands in for JobManager.Logic's CacheDataManager (caches the printer's data): does nothing.
namespace JobManager.Logic
{
    /// <summary>
    /// Caches the printer's data.
    /// </summary>
    public interface ICacheDataManager
    {
    }

    /// <summary>
    /// Registered by the job manager host (025); no member is called yet.
    /// </summary>
    public class CacheDataManager : ICacheDataManager
    {
    }
}
