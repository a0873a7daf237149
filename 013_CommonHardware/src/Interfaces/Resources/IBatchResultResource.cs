/*
 * An internal resource that holds the array of JSON responses from a batch.
 */
using Common.Hardware.Interfaces.Messages;

namespace Common.Hardware.Interfaces.Resources
{
    internal interface IBatchResultResource : IResource
    {
        IJsonResponseMessage[] Result { get; }
    }
}
