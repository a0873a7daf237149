using JobManager.SlicerWrapper.Utils.Interfaces;

namespace JobManager.SlicerWrapper.Utils
{
    /// <summary>
    /// Version information of files. Registered by the job manager host (025); no member is called yet.
    /// </summary>
    public class FileVersionHelper : IFileVersionHelper
    {
    }
}
