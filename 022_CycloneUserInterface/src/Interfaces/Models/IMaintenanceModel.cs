namespace Cyclone.UserInterface.Interfaces.Models;

using System.Collections.Generic;
using Common.Business;
using Cyclone.UserInterface.Interfaces.Operations;

/// <summary>
/// Interface for providing a maintenance model.
/// </summary>
public interface IMaintenanceModel
{
    /// <summary>
    /// Gets or sets the list of all maintenance sequences.
    /// </summary>
    IList<IOperationSequenceViewModel> MaintenanceSequences { get; set; }

    /// <summary>
    /// Gets the first sequence.
    /// </summary>
    IOperationSequenceViewModel First { get; }

    /// <summary>
    /// Gets the last sequence.
    /// </summary>
    IOperationSequenceViewModel Last { get; }

    /// <summary>
    /// Initialize the model to prepare it for use.
    /// </summary>
    /// <param name="dragCanvas">The drag canvas to use for the maintenance sequence editor.</param>
    void Initialize(IDragCanvas dragCanvas);

    /// <summary>
    /// Add a sequence with the specified sequence type to the list of sequences.
    /// </summary>
    /// <param name="sequenceType">The sequence type to add.</param>
    void AddSequence(OperationSequenceType sequenceType);

    /// <summary>
    /// Save a sequence.
    /// </summary>
    /// <param name="name">The name of the sequence to save.</param>
    /// <returns>An error message, if one occurs.</returns>
    string SaveSequence(string name);

    /// <summary>
    /// Delete a sequence.
    /// </summary>
    /// <param name="operationSequenceViewModel">The view model containing the control of a sequence.</param>
    /// <returns>An error message, if one occurs.</returns>
    string DeleteSequence(IOperationSequenceViewModel operationSequenceViewModel);

    /// <summary>
    /// Create a clone of a sequence.
    /// </summary>
    /// <param name="operationSequenceViewModel">The view model containing the control of a sequence.</param>
    /// <returns>An error message, if one occurs.</returns>
    string CloneSequence(IOperationSequenceViewModel operationSequenceViewModel);

    /// <summary>
    /// Test the referential integrity of all sequences.
    /// </summary>
    /// <returns>A string of all referential integrity issues found, if any.</returns>
    string CheckAllSequencesReferentialIntegrity();
}
