namespace Cyclone.UserInterface.Interfaces.ParameterDomination;

/// <summary>
/// Interface for providing a list of Error Recovery Mapping.
/// </summary>
public interface IErrorRecoveryTableViewModel
{
    /// <summary>
    /// Gets the Name of the Error Recovery Table.
    /// </summary>
    string Name { get; }
}
