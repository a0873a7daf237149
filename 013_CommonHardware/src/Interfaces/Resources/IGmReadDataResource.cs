/*
 * An internal resource that returns the data it read as a byte array.
 */
namespace Common.Hardware.Interfaces.Resources
{
    internal interface IGmReadDataResource : IResource
    {
        byte[] Data { get; }
    }
}
