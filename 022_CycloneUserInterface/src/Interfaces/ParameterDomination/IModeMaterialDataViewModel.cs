namespace Cyclone.UserInterface.Interfaces.ParameterDomination;

using System.ComponentModel;
using Common.Services.Interfaces;

/// <summary>
/// Interface for providing a tool that lists the material mapping and lets the user modify them.
/// </summary>
public interface IModeMaterialDataViewModel : IModeMaterialData, IModeMaterialDataOnly, INotifyPropertyChanged
{
    /// <summary>
    /// Gets the mode material data to modify.
    /// </summary>
    IModeMaterialData ModeMaterialData { get; }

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
