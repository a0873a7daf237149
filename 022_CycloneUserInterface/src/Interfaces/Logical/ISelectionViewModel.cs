namespace Cyclone.UserInterface.Interfaces.Logical;

using System.Collections.Generic;
using System.Collections.ObjectModel;
using Common.Business.Interfaces.Configuration.Operation;
using Cyclone.UserInterface.Interfaces.Operations;

/// <summary>
/// Interface for providing a conditional n way selection viewmodel.
/// </summary>
public interface ISelectionViewModel : IOperationViewModel
{
    /// <summary>
    /// Gets or sets the choices.
    /// </summary>
    ObservableCollection<string> Labels { get; set; }

    /// <summary>
    /// Create a select one configuration based on the state of this viewmodel.
    /// </summary>
    /// <param name="id">The id to use for this new operation.</param>
    /// <param name="nextOperationId">The id of the next operation after this one, so it can be linked.</param>
    /// <returns>The newly created configuration.</returns>
    IOperationConfiguration CreateConfiguration(int id, int nextOperationId);

    /// <summary>
    /// Create a Switch configuration based on the state of this viewmodel.
    /// </summary>
    /// <param name="id">The id to use for this new operation.</param>
    /// <param name="labels">The labels to use to create the choices.</param>
    /// <returns>The newly created configuration.</returns>
    IOperationConfiguration CreateConfiguration(int id, IList<KeyValuePair<string, int>> labels);

    /// <summary>
    /// Adds a choice with the specified label.
    /// </summary>
    /// <param name="label">The label to use for the choice.</param>
    void Add(string label);

    /// <summary>
    /// Deletes a choice with the specified label.
    /// </summary>
    /// <param name="label">The label to use for the choice.</param>
    void Delete(string label);
}
