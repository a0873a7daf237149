/*
 * Platter position as a float, in the form IPrinterClient.UpdateMechPlatterMoveZ receives it.
 */
namespace Common.Hardware.Interfaces.Resources
{
    public interface IMechPlatterMoveZResource : IResource
    {
        float PlatterPosition { get; }
    }
}
