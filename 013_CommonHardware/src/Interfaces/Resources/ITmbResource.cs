/*
 * Identity and version strings for the Tmb board, with no Error code.
 */
namespace Common.Hardware.Interfaces.Resources
{
    public interface ITmbResource
    {
        string Id { get; }
        string Version { get; }
        string Board { get; }
        string BoardVersion { get; }
    }
}
