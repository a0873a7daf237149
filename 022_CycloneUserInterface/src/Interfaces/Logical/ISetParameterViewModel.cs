namespace Cyclone.UserInterface.Interfaces.Logical;

using Common.Business.Interfaces.Configuration.Operation;

/// <summary>
/// Interface for providing a set parameter viewmodel.
/// </summary>
public interface ISetParameterViewModel : ILogicalViewModel
{
    /// <summary>
    /// Create a Set Parameter configuration based on the state of this viewmodel.
    /// </summary>
    /// <param name="index">The id to use for this new operation.</param>
    /// <param name="nextIndex">The id of the next operation after this one, so it can be linked.</param>
    /// <returns>The newly created primitive root.</returns>
    IOperationConfiguration CreateConfiguration(int index, int nextIndex);
}
