/*
 * Holds the validation shared by the gathering strategies. CheckArguments rejects an empty path
 * and a null logger or file system, and CheckExists throws DirectoryNotFoundException for a
 * missing directory. IsExecutable is the filter that the file and directory strategies use to drop
 * executables.
 */
using System;
using System.IO;
using Common.LoggerWrapper;
using Common.Shared;

namespace JobManager.SlicerWrapper.Utils.EmbeddedFiles.GatheringStrategies
{
    /// <summary>
    /// Argument checks and the executable filter shared by the strategies.
    /// </summary>
    internal static class GatheringChecks
    {
        public static bool IsExecutable(string filePath)
        {
            // The extension is compared case-insensitively, so "a.EXE" and "a.exe" match, while
            // "a.exe.bak" has the extension .bak and does not.
            return string.Equals(Path.GetExtension(filePath), ".exe", StringComparison.OrdinalIgnoreCase);
        }

        public static void CheckArguments(string path, ICommonLoggerWrapper logger, IFileSystem fileSystem)
        {
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentException("A path is required.", nameof(path));
            }

            if (logger == null)
            {
                throw new ArgumentNullException(nameof(logger));
            }

            if (fileSystem == null)
            {
                throw new ArgumentNullException(nameof(fileSystem));
            }
        }

        public static void CheckExists(string directoryPath, IFileSystem fileSystem)
        {
            if (!fileSystem.DirectoryExists(directoryPath))
            {
                throw new DirectoryNotFoundException($"Directory '{directoryPath}' not found.");
            }
        }
    }
}
