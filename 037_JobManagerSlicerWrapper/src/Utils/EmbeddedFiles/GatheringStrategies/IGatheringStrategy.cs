using System.Collections.Generic;

namespace JobManager.SlicerWrapper.Utils.EmbeddedFiles.GatheringStrategies
{
    /// <summary>
    /// Picks the files of a path that go into a support files archive.
    /// </summary>
    public interface IGatheringStrategy
    {
        IEnumerable<string> GetFiles();
    }
}
