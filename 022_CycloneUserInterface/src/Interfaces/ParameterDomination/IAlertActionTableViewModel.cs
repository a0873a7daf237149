namespace Cyclone.UserInterface.Interfaces.ParameterDomination;

/// <summary>
/// Interface for providing the table of alert actions.
/// </summary>
public interface IAlertActionTableViewModel
{
    /// <summary>
    /// Gets the Name of the table.
    /// </summary>
    string Name { get; }
}
