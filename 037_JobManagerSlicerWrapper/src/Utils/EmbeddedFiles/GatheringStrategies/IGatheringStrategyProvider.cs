using System;

namespace JobManager.SlicerWrapper.Utils.EmbeddedFiles.GatheringStrategies
{
    /// <summary>
    /// Chooses the gathering strategy for a path.
    /// </summary>
    public interface IGatheringStrategyProvider
    {
        IGatheringStrategy GetGatheringStrategy(string path, int maxFileCount, DateTime timeThreshold);
    }
}
