namespace Cyclone.UserInterface.Interfaces.Models;

using System.Collections.Generic;
using Common.Business.Interfaces.Configuration.Operation;
using Cyclone.UserInterface.Interfaces.Factories;

/// <summary>
/// Interface for providing an operation sequence model.
/// </summary>
public interface IOperationSequenceModel
{
    /// <summary>
    /// Gets or sets a list of drawing operators that represent the sequence.
    /// </summary>
    IList<IDrawingOperator> Sequence { get; set; }

    /// <summary>
    /// Gets the sequence for this model.
    /// </summary>
    IOperationSequenceConfiguration OperationSequence { get; }

    /// <summary>
    /// Save the sequence into the database.
    /// </summary>
    /// <param name="name">The name of the sequence being saved.</param>
    /// <param name="description">The description of the sequence being saved.</param>
    /// <param name="inUse">Whether or not the sequence being saved should be used.</param>
    /// <param name="alert">The default alert of the sequence being saved.</param>
    /// <param name="retries">The default retries of the sequence being saved.</param>
    /// <param name="currentSequenceName">The current name of the sequence being saved.</param>
    /// <returns>An error message, if one occurs.</returns>
    string SaveSequence(string name, string description, bool inUse, uint alert, uint retries, string currentSequenceName);

    /// <summary>
    /// Add a drawing operator to the model.
    /// </summary>
    /// <param name="drawingOperator">The drawing operator to add to the model.</param>
    void Add(IDrawingOperator drawingOperator);

    /// <summary>
    /// Remove a drawing operator from the model.
    /// </summary>
    /// <param name="drawingOperator">The drawing operator to remove from the model.</param>
    void Remove(IDrawingOperator drawingOperator);

    /// <summary>
    /// Refresh the sequence error.
    /// </summary>
    void Refresh();

    /// <summary>
    /// Unselect all drawing operators in the sequence.
    /// </summary>
    /// <param name="connection">The connection to unselect.</param>
    void UnselectAll(IDrawingOperatorConnection connection);

    /// <summary>
    /// Iterate through each primitive in the sequence and check/configure the next configuration index.
    /// </summary>
    void EnumerateSequence();

    /// <summary>
    /// Test the safe deletion of a sequence.
    /// </summary>
    /// <returns>A string of all connections that refers to this sequence, if such cases exists.</returns>
    string TestSafeDelete();
}
