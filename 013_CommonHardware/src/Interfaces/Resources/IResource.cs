/*
 * The base for the resource types that extend it, giving each one a uint Error.
 */
namespace Common.Hardware.Interfaces.Resources
{
    public interface IResource
    {
        uint Error { get; }
    }
}
