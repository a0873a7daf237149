namespace Cyclone.UserInterface.Interfaces.ParameterDomination;

using System.ComponentModel;
using Common.DataAccess.Entities;

/// <summary>
/// Interface for providing a tool that lists the Error Recovery mapping and lets the user modify them.
/// </summary>
public interface IErrorRecoveryDataViewModel : INotifyPropertyChanged
{
    /// <summary>
    /// Gets the ErrorRecovery data to modify.
    /// </summary>
    ErrorInStateRecovery ErrorRecoveryData { get; }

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
