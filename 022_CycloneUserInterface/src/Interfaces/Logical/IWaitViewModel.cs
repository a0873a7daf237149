namespace Cyclone.UserInterface.Interfaces.Logical;

using Common.Business.Interfaces.Configuration.Operation;
using Common.Services;

/// <summary>
/// Interface for providing a wait viewmodel.
/// </summary>
public interface IWaitViewModel : ILogicalViewModel
{
    /// <summary>
    /// Gets the prompt to be displayed to the user.
    /// </summary>
    string Prompt { get; }

    /// <summary>
    /// Gets or sets the selected action to be taken once the wait is complete.
    /// </summary>
    WaitAction SelectedAction { get; set; }

    /// <summary>
    /// Create a wait configuration based on the state of this viewmodel.
    /// </summary>
    /// <param name="id">The id to use for this new operation.</param>
    /// <param name="nextOperationId">The id of the next operation after this one, so it can be linked.</param>
    /// <returns>The newly created timer operation.</returns>
    IOperationConfiguration CreateConfiguration(int id, int nextOperationId);
}
