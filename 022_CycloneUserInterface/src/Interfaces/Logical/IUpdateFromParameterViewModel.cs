namespace Cyclone.UserInterface.Interfaces.Logical;

using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Factories;

/// <summary>
/// Interface For providing a Update From Parameter viewmodel.
/// </summary>
public interface IUpdateFromParameterViewModel : ILogicalViewModel
{
    /// <summary>
    /// Create a UpdateFromParameter configuration based on the state of this viewmodel.
    /// </summary>
    /// <param name="index">The id to use for this new operation.</param>
    /// <param name="nextIndex">The id of the next operation after this one, so it can be linked.</param>
    /// <returns>The newly created primitive root.</returns>
    IOperationConfiguration CreateConfiguration(int index, int nextIndex);

    /// <summary>
    /// Update all branches of this viewmodel to all have the same number of operations as the longest branch.
    /// </summary>
    void EnumerateBranch();
}
