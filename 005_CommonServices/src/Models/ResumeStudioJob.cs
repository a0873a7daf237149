/*
 * Identifies a job to resume by name and id, together with the slice to resume at; the values are
 * fixed once constructed.
 */
using Common.Services.Interfaces;

namespace Common.Services.Models
{
    public class ResumeStudioJob : IResumeStudioJob
    {
        public ResumeStudioJob()
        {
            JobName = "";
            JobId = 0;
            // With no arguments the job has an empty name, id 0 and slice -1.
            ResumeJobAtSlice = -1;
        }

        public ResumeStudioJob(string jobName, uint jobId, int restartAtSlice)
        {
            JobName = jobName;
            JobId = jobId;
            ResumeJobAtSlice = restartAtSlice;
        }
        public string JobName { get; }
        public uint JobId { get; }
        public int ResumeJobAtSlice { get; }
    }
}
