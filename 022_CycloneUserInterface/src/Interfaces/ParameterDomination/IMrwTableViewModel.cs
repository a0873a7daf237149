namespace Cyclone.UserInterface.Interfaces.ParameterDomination;

/// <summary>
/// Interface for providing the table of MRW settings.
/// </summary>
public interface IMrwTableViewModel
{
    /// <summary>
    /// Gets the Name of the table.
    /// </summary>
    string Name { get; }
}
