namespace Cyclone.UserInterface.Interfaces.Logical;

using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Operations;

/// <summary>
/// Interface for providing a recover wizard viewmodel.
/// </summary>
public interface IRecoverWizardViewModel : ILogicalViewModel
{
    /// <summary>
    /// Gets the selected prompt.
    /// </summary>
    string SelectedPrompt { get; }

    /// <summary>
    /// Create a recover wizard view model configuration based on the state of this viewmodel.
    /// </summary>
    /// <param name="id">The id of this viewmodel.</param>
    /// <param name="nextOperationId">Id of the next operation this one should point to.</param>
    /// <returns>The newly created message display root view model.</returns>
    IOperationConfiguration CreateConfiguration(int id, int nextOperationId);
}
