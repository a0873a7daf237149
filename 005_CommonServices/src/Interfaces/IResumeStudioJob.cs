using System;

namespace Common.Services.Interfaces
{
    /// <summary>Job to resume and the slice to resume at.</summary>
    public interface IResumeStudioJob
    {
        String JobName { get; }
        UInt32 JobId { get; }
        Int32 ResumeJobAtSlice { get; }
    }
}
