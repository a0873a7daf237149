namespace Cyclone.UserInterface.Interfaces.ParameterDomination;

using System.ComponentModel;
using Common.Services.Interfaces;

/// <summary>
/// Interface for providing a tool that lists the waveform mapping and lets the user modify them.
/// </summary>
public interface IWaveformDataViewModel : IWaveformData, INotifyPropertyChanged
{
    /// <summary>
    /// Gets the waveform data to modify.
    /// </summary>
    IWaveformData WaveformData { get; }

    /// <summary>
    /// Gets a value indicating whether there are changes to this viewmodel that have not yet been saved.
    /// </summary>
    bool HasChanges { get; }

    /// <summary>
    /// Save the data in this viewmodel.
    /// </summary>
    void Save();

    /// <summary>
    /// Cancel any changes.
    /// </summary>
    void Cancel();
}
