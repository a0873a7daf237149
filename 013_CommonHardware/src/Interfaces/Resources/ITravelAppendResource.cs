/*
 * A single success flag, the same kind of bool that IPrinter.AppendTravels returns.
 */
namespace Common.Hardware.Interfaces.Resources
{
    public interface ITravelAppendResource : IResource
    {
        bool IsSuccessful { get; }
    }
}
