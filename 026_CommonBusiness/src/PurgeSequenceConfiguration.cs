/*
 * Purge sequence choices, with Undefined as the zero default.
 */
namespace Common.Business
{
    public enum PurgeSequenceConfiguration
    {
        Undefined,
        BlockEmptySequence,
        TubeAirCleanSequence,
        Purge,
        CoatFlush
    }
}
