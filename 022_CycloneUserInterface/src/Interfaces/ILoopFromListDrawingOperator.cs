/*
 * Marks a drawing operator that owns a settable IMultiConnection for managing several connections.
 */
namespace Cyclone.UserInterface.Interfaces
{
    public interface ILoopFromListDrawingOperator
    {
        IMultiConnection MultiConnection { get; set; }
    }
}
