/*
 * Picks the most recently written top-level files of a directory. Executables are dropped, and
 * each remaining file's last write time is read once. Files written at or before the threshold are
 * dropped, and the newest ones, up to the count, are returned by path. The constructor requires a
 * positive count and an existing directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Common.LoggerWrapper;
using Common.Shared;

namespace JobManager.SlicerWrapper.Utils.EmbeddedFiles.GatheringStrategies
{
    /// <summary>
    /// Gathers the newest files of a directory (top level) written after a time, at most a given count, except executables.
    /// </summary>
    public class LatestChangesDirectoryGatheringStrategy : IGatheringStrategy
    {
        private readonly string _directoryPath;
        private readonly int _maxFileCount;
        private readonly DateTime _timeThreshold;
        private readonly ICommonLoggerWrapper _logger;
        private readonly IFileSystem _fileSystem;

        public LatestChangesDirectoryGatheringStrategy(string directoryPath, int maxFileCount, DateTime timeThreshold, ICommonLoggerWrapper logger, IFileSystem fileSystem)
        {
            GatheringChecks.CheckArguments(directoryPath, logger, fileSystem);
            // Zero is rejected here; the provider never sends a zero count to this strategy,
            // because it uses the full directory strategy for that case.
            if (maxFileCount <= 0)
            {
                throw new ArgumentOutOfRangeException(nameof(maxFileCount), maxFileCount, "The file count must be positive.");
            }

            GatheringChecks.CheckExists(directoryPath, fileSystem);
            _directoryPath = directoryPath;
            _maxFileCount = maxFileCount;
            _timeThreshold = timeThreshold;
            _logger = logger;
            _fileSystem = fileSystem;
        }

        public IEnumerable<string> GetFiles()
        {
            _logger.Info($"Gathering up to {_maxFileCount} file(s) that are newer than '{_timeThreshold:yyyy-MM-dd HH:mm:ss.fff}' from directory '{_directoryPath}'.");
            // Example: with a count of 2, a threshold of 10:00, and files written at 09:00, 10:00,
            // 11:00 and 12:00, the result is the 12:00 file, then the 11:00 file. The 10:00 file
            // is left out because the comparison is strict. The query is deferred, so write times
            // are read only when the result is enumerated.
            return _fileSystem.EnumerateFiles(_directoryPath, SearchOption.TopDirectoryOnly)
                .Where(x => !GatheringChecks.IsExecutable(x))
                .Select(x => new { Path = x, LastWriteTime = _fileSystem.GetFileLastWriteTime(x) })
                .Where(x => x.LastWriteTime > _timeThreshold)
                .OrderByDescending(x => x.LastWriteTime)
                .Take(_maxFileCount)
                .Select(x => x.Path);
        }
    }
}
