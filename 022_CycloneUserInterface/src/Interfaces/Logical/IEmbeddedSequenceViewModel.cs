namespace Cyclone.UserInterface.Interfaces.Logical;

using System.Collections.Generic;
using Common.Business.Interfaces.Configuration.Operation;
using Cyclone.UserInterface.Interfaces.Operations;

/// <summary>
/// Interface for providing a embedded sequence viewmodel.
/// </summary>
public interface IEmbeddedSequenceViewModel : IOperationViewModel
{
    /// <summary>
    /// Create a configuration based on the state of this viewmodel.
    /// </summary>
    /// <param name="id">The id to use for this new operation.</param>
    /// <param name="nextOperationId">The id of the next operation after this one, so it can be linked.</param>
    /// <returns>The newly created configuration.</returns>
    IOperationConfiguration CreateConfiguration(int id, int nextOperationId);

    /// <summary>
    /// Gets the sequences selectable to this viewmodel.
    /// </summary>
    IList<string> Sequences { get; }
}
