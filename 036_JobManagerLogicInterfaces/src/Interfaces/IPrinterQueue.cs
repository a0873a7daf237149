/*
 * Service contract for the job queue that inherits IPrinterService and adds job listing, commands
 * and queries on one job, deletion, and clearing the whole queue.
 */
using System.ServiceModel;
using Common.Data.Messages;

namespace JobManager.Logic.Interfaces
{
    /// <summary>
    /// The printer's job queue.
    /// </summary>
    [ServiceContract]
    public interface IPrinterQueue : IPrinterService
    {
        [OperationContract]
        GetJobsListResult GetJobList(GetJobsListParameters parameters);

        /// <summary>
        /// JobStop, JobMoveUp, JobMoveDown, GetJobStatus and GetJobSnapshot all take
        /// JobSpecificBaseParameters, which names the job by jobToken plus macAddress.
        /// </summary>
        [OperationContract]
        JobOperationResult JobStop(JobSpecificBaseParameters parameters);

        /// <summary>
        /// JobRestart additionally sends hostName, placed ahead of jobToken and macAddress.
        /// </summary>
        [OperationContract]
        JobOperationResult JobRestart(JobSpecificRestartParameters parameters);

        /// <summary>
        /// JobResume adds a uint sliceNo, the slice to resume from, between jobToken and
        /// macAddress.
        /// </summary>
        [OperationContract]
        JobOperationResult JobResume(JobSpecificResumeParameters parameters);

        [OperationContract]
        JobDeleteResult JobDelete(JobDeleteParameters parameters);

        [OperationContract]
        JobOperationResult JobMoveUp(JobSpecificBaseParameters parameters);

        [OperationContract]
        JobOperationResult JobMoveDown(JobSpecificBaseParameters parameters);

        [OperationContract]
        JobSpoolerStatusResult GetJobStatus(JobSpecificBaseParameters parameters);

        [OperationContract]
        JobSnapshotResult GetJobSnapshot(JobSpecificBaseParameters parameters);

        /// <summary>
        /// ClearQueue takes a ClientData instead of a job token, since it names no single job.
        /// </summary>
        [OperationContract]
        ClearQueueResult ClearQueue(ClientData parameters);
    }
}
