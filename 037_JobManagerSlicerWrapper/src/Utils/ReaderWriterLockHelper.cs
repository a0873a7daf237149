using JobManager.SlicerWrapper.Utils.Interfaces;

namespace JobManager.SlicerWrapper.Utils
{
    /// <summary>
    /// Reader/writer locking of shared job manager data. Registered by the job manager host (025); no member is called yet.
    /// </summary>
    public class ReaderWriterLockHelper : IReaderWriterLockHelper
    {
    }
}
