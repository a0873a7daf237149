/*
 * A plan parser that also exposes job metadata and hands out slices one at a time through
 * GetNextSlice.
 */
using Common.Hardware;
using static Common.Business.Models.PrintJobs.PrintJobModel;



namespace Common.Business.Interfaces.Models.PrintJobs
{
    public interface ISlicePlanParser : IPlanParser
    {
        PrintJobMetadata PrintJobMetadata { get;}
        Slice GetNextSlice();
    }
}
