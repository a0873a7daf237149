namespace JobManager.SlicerWrapper.Utils.EmbeddedFiles.PathsProvider
{
    /// <summary>
    /// Where a printer family keeps its embedded files; the factory picks the implementation.
    /// </summary>
    public interface IPathsProvider
    {
    }
}
