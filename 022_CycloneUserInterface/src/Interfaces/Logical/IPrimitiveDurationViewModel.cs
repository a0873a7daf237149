namespace Cyclone.UserInterface.Interfaces.Logical;

using Common.Business.Interfaces.Configuration.Operation;

/// <summary>
/// Interface for providing Primitive Duration view model.
/// </summary>
public interface IPrimitiveDurationViewModel : ILogicalViewModel
{
    /// <summary>
    /// Create a Primitive Duration viewmodel based on the state of this viewmodel.
    /// </summary>
    /// <param name="id">The id to use for this operation.</param>
    /// <param name="yesOperationId">The id of the yes operation upon which we wait the duration.</param>
    /// <param name="noOperationId">The id of the no operation upon which we wait the duration.</param>
    /// <returns>The newly created primitive root.</returns>
    IOperationConfiguration CreateConfiguration(int id, int yesOperationId, int noOperationId);

    /// <summary>
    /// Update all branches of this viewmodel to all have the same number of operations as the longest branch.
    /// </summary>
    void EnumerateBranch();
}
