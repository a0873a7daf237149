namespace Cyclone.UserInterface.Interfaces.Logical;

using Common.Business.Interfaces.Configuration.Operation;
using Cyclone.UserInterface.Interfaces.Operations;

/// <summary>
/// Interface for providing a repeat viewmodel.
/// </summary>
public interface IRepeatViewModel : IOperationViewModel
{
    /// <summary>
    /// Gets or sets the number of repeats.
    /// </summary>
    int NumRepeats { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether this operation should update progress.
    /// </summary>
    bool IsUpdateProgress { get; set; }

    /// <summary>
    /// Gets the repeat count text shown on the drawing.
    /// </summary>
    string RepeatStringToDisplay { get; }

    /// <summary>
    /// Creates a configuration based on the state of this viewmodel.
    /// </summary>
    /// <param name="id">The id to use for this new operation.</param>
    /// <param name="nextOperationId">The id of the next operation after this one, so it can be linked.</param>
    /// <param name="repeatOperationId">The id of the operation to use for the repeat.</param>
    /// <param name="numRepeats">The number of repeats.</param>
    /// <param name="isUpdateProgress">Whether this operation should update progress.</param>
    /// <returns>The newly created configuration.</returns>
    IOperationConfiguration CreateConfiguration(int id, int nextOperationId, int repeatOperationId, int numRepeats, bool isUpdateProgress);
}
