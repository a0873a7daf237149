/*
 * Async primitive settings for the head-board to main-board connection check: number of RW cycles
 * and the tolerated failure count.
 */
using Common.Business.Interfaces.Operations;

namespace Common.Business.Interfaces.Configuration.Primitives
{
    public interface IBitCheckHeadboardConnectionToMainboardConfiguration : IAsyncPrimitiveConfiguration
    {
        int NumberOfRWCycles { get; set; }
        int MaxNumberOfAcceptableFailures { get; set; }
    }
}
