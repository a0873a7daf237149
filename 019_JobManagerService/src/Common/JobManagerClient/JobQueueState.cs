/*
 * Groups the raw service job descriptors with IJobData arrays for the active and history queues
 * and one current job, as a value type.
 */
using Common.JobManagerClient.Interfaces;

namespace Common.JobManagerClient
{
    public struct JobQueueState : IJobQueueState
    {
        public JobManagerService.JobDescriptorExtern[] JobsListResult { get; set; }
        public IJobData[] ActiveJobsQueue { get; set; }
        public IJobData[] JobHistoryQueue { get; set; }
        public IJobData CurrentJob { get; set; }
    }
}
