using System.Collections.Generic;

namespace JobManager.SlicerWrapper.Utils.EmbeddedFiles
{
    /// <summary>
    /// The embedded computer's folders and the gathering of its files for support archives.
    /// </summary>
    public interface IEmbeddedFilesHandler
    {
        string EmbeddedRootFolder { get; }

        string EmbeddedConfigFolder { get; }

        string EmbeddedLogsFolder { get; }

        string EmbeddedJobsConfigBackupToCopy { get; }

        string TempSupportFileFolder { get; }

        /// <summary>
        /// Adds the gathered files of path to filesToZip: file path to its path inside the archive, under zipPath.
        /// </summary>
        void GatherPrinterFiles(string path, IDictionary<string, string> filesToZip, string zipPath, int maxFileCount, ulong fromTimestamp);
    }
}
