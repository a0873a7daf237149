namespace Cyclone.UserInterface.Interfaces.Logical;

using Common.Business.Interfaces.Configuration.Operation;

/// <summary>
/// Interface for providing a select channel viewmodel.
/// </summary>
public interface ISelectChannelsViewModel
{
    /// <summary>
    /// Gets the prompt to be displayed when asking the user to select the channels.
    /// </summary>
    string Prompt { get; }

    /// <summary>
    /// Gets a value indicating whether channel only can be selected at a time.
    /// </summary>
    bool SelectSingle { get; }

    /// <summary>
    /// Create a select channel operation configuration based on the state of this viewmodel.
    /// </summary>
    /// <param name="id">The id of this viewmodel.</param>
    /// <param name="nextOperationId">Id of the next operation this one should point to.</param>
    /// <returns>The newly created message display root view model.</returns>
    IOperationConfiguration CreateConfiguration(int id, int nextOperationId);
}
