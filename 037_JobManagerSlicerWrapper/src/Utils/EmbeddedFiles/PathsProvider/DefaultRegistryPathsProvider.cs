namespace JobManager.SlicerWrapper.Utils.EmbeddedFiles.PathsProvider
{
    /// <summary>
    /// Paths of printers whose embedded root folder is read from the registry.
    /// </summary>
    public class DefaultRegistryPathsProvider : IPathsProvider
    {
    }
}
