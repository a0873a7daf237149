/*
 * Board identity strings; unlike the IResource types, it carries no Error code.
 */
namespace Common.Hardware.Interfaces.Resources
{
    public interface IDaughterBoardResource
    {
        string Id { get; }

        string Version { get; }

        string Board { get; }
    }
}
