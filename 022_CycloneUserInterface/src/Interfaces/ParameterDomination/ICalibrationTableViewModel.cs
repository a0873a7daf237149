namespace Cyclone.UserInterface.Interfaces.ParameterDomination;

/// <summary>
/// Interface for providing the table of calibrations.
/// </summary>
public interface ICalibrationTableViewModel
{
    /// <summary>
    /// Gets the Name of the table.
    /// </summary>
    string Name { get; }
}
