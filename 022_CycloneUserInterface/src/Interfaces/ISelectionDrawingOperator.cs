/*
 * Marks a drawing operator that holds a settable IMultiConnection for managing several
 * connections.
 */
namespace Cyclone.UserInterface.Interfaces
{
    public interface ISelectionDrawingOperator
    {
        IMultiConnection MultiConnection { get; set; }
    }
}
