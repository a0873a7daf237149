/*
 * Declares the job queue manager, which talks to a job manager service. It covers job listing and
 * status, job control, printer identity, file retrieval and queue clearing. Many operations come
 * as a pair. The synchronous form takes a numeric job ID and returns an eErrorCode, while the
 * async form takes a job token and MAC address and returns a result object. It also holds a
 * command handler and an error handler, tracks the GC queue state and starts a polling thread.
 */
using Common.JobManagerClient.Interfaces;
using Common.Services;
using Common.Services.Interfaces;
using Common.Services.Interfaces.Errors;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.IO;
using JobManagerService;

namespace Common.Business.Interfaces.Managers;

public interface IJobQueueManager
{
    IJobData[] GetCurrentJobs(bool isHistory);
    IJobData GetCurrentJob();
    bool IsAlive();
    Task<bool> IsAliveAsync();
    string GetApiVersion();
    Task<string> GetApiVersionAsync();
    string GetServerInstalledVersion();
    Task<string> GetServerInstalledVersionAsync();
    bool KeepAlive(string macAddress);
    Task<KeepAliveResult> KeepAliveAsync(string macAddress);
    string GetPrinterUniqueId();
    Task<GetPrinterUniqueIdResult> GetPrinterUniqueIdAsync();
    int GetPrinterTypeId();
    Task<GetPrinterTypeIdResult> GetPrinterTypeIdAsync(GetPrinterTypeIdRequest request);
    /// <summary>
    /// Returns success as a bool and hands back both names through out parameters.
    /// </summary>
    bool GetPrinterName(out string machineDisplayName, out string machineName);
    Task<GetPrinterNameResult> GetPrinterNameAsync(GetPrinterNameRequest request);
    Stream GetSupportFiles();
    Task<Stream> GetSupportFilesAsync();
    /// <summary>
    /// Takes the paths to collect and a ulong watermark. The async form returns a result object
    /// instead of a stream.
    /// </summary>
    Stream GetPrinterFilesZipped(string[] pathsToCollect, ulong watermark);
    Task<GetPrinterFilesZippedResult> GetPrinterFilesZippedAsync(string[] pathsToCollect, ulong watermark);
    eErrorCode JobStop(uint jobId);
    Task<JobOperationResult> JobStopAsync(string jobToken, string macAddres);
    eErrorCode JobRestart(uint jobId);
    Task<JobOperationResult> JobRestartAsync(string hostName, string jobToken, string macAddress);
    eErrorCode JobResume(uint jobId);
    Task<JobOperationResult> JobResumeAsync(string jobToken, uint sliceNo, string macAddress);
    /// <summary>
    /// Unlike the ID-based operations, delay changes address the job by token and MAC address in
    /// both forms, as do move-to-top and move-to-bottom.
    /// </summary>
    eErrorCode JobSetNewStartDelay(string jobToken, int newStartTime, string macAddress);
    Task<JobOperationResult> JobSetNewStartDelayAsync(string jobToken, int newStartTime, string macAddress);
    eErrorCode JobDelete(uint jobId);
    /// <summary>
    /// The async delete takes the MAC address first and the job ID as a string, not a uint.
    /// </summary>
    Task<JobDeleteResult> JobDeleteAsync(string macAddress, string jobId);
    void RequestJobDelete(uint jobId);
    eErrorCode JobMoveUp(uint jobId);
    Task<JobOperationResult> JobMoveUpAsync(string jobToken, string macAddress);
    eErrorCode JobMoveDown(uint jobId);
    Task<JobOperationResult> JobMoveDownAsync(string jobToken, string macAddress);
    eErrorCode JobMoveTop(string jobToken, string macAddress);
    Task<JobOperationResult> JobMoveTopAsync(string jobToken, string macAddress);
    eErrorCode JobMoveBottom(string jobToken, string macAddress);
    Task<JobOperationResult> JobMoveBottomAsync(string jobToken, string macAddress);
    Task<GetJobsListResult> GetJobListAsync(string macAddress, int? numberOfArchivedJobs, bool fetchSnapshots);
    JobDescriptorExtern[] GetJobsWithStatusList(string macAddress, int? numberOfArchivedJobs, bool fetchSnapshots);
    Task<GetJobsListResult> GetJobsWithStatusListAsync(string macAddress, int? numberOfArchivedJobs, bool fetchSnapshots);
    JobStatusExtern GetJobStatus(string jobToken);
    Task<JobSpoolerStatusResult> GetJobStatusAsync(string jobToken, string macAddress);
    JobSnapshotStream GetJobSnapshot(string jobToken);
    Task<JobSnapshotResult> GetJobSnapshotAsync(string jobToken, string macAddress);
    eErrorCode ClearQueue();
    Task<ClearQueueResult> ClearQueueAsync(string macAddress);
    void UpdateCurrentJob(bool isResumeJobFromGui);
    bool printFromFile(string filePath, string name);
    /// <summary>
    /// Returns a bool and reports through out parameters whether stop, print and resume are
    /// enabled, given whether a resume was requested from the GUI.
    /// </summary>
    bool GetJobStatusAction(out bool stopEnable, out bool printEnable, out bool resumeEnable, bool isResumeJobFromGui);
    int GetJobInfoAction(string jobStatus, int jobPosition);
    /// <summary>
    /// GC stands for the ZalneVik queue, used with IsZalneVikConnected.
    /// </summary>
    bool IsGCActiveQueueEmpty { get; }
    bool IsZalneVikConnected { get; set; }
    eErrorCode ClearGCQueue(bool withHistory);
    ICommandHandler CommandHandler { get; set; }
    IErrorHandler ErrorHandler { get; set; }
    void StartPollJmThread();
    /// <summary>
    /// Each entry pairs a string key with a float value for the current job.
    /// </summary>
    List<KeyValuePair<string, float>> GetCurrentJobMaterialsInfo();
}
