namespace Cyclone.UserInterface.Interfaces.Logical;

using Common.Business.Interfaces.Configuration.Operation;
using Cyclone.UserInterface.Interfaces.Operations;

/// <summary>
/// Interface for providing a view model that allows users to check a status to see if it is at a specified value.
/// </summary>
public interface IStatusActionViewModel : IOperationViewModel
{
    /// <summary>
    /// Create a Configuration based on the state of this viewmodel.
    /// </summary>
    /// <param name="id">The id to use for this new operation.</param>
    /// <param name="trueIndex">The index to use for this operation when it is true.</param>
    /// <param name="falseIndex">The index to use for this operation when it is false.</param>
    /// <returns>The newly created configuration.</returns>
    IOperationConfiguration CreateConfiguration(
        int id,
        int trueIndex,
        int falseIndex);
}
