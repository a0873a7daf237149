using System.Collections.Generic;
using System.Linq;
using Common.LoggerWrapper;

namespace JobManager.SlicerWrapper.Utils.EmbeddedFiles.GatheringStrategies
{
    /// <summary>
    /// For a path that is neither a file nor a directory: gathers nothing.
    /// </summary>
    public class UndefinedGatheringStrategy : IGatheringStrategy
    {
        private readonly string _path;
        private readonly ICommonLoggerWrapper _logger;

        public UndefinedGatheringStrategy(string path, ICommonLoggerWrapper logger)
        {
            _path = path;
            _logger = logger;
        }

        public IEnumerable<string> GetFiles()
        {
            _logger.Info($"Nothing to gather: '{_path}' does not exist.");
            return Enumerable.Empty<string>();
        }
    }
}
