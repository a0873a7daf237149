/*
 * An internal poll result: a single result byte and whether its timeout expired.
 */
namespace Common.Hardware.Interfaces.Resources
{
    internal interface IGmWriteBlockPollResultResource : IResource
    {
        byte Result { get; }

        bool TimeoutExpired { get; }
    }
}
