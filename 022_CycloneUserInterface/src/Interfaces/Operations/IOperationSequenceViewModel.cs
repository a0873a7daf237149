namespace Cyclone.UserInterface.Interfaces.Operations;

using System.Collections.Generic;
using System.Windows;
using Common.Business;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Operations;
using Cyclone.UserInterface.Interfaces.Factories;

/// <summary>
/// Interface for providing an operation sequence viewmodel.
/// </summary>
public interface IOperationSequenceViewModel : IOperationViewModel
{
    /// <summary>
    /// Gets the type of sequence this is.
    /// </summary>
    OperationSequenceType SequenceType { get; }

    /// <summary>
    /// Gets the name of this sequence.
    /// </summary>
    string Name { get; }

    /// <summary>
    /// Gets the description of this sequence.
    /// </summary>
    string Description { get; }

    /// <summary>
    /// Gets or sets a value indicating whether to use this sequence.
    /// </summary>
    bool InUse { get; set; }

    /// <summary>
    /// Gets the primitives to exclude from the primitive list.
    /// </summary>
    IEnumerable<OperationPrimitive> ExcludedPrimitives { get; }

    /// <summary>
    /// Gets the drawing operator that represents this sequence.
    /// </summary>
    IDrawingOperator SequenceDrawingOperator { get; }

    /// <summary>
    /// Gets the operation sequence configuration.
    /// </summary>
    IOperationSequenceConfiguration OperationSequenceConfiguration { get; }

    /// <summary>
    /// Gets the list of operation viewmodels.
    /// </summary>
    IList<IOperationViewModel> OperationViewModels { get; }

    /// <summary>
    /// Add an IDrawingOperator for the given primitive and configuration.
    /// </summary>
    /// <param name="type">The type of primitive to add.</param>
    /// <param name="config">The configuration of this primitive.</param>
    /// <returns>The IDrawingOperator that was created.</returns>
    IDrawingOperator AddDrawingOperator(OperationPrimitive type, IOperationConfiguration config = null);

    /// <summary>
    /// Add an OperationViewModel with the given OperationPrimitive.
    /// </summary>
    /// <param name="type">The OperationPrimitive to use to construct the viewmodel.</param>
    /// <param name="configuration">The configuration to use to construct the view model from.</param>
    /// <returns>The drawing operator.</returns>
    IDrawingOperator AddLogical(OperationPrimitive type, IOperationConfiguration configuration = null);

    /// <summary>
    /// Initialize the viewmodel.
    /// </summary>
    void Initialize();

    /// <summary>
    /// Draw the sequence on the screen.
    /// </summary>
    void Draw();

    /// <summary>
    /// Undraw the sequence from the screen.
    /// </summary>
    void Undraw();

    /// <summary>
    /// Save this sequence.
    /// </summary>
    /// <param name="currentSequenceName">The current Name of this sequence.</param>
    /// <returns>An error message, if one occurs.</returns>
    string SaveSequence(string currentSequenceName);

    /// <summary>
    /// Delete a control from the viewmodel.
    /// </summary>
    /// <param name="control">The control to delete.</param>
    void Delete(UIElement control);

    /// <summary>
    /// Process the provided selection, changing the back color or selected property as needed.
    /// </summary>
    /// <param name="selection">The currently selected control.</param>
    void ProcessSelection(UIElement selection);

    /// <summary>
    /// Update the name of the sequence.
    /// </summary>
    /// <param name="newName">The new name to use for the sequence.</param>
    void UpdateName(string newName);

    /// <summary>
    /// Force the sequence to save.
    /// </summary>
    void SaveOperations();

    /// <summary>
    /// Test the safe deletion of an operation sequence.
    /// </summary>
    /// <returns>A string of all links and nodes that refers to this sequence, if such cases exists.</returns>
    string TestSafeDelete();
}
