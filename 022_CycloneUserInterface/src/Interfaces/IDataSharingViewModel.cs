using Cyclone.UserInterface.Interfaces.Operations;

namespace Cyclone.UserInterface.Interfaces;

/// <summary>
/// Determines whether a drawing meets the criteria filter (user-entered text)
/// </summary>
public interface IDataSharingViewModel
{
    /// <summary>
    /// Returns true when the drawing matches the text the user typed into the filter.
    /// </summary>
    bool PassFilters(IDrawingOperator draw);
}
