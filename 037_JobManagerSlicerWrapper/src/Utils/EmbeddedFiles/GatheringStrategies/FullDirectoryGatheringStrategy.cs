/*
 * Lists every top-level file of a directory except those with a .exe extension, without searching
 * subfolders. The constructor validates the arguments and checks that the directory exists, so a
 * missing directory fails when the strategy is created rather than in GetFiles.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Common.LoggerWrapper;
using Common.Shared;

namespace JobManager.SlicerWrapper.Utils.EmbeddedFiles.GatheringStrategies
{
    /// <summary>
    /// Gathers every file of a directory (top level), except executables.
    /// </summary>
    public class FullDirectoryGatheringStrategy : IGatheringStrategy
    {
        private readonly string _directoryPath;
        private readonly ICommonLoggerWrapper _logger;
        private readonly IFileSystem _fileSystem;

        public FullDirectoryGatheringStrategy(string directoryPath, ICommonLoggerWrapper logger, IFileSystem fileSystem)
        {
            GatheringChecks.CheckArguments(directoryPath, logger, fileSystem);
            GatheringChecks.CheckExists(directoryPath, fileSystem);
            _directoryPath = directoryPath;
            _logger = logger;
            _fileSystem = fileSystem;
        }

        public IEnumerable<string> GetFiles()
        {
            _logger.Info($"Gathering all files from directory '{_directoryPath}'.");
            // The Where filter is deferred and runs only as the caller enumerates, while the log
            // line is written when GetFiles is called.
            return _fileSystem.EnumerateFiles(_directoryPath, SearchOption.TopDirectoryOnly)
                .Where(x => !GatheringChecks.IsExecutable(x));
        }
    }
}
