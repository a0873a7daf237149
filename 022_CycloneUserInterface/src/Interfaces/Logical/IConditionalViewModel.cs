namespace Cyclone.UserInterface.Interfaces.Logical;

using Common.Business.Interfaces.Configuration.Operation;

/// <summary>
/// Interface for providing a conditional viewmodel.
/// </summary>
public interface IConditionalViewModel : ILogicalViewModel
{
    /// <summary>
    /// Gets or sets the prompt to display when we ask the user the condition.
    /// </summary>
    string Prompt { get; set; }

    /// <summary>
    /// Gets the title of this condition to be displayed in the timeline.
    /// </summary>
    string Title { get; }

    /// <summary>
    /// Gets or sets the tooltip to be displayed in the timeline.
    /// </summary>
    string Tooltip { get; set; }

    /// <summary>
    /// Create a conditional operation configuration based on the state of this viewmodel.
    /// </summary>
    /// <param name="id">The id to use for this conditional operation.</param>
    /// <param name="okOperationId">The id to use for this operation when the condition is true.</param>
    /// <param name="notOkOperationId">The id to use for this operation when the condition is false.</param>
    /// <returns>The newly created condition.</returns>
    IOperationConfiguration CreateConfiguration(int id, int okOperationId, int notOkOperationId);
}
