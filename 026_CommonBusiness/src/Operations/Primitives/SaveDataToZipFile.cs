/*
 * Collects printer database, log and diagnostic files, job-manager files and, optionally,
 * print-job history into a timestamped zip on a USB drive or the desktop. It reports progress and
 * outcome through one shared result object. Initialize creates that result once and resets the
 * user's choices. DoWork picks the target folder, then runs CreateZipFile on the thread pool under
 * a cancellation source linked to the caller's token, which Cancel can also trip. CreateZipFile
 * checks free space against fixed estimates, streams each file into the archive while reporting
 * the growing size, and deletes the partial zip on cancellation or error.
 */
using Common.Business.Interfaces;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Business.Models;
using Common.DataAccess;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.Interfaces.Errors;
using System;
using System.IO;
using System.IO.Compression;
using System.Threading;
using System.Threading.Tasks;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.Operations.Primitives
{
    public class SaveDataToZipFile : Primitive, ISaveDataToZipFile
    {
        /// <summary>
        /// GetEstimatedSize adds these three values for the free-space check: 1 GiB each for the
        /// printer-software and job-manager sets, and 8 GiB for print-job history.
        /// </summary>
        private const long EstimatedPrinterSoftwareDataSize = 1_073_741_824;    // bytes = ~1 Gb both in       - the printer, both in the zip itself
        private const long EstimatedJobManagerDataSize = 1_073_741_824;         // bytes = ~1 Gb both in       - the printer, both in the zip itself
        private const long EstimatedPrintJobHistoryDataSize = 8_589_934_592;    // bytes = ~8 Gb( not compress!)- the printer, both in the zip itself
        /// <summary>
        /// Divisor for the reported size: 5,242,880 bytes is reported as 5.00 MB.
        /// </summary>
        private const double BytesInMb = 1_048_576.0;
        /// <summary>
        /// AddFileToArchive reports again once at least this many bytes have been copied since its
        /// last report.
        /// </summary>
        private const int ZipSizeReportStepBytes = 1_048_576; // ~1 MB

        private IPrintManager _printManager;
        private readonly IPeripheralsManager m_peripheralsManager;

        /// <summary>
        /// The five choices below are reset by defineInitialValues at construction and on every
        /// Initialize, so values set for one sequence do not carry into the next.
        /// </summary>
        public bool CollectPrinterSoftwareData { get; set; }

        public bool CollectJobManagerData { get; set; }

        public bool CollectPrintJobHistoryData { get; set; }
        public bool IsSaveToUsbDrive { get; set; }
        public bool IsSaveLocally { get; set; }

        /// <summary>
        /// Linked to the DoWork token for the length of one zip run, so either the caller's token
        /// or Cancel stops it. It is null outside a run.
        /// </summary>
        private CancellationTokenSource? _internalCancelCts;

        /// <summary>
        /// Static, so all instances share one result object. The first Initialize creates it and
        /// Uninitialize clears it. DoWork expects it to exist, so Initialize must run before
        /// DoWork.
        /// </summary>
        private static CollectServiceDataMaintenanceData? _collectServiceDataMaintenanceData;

        /// <summary>
        /// Exact names in the data folder. This array and the ones below are used as
        /// Directory.GetFiles search patterns, where "*" matches any run of characters.
        /// </summary>
        private static readonly string[] CycloneFilesInDataFolder =
        {
            "BackupParameter.sqlite",
            "cyclone.sqlite",
            "parameter.sqlite",
            "PrevParameter.sqlite"
        };

        private static readonly string[] CycloneLogFilesInLogsFolder =
        {
            "CycloneLog*.txt",
            "DevLog*.txt",
            "FirmwareLog*.txt",
            "QuavaVioClient*.txt",
            "QuavaVioWrapper*.txt",
            "HeadBoardLog.txt*",
            "JsonLog*.txt",
            "slice2travels.log*",
            "SolvatoGUI_log.txt*",
            "SolvatoTranslation_log.txt*",
            "UnifiedLog*.log",
            "WasteCuringLog*.csv",
        };

        private static readonly string[] DiagnosticFilesInDiagnosticTestsFolder =
        {
            "Diagnostic_Tests_*.txt"
        };

        private static readonly string[] JmDbFilesInJmServerDbFolder =
        {
            "studio.sqlite"
        };

        private static readonly string[] JmLogFilesInJmLogsFolder =
        {
            "GCP.JobManager.Watchdog.txt*",
            "JobManager.txt*",
            "JobManager_plog*.txt",
            "JobManagerParameters_plog.txt",
            "JobManagerLogs_*.zip"
        };

        public SaveDataToZipFile(ISaveDataToZipFileConfiguration configuration, IPrinter printer,
            IErrorHandler errorHandler, IParameterManager parameterManager, IPrintManager printManager,
            IPeripheralsManager peripheralsManager) :
            base(OperationPrimitive.SaveDataToZipFile, configuration, printer, errorHandler, parameterManager)
        {
            if (configuration == null)
            {
                throw new ArgumentNullException(nameof(configuration));
            }

            if (!configuration.IsValid)
            {
                throw new ArgumentOutOfRangeException(nameof(configuration));
            }

            _printManager = printManager ?? throw new ArgumentNullException(nameof(printManager));
            m_peripheralsManager = peripheralsManager ?? throw new ArgumentNullException(nameof(peripheralsManager));

            defineInitialValues();
            // The wizard status starts at None so no earlier outcome is shown.
            _printManager.CollectServiceDataWizardStatus = CollectServiceDataStatus.None;
        }

        public override void Initialize(string sequenceName, Guid guid, CancellationToken cancellationToken, IMaintenanceOperationData maintenanceOperationData,
            IErrorStatus? errorStatus = null)
        {
            base.Initialize(sequenceName, guid, cancellationToken, maintenanceOperationData);
            // Keeps an existing shared result if there is one. Otherwise it creates one from the
            // printer's current print time and on time.
            CreateCollectServiceDataMaintenanceDataIfNotExists(sequenceName, guid);
            defineInitialValues();
            _printManager.CollectServiceDataWizardStatus = CollectServiceDataStatus.None;
            // Publishes the result so observers see the reset state before DoWork runs.
            PostResults();
        }

        public override void Uninitialize(bool cancelled)
        {
            base.Uninitialize(cancelled);
            // Clears and publishes only when a result exists, so repeated Uninitialize calls post
            // once. Posting null removes the result from the maintenance data.
            if (_collectServiceDataMaintenanceData != null)
            {
                _collectServiceDataMaintenanceData = null;
                PostResults();
            }
        }

        private void defineInitialValues()
        {
            CollectPrinterSoftwareData = true;
            CollectJobManagerData = true;
            CollectPrintJobHistoryData = false;
            IsSaveToUsbDrive = false;
            IsSaveLocally = false;
        }

        protected override async Task<bool> DoWork(CancellationToken cancellationToken)
        {
            Logger.Log(LogLevel.Debug,
                $"Running {DisplayName} with values: CollectPrinterSoftwareData={CollectPrinterSoftwareData}, " +
                $"CollectJobManagerData={CollectJobManagerData}, CollectPrintJobHistoryData={CollectPrintJobHistoryData}, " +
                $"IsSaveToUsbDrive={IsSaveToUsbDrive}, IsSaveLocally={IsSaveLocally}");

            // Status and size are reset and published before any work, so the previous run's
            // outcome and size are not shown during this one.
            _printManager.CollectServiceDataWizardStatus
                = _collectServiceDataMaintenanceData.CollectServiceDataWizardResult.Status = CollectServiceDataStatus.None;
            _collectServiceDataMaintenanceData.CollectServiceDataWizardResult.ZipFileSizeMb = 0;
            PostResults();

            string? folderPath = null;

            // USB takes precedence when both targets are set. With neither set, folderPath stays
            // null and the run ends with InternalError below.
            if (IsSaveToUsbDrive)
            {
                folderPath = m_peripheralsManager.UsbDrive;
                if (folderPath == null)
                {
                    _printManager.CollectServiceDataWizardStatus
                        = _collectServiceDataMaintenanceData.CollectServiceDataWizardResult.Status
                        = CollectServiceDataStatus.NoUsbDrive;
                    PostResults();
                    // Every outcome returns true. The operation itself completes, and success or
                    // failure is carried only in the status.
                    return true;
                }
            }
            else if (IsSaveLocally)
            {
                folderPath = PlatformSettings.DesktopFolder;
            }

            if (string.IsNullOrWhiteSpace(folderPath))
            {
                Logger.Log(LogLevel.Error, "Folder path to save zip file is null or empty.");
                _printManager.CollectServiceDataWizardStatus
                    = _collectServiceDataMaintenanceData.CollectServiceDataWizardResult.Status
                    = CollectServiceDataStatus.InternalError;
                PostResults();
                return true;
            }

            string printerSerialNumber = GetPrinterSerialNumber();
            // Disposes any source left from an earlier run before replacing it.
            _internalCancelCts?.Dispose();
            try
            {
                _internalCancelCts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
                // Passing the token to Task.Run also cancels the task if it has not started yet;
                // that arrives as OperationCanceledException and maps to Cancelled below.
                // Cancellation inside CreateZipFile instead comes back as a returned Cancelled
                // status.
                CollectServiceDataStatus status = await Task.Run(() =>
                    CreateZipFile(printerSerialNumber, folderPath, CollectPrinterSoftwareData,
                        CollectJobManagerData, CollectPrintJobHistoryData, _internalCancelCts.Token), _internalCancelCts.Token);

                _printManager.CollectServiceDataWizardStatus
                    = _collectServiceDataMaintenanceData.CollectServiceDataWizardResult.Status = status;
            }
            catch (OperationCanceledException)
            {
                _printManager.CollectServiceDataWizardStatus
                    = _collectServiceDataMaintenanceData.CollectServiceDataWizardResult.Status
                    = CollectServiceDataStatus.Cancelled;
            }
            finally
            {
                // Set to null so a Cancel arriving after the run only reaches the base class.
                _internalCancelCts?.Dispose();
                _internalCancelCts = null;
            }
            PostResults();
            return true;
        }

        private void CreateCollectServiceDataMaintenanceDataIfNotExists(string sequenceName, Guid guid)
        {
            if (_collectServiceDataMaintenanceData == null)
            {
                _collectServiceDataMaintenanceData =
                    new CollectServiceDataMaintenanceData(sequenceName, guid, Printer.PrintTime, Printer.OnTime);
            }
        }

        private string GetPrinterSerialNumber()
        {
            int serialNumberValue = ParameterManager.GetIntegerValue(ParameterIDs.SERIAL_NO_VALUE);
            string serialNumberBase = ParameterManager.GetStringValue(ParameterIDs.SERIAL_NO_BASE);
            // The serial is the base text followed by the value padded to at least four digits.
            // Base "AB" with value 7 gives "AB0007", and 12345 stays five digits.
            return $"{serialNumberBase}{Convert.ToInt32(serialNumberValue):D4}";
        }

        private CollectServiceDataStatus CreateZipFile(string printerSerialNumber, string folderPathToSaveZipFile,
            bool collectPrinterSoftwareData, bool collectJobManagerData, bool collectPrintJobHistoryData,
            CancellationToken cancellationToken)
        {
            // Local time to the second, formatted only with characters allowed in file names.
            string timestamp = DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss");
            string zipFileName = $"Brisavia_ServiceData_{printerSerialNumber}_{timestamp}.zip";
            string zipFilePath = Path.Combine(folderPathToSaveZipFile, zipFileName);
            // Passed down to every copy loop so the zip's size on disk can be reported while it
            // grows.
            Action reportZipProgress = () => ReportZipSizeMb(zipFilePath);

            string? root = Path.GetPathRoot(folderPathToSaveZipFile);
            if (string.IsNullOrWhiteSpace(root))
            {
                Logger.Log(LogLevel.Error, $"Failed to get the root path of the folder '{folderPathToSaveZipFile}'.");
                return CollectServiceDataStatus.InternalError;
            }
            var drive = new DriveInfo(root);
            long estimatedSize = GetEstimatedSize(collectPrinterSoftwareData, collectJobManagerData, collectPrintJobHistoryData);
            // A drive that is not ready is treated like one without enough space. Example: the two
            // default sets need 2 GiB free, and adding history raises that to 10 GiB.
            if (!drive.IsReady || drive.AvailableFreeSpace < estimatedSize)
            {
                return CollectServiceDataStatus.NotEnoughSpaceOnTheDrive;
            }

            try
            {
                cancellationToken.ThrowIfCancellationRequested();
                // Reports 0 MB before the archive exists, because ReportZipSizeMb reads 0 for a
                // missing file.
                reportZipProgress();
                // An exception inside this block disposes the archive before the catch runs. The
                // catch then deletes the file.
                using (ZipArchive zip = ZipFile.Open(zipFilePath, ZipArchiveMode.Create))
                {
                    if (collectPrinterSoftwareData)
                    {
                        AddFilesByPatternsToArchive(zip, PlatformSettings.DataFolderPath, CycloneFilesInDataFolder, "Printer Software/Database", cancellationToken, reportZipProgress);
                        AddFilesByPatternsToArchive(zip, PlatformSettings.LogsFolder, CycloneLogFilesInLogsFolder, "Printer Software/Logs", cancellationToken, reportZipProgress);
                        AddFilesByPatternsToArchive(zip, PlatformSettings.DiagnosticTestsFolder, DiagnosticFilesInDiagnosticTestsFolder, "Printer Software/Diagnostics", cancellationToken, reportZipProgress);
                    }

                    if (collectJobManagerData)
                    {
                        AddFilesByPatternsToArchive(zip, PlatformSettings.JobManagerServerDbFolder, JmDbFilesInJmServerDbFolder, "Job Manager/Database", cancellationToken, reportZipProgress);
                        AddFilesByPatternsToArchive(zip, PlatformSettings.JobManagerLogsFolder, JmLogFilesInJmLogsFolder, "Job Manager/Logs", cancellationToken, reportZipProgress);
                    }

                    if (collectPrintJobHistoryData)
                    {
                        // History is collected in two parts. First every file under
                        // unpacked_printing_job is added, recursively and keeping its subfolders.
                        // Then the .objzf files at the top level of the history folder are added.
                        string unpackedPrintingJobFolder = Path.Combine(PlatformSettings.JobHistoryDataFolder, "unpacked_printing_job");
                        if (Directory.Exists(unpackedPrintingJobFolder))
                        {
                            string[] allFiles = Directory.GetFiles(unpackedPrintingJobFolder, "*", SearchOption.AllDirectories);
                            foreach (string filePath in allFiles)
                            {
                                cancellationToken.ThrowIfCancellationRequested();
                                string relativePath = filePath.Substring(unpackedPrintingJobFolder.Length).TrimStart('\\', '/').Replace('\\', '/');
                                string entryName = $"Print Job History/unpacked_printing_job/{relativePath}";
                                AddFileToArchive(zip, filePath, entryName, cancellationToken, reportZipProgress);
                            }
                        }
                        AddFilesByPatternsToArchive(zip, PlatformSettings.JobHistoryDataFolder, new[] { "*.objzf" }, "Print Job History", cancellationToken, reportZipProgress);
                    }

                    // Final size report, made while the archive is still open.
                    reportZipProgress();
                }
            }
            catch (OperationCanceledException)
            {
                CleanupPartialZipFile(zipFilePath);
                return CollectServiceDataStatus.Cancelled;
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, $"Failed to create zip file: {ex.Message}");
                CleanupPartialZipFile(zipFilePath);
                return CollectServiceDataStatus.InternalError;
            }
            finally
            {
            }
            return CollectServiceDataStatus.Success;
        }

        
        /// <summary>
        /// Adds up the fixed estimates of the chosen sets. With none chosen the result is 0, which
        /// any ready drive passes.
        /// </summary>
        private long GetEstimatedSize(bool collectPrinterSoftwareData, bool collectJobManagerData, bool collectPrintJobHistoryData)
        {
            long estimatedSize = 0L;
            if (collectPrinterSoftwareData)
            {
                estimatedSize += EstimatedPrinterSoftwareDataSize;
            }
            if (collectJobManagerData)
            {
                estimatedSize += EstimatedJobManagerDataSize;
            }
            if (collectPrintJobHistoryData)
            {
                estimatedSize += EstimatedPrintJobHistoryDataSize;
            }

            return estimatedSize;
        }

        /// <summary>
        /// Adds named files from one folder and skips names that do not exist there. Each entry
        /// goes under entryFolder with its original file name.
        /// </summary>
        private static void AddFilesToArchive(ZipArchive zip, string sourceFolder, string[] fileNames, string entryFolder, CancellationToken cancellationToken, Action reportZipSize)
        {
            foreach (string fileName in fileNames)
            {
                string sourceFilePath = Path.Combine(sourceFolder, fileName);
                if (File.Exists(sourceFilePath))
                {
                    cancellationToken.ThrowIfCancellationRequested();
                    AddFileToArchive(zip, sourceFilePath, $"{entryFolder}/{fileName}", cancellationToken, reportZipSize);
                }
            }
        }

        /// <summary>
        /// Adds the files matching each pattern directly in sourceFolder, without subfolders, under
        /// entryFolder. A missing folder adds nothing and raises no error.
        /// </summary>
        private static void AddFilesByPatternsToArchive(ZipArchive zip, string sourceFolder,  string[] patterns, string entryFolder,
            CancellationToken cancellationToken, Action reportZipSize)
        {
            if (!Directory.Exists(sourceFolder))
                return;

            foreach (string pattern in patterns)
            {
                foreach (string filePath in Directory.GetFiles(sourceFolder, pattern))
                {
                    cancellationToken.ThrowIfCancellationRequested();
                    AddFileToArchive(zip, filePath, $"{entryFolder}/{Path.GetFileName(filePath)}", cancellationToken, reportZipSize);
                }
            }
        }

        private static void AddFileToArchive(ZipArchive zip, string filePath, string entryName, CancellationToken cancellationToken, Action reportZipSize)
        {
            cancellationToken.ThrowIfCancellationRequested();
            try
            {
                // Sharing Read, Write and Delete lets this read files that other processes still
                // hold open for writing or deleting.
                using (var sourceStream = new FileStream(
                           filePath,
                           FileMode.Open,
                           FileAccess.Read,
                           FileShare.Read | FileShare.Write | FileShare.Delete))
                {
                    ZipArchiveEntry entry = zip.CreateEntry(entryName, CompressionLevel.Optimal);
                    using (Stream entryStream = entry.Open())
                    {
                        // Copies in 64 KiB chunks. With full chunks a report is made after every
                        // 16 reads (1 MiB) and the counter restarts. One more report follows at
                        // the end of each file.
                        byte[] buffer = new byte[64 * 1024];
                        int read;
                        int sincePredecessorBytes = 0;
                        while ((read = sourceStream.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            cancellationToken.ThrowIfCancellationRequested();
                            entryStream.Write(buffer, 0, read);
                            sincePredecessorBytes += read;
                            if (sincePredecessorBytes >= ZipSizeReportStepBytes)
                            {
                                reportZipSize?.Invoke();
                                sincePredecessorBytes = 0;
                            }
                        }
                        reportZipSize?.Invoke();
                    }
                }
            }
            catch (OperationCanceledException)
            {
                // Cancellation is rethrown so it reaches CreateZipFile. Any other failure only
                // logs a warning, and the remaining files are still added.
                throw;
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Warn, $"Failed to add file {filePath} to zip: {ex.Message}");
            }
        }

        /// <summary>
        /// Throttled to ~1 MB zip size. Updates _collectServiceDataMaintenanceData and PostResults.
        /// </summary>
        private void ReportZipSizeMb(string zipFilePath)
        {
            // Does nothing when there is no shared result, for example after Uninitialize.
            if (_collectServiceDataMaintenanceData?.CollectServiceDataWizardResult == null)
                return;
            try
            {
                // Reads the length on disk, so 3,670,016 bytes is reported as 3.5 MB. Errors are
                // ignored because the file is being written at the same time.
                long sizeBytes = File.Exists(zipFilePath) ? new FileInfo(zipFilePath).Length : 0L;
                _collectServiceDataMaintenanceData.CollectServiceDataWizardResult.ZipFileSizeMb = Math.Round(sizeBytes / BytesInMb, 2);
                PostResults();
            }
            catch
            {
                // Ignore file system errors (e.g. file being written)
            }
        }

        private void CleanupPartialZipFile(string zipFilePath)
        {
            // Nothing to do for an empty path. A failed delete is logged, not thrown, so the
            // caller still returns the status it chose.
            if (string.IsNullOrWhiteSpace(zipFilePath))
                return;

            try
            {
                if (File.Exists(zipFilePath))
                {
                    File.Delete(zipFilePath);
                    Logger.Log(LogLevel.Debug, $"Deleted partial zip file '{zipFilePath}' due to cancellation or error.");
                }
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, $"Failed to delete partial zip file '{zipFilePath}': {ex.Message}");
            }
        }

        private void PostResults()
        {
            // Copies the shared result into the maintenance data, which is how observers see
            // status and size. It is called after each change.
            MaintenanceOperationData.CollectServiceDataMaintenanceData = _collectServiceDataMaintenanceData;
        }

        public override void Cancel(CancellationToken cancellationToken, bool userCancel = false,
            bool runPrintJobCancel = false, bool timeoutCancel = false)
        {
            // Stops a running zip through the internal source first, then lets the base class
            // handle the rest. With no run in progress, only the base call has any effect.
            _internalCancelCts?.Cancel();
            base.Cancel(cancellationToken, userCancel, runPrintJobCancel, timeoutCancel);
        }
    }
}
