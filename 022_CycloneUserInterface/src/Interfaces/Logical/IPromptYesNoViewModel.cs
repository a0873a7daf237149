namespace Cyclone.UserInterface.Interfaces.Logical;

using System;
using Common.Business.Interfaces.Configuration.Operation;

/// <summary>
/// Interface for providing a logical viewmodel.
/// </summary>
public interface IPromptYesNoViewModel : ILogicalViewModel
{
    /// <summary>
    /// Gets the Selected prompt that was chosen.
    /// </summary>
    string SelectedPrompt { get; }

    /// <summary>
    /// Gets the title of this prompt.
    /// </summary>
    string Title { get; }

    /// <summary>
    /// Create a yes-no viewmodel based on the state of this viewmodel.
    /// </summary>
    /// <param name="id">The id to use for this operation.</param>
    /// <param name="yesOperationId">The id of the yes operation upon which we wait the duration.</param>
    /// <param name="noOperationId">The id of the no operation upon which we wait the duration.</param>
    /// <returns>The newly created primitive root.</returns>
    IOperationConfiguration CreateConfiguration(int id, int yesOperationId, int noOperationId);

    /// <summary>
    /// Gets the timeout interval for the service to wait for.
    /// </summary>
    TimeSpan Timeout { get; }
}
