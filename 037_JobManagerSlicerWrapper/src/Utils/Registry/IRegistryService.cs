namespace JobManager.SlicerWrapper.Utils.Registry
{
    /// <summary>
    /// Printer settings kept in the Windows registry.
    /// </summary>
    public interface IRegistryService
    {
        string GetEmbeddedRootDirectoryPath();
    }
}
