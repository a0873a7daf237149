/*
 * Holds a group of connections: Add takes no argument, Remove takes the connection to drop, and
 * MaxConnections is a settable limit.
 */
namespace Cyclone.UserInterface.Interfaces
{
    public interface IMultiConnection
    {
        int MaxConnections { get; set; }

        void Add();

        void Remove(IDrawingOperatorConnection connection);
    }
}
