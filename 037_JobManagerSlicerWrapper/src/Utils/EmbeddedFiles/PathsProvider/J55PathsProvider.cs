namespace JobManager.SlicerWrapper.Utils.EmbeddedFiles.PathsProvider
{
    /// <summary>
    /// Paths of the J55 printer family.
    /// </summary>
    public class J55PathsProvider : IPathsProvider
    {
    }
}
