namespace Cyclone.UserInterface.Interfaces.Logical;

using Common.Business.Interfaces.Configuration.Operation;

/// <summary>
/// Interface for providing a exit loop viewmodel.
/// </summary>
public interface IExitLoopViewModel : ILogicalViewModel
{
    /// <summary>
    /// Create a exit loop configuration based on the state of this viewmodel.
    /// </summary>
    /// <param name="id">The id to use for this new operation.</param>
    /// <param name="yesOperationId">The id of the yes operation upon which we create the exit loop.</param>
    /// <param name="noOperationId">The id of the no operation upon which we create the exit loop.</param>
    /// <returns>The newly created configuration.</returns>
    IOperationConfiguration CreateConfiguration(int id, int yesOperationId, int noOperationId);
}
