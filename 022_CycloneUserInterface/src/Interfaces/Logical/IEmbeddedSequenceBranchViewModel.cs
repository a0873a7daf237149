namespace Cyclone.UserInterface.Interfaces.Logical;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Operations;
using Cyclone.UserInterface.ViewModels.Logical;

/// <summary>
/// Interface For providing an Embedded Sequence Branch viewmodel.
/// </summary>
public interface IEmbeddedSequenceBranchViewModel: IEmbeddedSequenceBranch
{
    /// <summary>
    /// Gets the collection of embedded sequence branch.
    /// </summary>
    ObservableCollection<SequenceInterval> SequenceIntervals { get; }

    /// <summary>
    /// Create a configuration based on the state of this viewmodel.
    /// </summary>
    /// <param name="id">The id to use for this new operation.</param>
    /// <param name="nextOperationId">The id of the next operation after this one, so it can be linked.</param>
    /// <returns>The newly created configuration.</returns>
    IOperationConfiguration CreateConfiguration(int id, int nextOperationId);

    /// <summary>
    /// Create a configuration for embedded sequence branch based on the state of this viewmodel.
    /// </summary>
    /// <param name="id">The id to use for this new operation.</param>
    /// <param name="sequences">The names to use to label the branch create time based on sequence interval.</param>
    /// <returns>The newly created configuration.</returns>
    IOperationConfiguration CreateConfiguration(int id, IList<Tuple<string, int, int>> sequences);

    /// <summary>
    /// Adds an embedded sequence interval branch with the specified label.
    /// </summary>
    /// <param name="label">The label to use for the embedded sequence interval branch.</param>
    void Add(string label);

    /// <summary>
    /// Deletes an embedded sequence branch branch with the specified label.
    /// </summary>
    /// <param name="label">The label to use for the embedded sequence interval branch.</param>
    void Delete(string label);

    /// <summary>
    /// Updates an embedded sequence branch interval to the specified label.
    /// </summary>
    /// <param name="newInterval">The timespan to used the Sequence interval branch.</param>
    void UpdateInterval(TimeSpan newInterval);
}
