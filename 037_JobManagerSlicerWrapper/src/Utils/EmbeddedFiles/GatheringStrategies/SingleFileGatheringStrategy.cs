/*
 * Gathers a single file. The constructor checks the arguments and that the file exists, and
 * GetFiles returns that one path, or an empty array with a log line when the extension is .exe.
 */
using System.Collections.Generic;
using System.IO;
using Common.LoggerWrapper;
using Common.Shared;

namespace JobManager.SlicerWrapper.Utils.EmbeddedFiles.GatheringStrategies
{
    /// <summary>
    /// Gathers one file, unless it is an executable.
    /// </summary>
    public class SingleFileGatheringStrategy : IGatheringStrategy
    {
        private readonly string _filePath;
        private readonly ICommonLoggerWrapper _logger;

        public SingleFileGatheringStrategy(string filePath, ICommonLoggerWrapper logger, IFileSystem fileSystem)
        {
            // The file system is used only for this existence check and is not kept.
            GatheringChecks.CheckArguments(filePath, logger, fileSystem);
            if (!fileSystem.FileExists(filePath))
            {
                throw new FileNotFoundException("File not found.", filePath);
            }

            _filePath = filePath;
            _logger = logger;
        }

        public IEnumerable<string> GetFiles()
        {
            // An executable still passes the constructor; it is skipped only here.
            if (GatheringChecks.IsExecutable(_filePath))
            {
                _logger.Info($"Skipped gathering file '{_filePath}' because it has '.exe' extension.");
                return new string[0];
            }

            _logger.Info($"Gathering file '{_filePath}'.");
            return new[] { _filePath };
        }
    }
}
