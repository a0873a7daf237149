namespace Cyclone.UserInterface.Interfaces.Logical;

using Common.Business.Interfaces.Configuration.Operation;

/// <summary>
/// Interface for providing a save status to parameter viewmodel.
/// </summary>
public interface ISaveStatusToParameterViewModel : ILogicalViewModel
{
    /// <summary>
    /// Create a SaveStatusToParameter configuration based on the state of this viewmodel.
    /// </summary>
    /// <param name="index">The id to use for this new operation.</param>
    /// <param name="nextIndex">The id of the next operation after this one, so it can be linked.</param>
    /// <returns>The newly created primitive root.</returns>
    IOperationConfiguration CreateConfiguration(int index, int nextIndex);
}
