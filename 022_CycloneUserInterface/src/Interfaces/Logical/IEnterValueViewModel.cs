namespace Cyclone.UserInterface.Interfaces.Logical;

using Common.Business.Interfaces.Configuration.Operation;

/// <summary>
/// Interface for providing a viewmodel that allows users to choose a set of validated conditional enter value.
/// </summary>
public interface IEnterValueViewModel : ILogicalViewModel
{
    /// <summary>
    /// Create an enter value configuration based on the state of this viewmodel.
    /// </summary>
    /// <param name="id">The id of this operation.</param>
    /// <param name="nextOperationId">The id of the next operation after this one, so it can be linked.</param>
    /// <returns>The newly created enter value configuration.</returns>
    IOperationConfiguration CreateConfiguration(int id, int nextOperationId);

    /// <summary>
    /// Update all branches of this viewmodel to all have the same number of operations as the longest branch.
    /// </summary>
    void EnumerateBranch();
}
