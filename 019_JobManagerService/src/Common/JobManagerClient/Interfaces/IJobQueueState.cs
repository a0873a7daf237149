/*
 * Exposes job descriptors alongside the active queue, the history queue and the current job, each
 * as IJobData.
 */
using JobManagerService;

namespace Common.JobManagerClient.Interfaces
{
    public interface IJobQueueState
    {
        JobDescriptorExtern[] JobsListResult { get; }

        IJobData[] ActiveJobsQueue { get; }

        IJobData[] JobHistoryQueue { get; }

        IJobData CurrentJob { get; }
    }
}
