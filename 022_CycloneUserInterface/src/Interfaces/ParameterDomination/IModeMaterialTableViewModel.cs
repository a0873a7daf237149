namespace Cyclone.UserInterface.Interfaces.ParameterDomination;

/// <summary>
/// Interface for providing a list of mode material mappings.
/// </summary>
public interface IModeMaterialTableViewModel
{
    /// <summary>
    /// Gets the Name of the ModeMaterialTable.
    /// </summary>
    string Name { get; }
}
