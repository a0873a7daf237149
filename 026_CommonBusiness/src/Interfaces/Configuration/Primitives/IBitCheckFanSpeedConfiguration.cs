/*
 * Primitive settings for checking fan speed: which fans, a retry limit and whether a failure
 * aborts the BIT.
 */
using Common.Services;

namespace Common.Business.Interfaces.Configuration.Primitives
{
    public interface IBitCheckFanSpeedConfiguration : IPrimitiveConfiguration
    {
        FansSelectionType FansToCheck { get; set; }
        int MaxRetries { get; set; }
        bool AbortBitIfFail { get; set; }
    }
}
