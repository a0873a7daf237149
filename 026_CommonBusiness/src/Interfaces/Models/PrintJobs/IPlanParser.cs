/*
 * Loads a print plan file for a job id and mode. On failure it returns false and sets an error
 * message; PrintJobData holds the parsed result.
 */
using Common.Hardware;

namespace Common.Business.Interfaces.Models.PrintJobs
{
    public interface IPlanParser
    {
        bool InitializeFromFile(string printFilePath, uint printJobId, string currentMode,out string error);
        PrintJobData PrintJobData { get; }
    }
}
