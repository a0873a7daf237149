using System;

namespace JobManager.SlicerWrapper.Utils.EmbeddedFiles.PathsProvider
{
    /// <summary>
    /// Chooses the paths provider type for the connected printer.
    /// </summary>
    public interface IPathsProviderFactory
    {
        Type GetPathsProviderType();
    }
}
