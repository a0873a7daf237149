namespace Cyclone.UserInterface.Interfaces.Logical;

using Common.Business;
using Common.Business.Interfaces.Operations;

/// <summary>
/// Interface for providing a Change state in job controller.
/// </summary>
public interface IStatusChangeViewModel : ILogicalViewModel
{
    /// <summary>
    /// Create a Change state in job controller based on the state of this viewmodel.
    /// </summary>
    /// <param name="id">The id to use for this operation.</param>
    /// <param name="nextOperationId">The id of the next operation after this one, so it can be linked.</param>
    /// <param name="newStatus">The new status to change activity to.</param>
    /// <returns>The newly created change state in job controller.</returns>
    IOperation CreateStatusChange(int id, int nextOperationId, OperationStatus newStatus);
}
