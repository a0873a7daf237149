/*
 * Derives all embedded folder paths once in the constructor from the root that IRegistryService
 * reports, and fills a map of files to zip for one path at a time. GatherPrinterFiles asks the
 * strategy provider for the strategy that fits the path, passing the count limit and the timestamp
 * converted to DateTime. It then maps each gathered file to its file name under zipPath.
 */
using System;
using System.Collections.Generic;
using System.IO;
using JobManager.SlicerWrapper.Utils.EmbeddedFiles.GatheringStrategies;
using JobManager.SlicerWrapper.Utils.Registry;

namespace JobManager.SlicerWrapper.Utils.EmbeddedFiles
{
    /// <summary>
    /// Folders under the embedded root read from the registry; files gathered by the strategy that fits each path.
    /// </summary>
    public class EmbeddedFilesHandler : IEmbeddedFilesHandler
    {
        private readonly IGatheringStrategyProvider _gatheringStrategyProvider;

        public EmbeddedFilesHandler(IGatheringStrategyProvider gatheringStrategyProvider, IRegistryService registryService)
        {
            _gatheringStrategyProvider = gatheringStrategyProvider ?? throw new ArgumentNullException(nameof(gatheringStrategyProvider));
            if (registryService == null)
            {
                throw new ArgumentNullException(nameof(registryService));
            }

            EmbeddedRootFolder = registryService.GetEmbeddedRootDirectoryPath();
            // Configs and Log sit directly under the root, and the jobs config backup sits under
            // Configs, in a folder named JobsConfigParametersBackup.
            EmbeddedConfigFolder = Path.Combine(EmbeddedRootFolder, "Configs");
            EmbeddedLogsFolder = Path.Combine(EmbeddedRootFolder, "Log");
            EmbeddedJobsConfigBackupToCopy = Path.Combine(EmbeddedConfigFolder, "JobsConfigParametersBackup");
            // The temporary support folder is placed under the system temp path, not under the
            // embedded root.
            TempSupportFileFolder = Path.Combine(Path.GetTempPath(), "JM_SUPPORT_FILES");
        }

        public string EmbeddedRootFolder { get; }

        public string EmbeddedConfigFolder { get; }

        public string EmbeddedLogsFolder { get; }

        public string EmbeddedJobsConfigBackupToCopy { get; }

        public string TempSupportFileFolder { get; }

        public void GatherPrinterFiles(string path, IDictionary<string, string> filesToZip, string zipPath, int maxFileCount, ulong fromTimestamp)
        {
            // The count is checked here too, so a negative count fails even when the path is a
            // file, a case in which the provider does not check it.
            if (maxFileCount < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(maxFileCount), maxFileCount, "The file count must not be negative.");
            }

            var strategy = _gatheringStrategyProvider.GetGatheringStrategy(path, maxFileCount, fromTimestamp.FromUnixTimestamp());
            foreach (var file in strategy.GetFiles())
            {
                // Entries are keyed by source path, so gathering a file again overwrites its
                // entry; the value keeps only the file name and places it under zipPath.
                filesToZip[file] = Path.Combine(zipPath, Path.GetFileName(file));
            }
        }
    }
}
