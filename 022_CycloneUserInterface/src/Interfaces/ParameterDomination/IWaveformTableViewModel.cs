namespace Cyclone.UserInterface.Interfaces.ParameterDomination;

/// <summary>
/// Interface for providing the table of waveforms.
/// </summary>
public interface IWaveformTableViewModel
{
    /// <summary>
    /// Gets the Name of the table.
    /// </summary>
    string Name { get; }
}
