namespace Cyclone.UserInterface.Interfaces.Primitives;

using Common.Business.Interfaces.Configuration.Operation;
using Cyclone.UserInterface.Interfaces.Operations;

/// <summary>
/// Interface for providing a cancel filling timeout viewmodel. This viewmodel is for case of whenever Csm is power down or unplug.
/// </summary>
public interface ICancelOnFillingTimeoutViewModel : IOperationViewModel
{
    /// <summary>
    /// Creates a cancel on filling timeout operation configuration based on the state of this viewmodel.
    /// </summary>
    /// <param name="id">The id of this operation.</param>
    /// <param name="nextId">The id of the next operation after this one, so it can be linked.</param>
    /// <returns>The newly created operation configuration.</returns>
    IOperationConfiguration CreateConfiguration(int id, int nextId);
}
