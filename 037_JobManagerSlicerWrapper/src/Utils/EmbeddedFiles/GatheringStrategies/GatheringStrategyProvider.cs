/*
 * Chooses a strategy from the entry type that IFileSystem reports for the path. A file gets
 * SingleFileGatheringStrategy, and a directory gets the full strategy or the newest-files strategy
 * depending on maxFileCount. Any other type gets UndefinedGatheringStrategy, which yields nothing.
 * The timeThreshold matters only for the newest-files strategy.
 */
using System;
using Common.LoggerWrapper;
using Common.Shared;
using Common.Shared.Files;

namespace JobManager.SlicerWrapper.Utils.EmbeddedFiles.GatheringStrategies
{
    /// <summary>
    /// A file is gathered alone; a directory whole when maxFileCount is 0, else its newest files; anything else gives nothing.
    /// </summary>
    public class GatheringStrategyProvider : IGatheringStrategyProvider
    {
        private readonly ICommonLoggerWrapper _logger;
        private readonly IFileSystem _fileSystem;

        public GatheringStrategyProvider(ICommonLoggerWrapper logger, IFileSystem fileSystem)
        {
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _fileSystem = fileSystem ?? throw new ArgumentNullException(nameof(fileSystem));
        }

        public IGatheringStrategy GetGatheringStrategy(string path, int maxFileCount, DateTime timeThreshold)
        {
            switch (_fileSystem.GetFileSystemEntryType(path))
            {
                case FileSystemEntryType.File:
                    return new SingleFileGatheringStrategy(path, _logger, _fileSystem);
                case FileSystemEntryType.Directory:
                    // Only the directory branch checks the count; a file path ignores both
                    // maxFileCount and timeThreshold.
                    if (maxFileCount < 0)
                    {
                        throw new ArgumentOutOfRangeException(nameof(maxFileCount), maxFileCount, "The file count must not be negative.");
                    }

                    // Zero means no limit: maxFileCount 0 gathers the whole directory with no time
                    // filter, while 5 gathers at most the 5 newest files written after
                    // timeThreshold.
                    return maxFileCount == 0
                        ? (IGatheringStrategy)new FullDirectoryGatheringStrategy(path, _logger, _fileSystem)
                        : new LatestChangesDirectoryGatheringStrategy(path, maxFileCount, timeThreshold, _logger, _fileSystem);
                default:
                    return new UndefinedGatheringStrategy(path, _logger);
            }
        }
    }
}
