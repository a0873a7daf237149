namespace Cyclone.UserInterface.Interfaces.Primitives;

using Common.Business.Interfaces.Configuration.Operation;
using Cyclone.UserInterface.Interfaces.Operations;

/// <summary>
/// Interface for providing a Database Migration viewmodel.
/// </summary>
public interface IDatabaseMigrationViewModel : IOperationViewModel
{
    /// <summary>
    /// Creates a database migration operation configuration based on the state of this viewmodel.
    /// </summary>
    /// <param name="id">The id of this operation.</param>
    /// <param name="nextId">The id of the next operation after this one, so it can be linked.</param>
    /// <returns>The newly created operation configuration.</returns>
    IOperationConfiguration CreateConfiguration(int id, int nextId);
}
