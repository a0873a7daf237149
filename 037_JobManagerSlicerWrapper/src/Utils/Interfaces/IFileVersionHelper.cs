namespace JobManager.SlicerWrapper.Utils.Interfaces
{
    /// <summary>
    /// Version information of files.
    /// </summary>
    public interface IFileVersionHelper
    {
    }
}
