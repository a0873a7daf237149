/*
 * An internal resource that reports only whether a written block verified.
 */
namespace Common.Hardware.Interfaces.Resources
{
    internal interface IGmWriteBlockVerifyResultResource : IResource
    {
        bool Verified { get; }
    }
}
