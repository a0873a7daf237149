/*
 * Primitive that cancels all jobs, with a default error termination mode.
 */
using Common.Services;

namespace Common.Business.Interfaces.Configuration.Primitives
{
    public interface ICancelAllJobsConfiguration : IPrimitiveConfiguration
    {
        ErrorTerminationDefaultMode ErrorDefaultTermination { get; set; }
    }
}
