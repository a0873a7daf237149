namespace Cyclone.UserInterface.Interfaces.Operations;

using System;
using System.ComponentModel;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Operations;

/// <summary>
/// Interface for providing an operation viewmodel.
/// </summary>
public interface IOperationViewModel : INotifyPropertyChanged, IDisposable
{
    /// <summary>
    /// Gets or sets the operation primitive that this viewmodel controls.
    /// </summary>
    OperationPrimitive Operation { get; set; }

    /// <summary>
    /// Gets the operation configuration.
    /// </summary>
    IOperationConfiguration Configuration { get; }

    /// <summary>
    /// Gets or sets the alias of the primitive.
    /// </summary>
    string Alias { get; set; }

    /// <summary>
    /// Gets a value indicating whether the user has made changes to the settings of this operation.
    /// </summary>
    bool HasChanges { get; }

    /// <summary>
    /// Cancel any changes on this operation viewmodel.
    /// </summary>
    public void Cancel();

    /// <summary>
    /// Initialize data needed for the viewmodel.
    /// </summary>
    void InitializeData();

    /// <summary>
    /// Gets a value indicating whether the viewmodel is Dirty due to requiring change input.
    /// </summary>
    bool IsDirty { get; }
}
