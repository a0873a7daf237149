namespace JobManager.SlicerWrapper.Utils.Interfaces
{
    /// <summary>
    /// Reader/writer locking of shared job manager data.
    /// </summary>
    public interface IReaderWriterLockHelper
    {
    }
}
