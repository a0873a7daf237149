namespace Cyclone.UserInterface.Interfaces.Logical;

using System;
using Common.Business;
using Common.Business.Interfaces.Configuration.Operation;

/// <summary>
/// Interface for providing a prompt to continue viewmodel.
/// </summary>
public interface IPromptToContinueViewModel : ILogicalViewModel
{
    /// <summary>
    /// Gets the Selected prompt that was chosen.
    /// </summary>
    string SelectedPrompt { get; }

    /// <summary>
    /// Gets a value indicating whether or not to retrieve the display data from the db.
    /// </summary>
    bool ReadDisplayDataFromDb { get; }

    /// <summary>
    /// Gets a value indicating whether or not to generate arguments dynamically.
    /// </summary>
    bool GenerateDynamicArguments { get; }

    /// <summary>
    /// Create a prompt to continue viewmodel based on the state of this viewmodel.
    /// </summary>
    /// <param name="id">The id to use for this operation.</param>
    /// <param name="nextOperationId">The id of the next operation after this one, so it can be linked.</param>
    /// <returns>The newly created primitive root.</returns>
    IOperationConfiguration CreateConfiguration(int id, int nextOperationId);

    /// <summary>
    /// Gets the blocking type of prompt to continue pause.
    /// </summary>
    PromptToContinueBlockingType PromptToContinueBlockingType { get; }

    /// <summary>
    /// Gets the timeout interval for the service to wait for.
    /// </summary>
    TimeSpan Timeout { get; }
}
