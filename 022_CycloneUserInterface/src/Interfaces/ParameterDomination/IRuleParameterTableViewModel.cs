namespace Cyclone.UserInterface.Interfaces.ParameterDomination;

/// <summary>
/// Interface for providing the table of rule parameters.
/// </summary>
public interface IRuleParameterTableViewModel
{
    /// <summary>
    /// Gets the Name of the table.
    /// </summary>
    string Name { get; }
}
