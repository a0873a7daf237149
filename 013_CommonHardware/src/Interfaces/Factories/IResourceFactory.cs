/*
 * Turns a JSON response message into a resource object.
 */
using Common.Hardware.Interfaces.Messages;
using Common.Hardware.Interfaces.Resources;

namespace Common.Hardware.Interfaces.Factories
{
    public interface IResourceFactory
    {
        IResource CreateResource(
            IJsonResponseMessage response);
    }
}
