/*
 * Turns the operators drawn on a canvas into an ordered list of operation configurations and
 * validates the result. `SaveSequence` runs a local error check, then clears old indexes and walks
 * the operator graph depth-first from the root `Sequence[0]`, giving each operator an index. Each
 * operator's view model builds a configuration from its own index and the indexes of its
 * successors, and a post-pass fills in selection and loop labels that were unresolved during the
 * walk. The factory then builds the sequence configuration, which is checked for validity,
 * data-sharing sources and embedded-sequence references against the adapter's active sequences.
 * Rename and delete are refused while another active sequence embeds this sequence by name.
 */
namespace Cyclone.UserInterface.Models;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;

using Controls.DrawingOperations;
using Common.Business;
using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Operations;
using Common.CommandClient;
using Common.CommandClient.Interfaces;
using Interfaces;
using Interfaces.Logical;
using Interfaces.Models;
using Interfaces.Operations;
using Interfaces.Primitives;
using ViewModels;
using ViewModels.Logical;

/// <summary>
/// Defines a Operation Sequence Model
/// </summary>
public abstract class OperationSequenceModel : IOperationSequenceModel
{
    /// <summary>
    /// Index most recently given out during a walk; since indexes rise in visit order, it is also
    /// the highest so far, so each sibling branch is numbered after everything its earlier siblings
    /// reached.
    /// </summary>
    private int _lastIndex;

    /// <summary>
    /// Holds an IOperationConfigurationFactory instance
    /// </summary>
    protected readonly IOperationConfigurationFactory OperationConfigurationFactory;

    /// <summary>
    /// Holds an IMaintenanceSequencesAdapter instance
    /// </summary>
    protected readonly IMaintenanceSequencesAdapter MaintenanceSequencesAdapter;

    /// <summary>
    /// Holds the guid of the sequence
    /// </summary>
    protected readonly Guid Guid;
    /// <summary>
    /// Passed unchanged to the factory when `SaveSequence` builds the sequence configuration.
    /// </summary>
    private readonly OperationSequenceType _sequenceType;

    /// <summary>
    /// Gets the OperationSequenceList
    /// </summary>
    protected IList<IOperationConfiguration> OperationSequenceList;

    /// <summary>
    /// The name of the model
    /// </summary>
    protected string Name;

    /// <summary>
    /// Initializes a new instance of the <see cref="OperationSequenceModel" /> type
    /// </summary>
    /// <param name="operationConfigurationFactory">The IOperationConfigurationFactory instance</param>
    /// <param name="maintenanceSequencesAdapter">The IMaintenanceSequencesAdapter instance</param>
    /// <param name="sequenceType">The OperationSequenceType</param>
    /// <param name="guid">The guid</param>
    protected OperationSequenceModel(IOperationConfigurationFactory operationConfigurationFactory,
        IMaintenanceSequencesAdapter maintenanceSequencesAdapter, OperationSequenceType sequenceType, Guid guid)
    {
        OperationConfigurationFactory = operationConfigurationFactory;
        MaintenanceSequencesAdapter = maintenanceSequencesAdapter;
        _sequenceType = sequenceType;
        Guid = guid;
        // `Add` appends, so the first operator added becomes `Sequence[0]`, which every walk
        // treats as the root whose first connection leads to the first real operation.
        Sequence = new List<IDrawingOperator>();
        OperationSequenceList = new List<IOperationConfiguration>();
    }

    /// <summary>
    /// Gets or sets a Sequence
    /// </summary>
    public IList<IDrawingOperator> Sequence { get; set; }

    /// <summary>
    /// Gets the IOperationSequenceConfiguration instance
    /// </summary>
    public IOperationSequenceConfiguration OperationSequence { get; protected set; }

    /// <summary>
    /// Saves the Sequences
    /// </summary>
    /// <param name="name">The name</param>
    /// <param name="description">The description</param>
    /// <param name="inUse">Whether the sequence is in use</param>
    /// <param name="alert">The number of alert loops</param>
    /// <param name="retries">The number of retry loops</param>
    /// <param name="currentSequenceName">The name of the current sequence</param>
    /// <returns>A collection of errors, or empty string</returns>
    public string SaveSequence(string name, string description, bool inUse, uint alert, uint retries,
        string currentSequenceName)
    {
        // Set before parsing because `ParseSequence` copies `Name` into print-job view models.
        Name = name;
        // Local problems such as an unconnected root or duplicate aliases end the save before any
        // index or configuration is touched.
        var status = ErrorTest();
        if (status != string.Empty) return status;

        // Clears the list and marks every operator unvisited (-1); without this, old indexes would
        // make `ParseSequence` stop at once.
        ResetSequence();
        // With only the root present, nothing is parsed and the sequence has no operations, which
        // the in-use check below rejects when `inUse` is true.
        if (Sequence.Count > 1)
        {
            // The root itself keeps index -1; numbering starts at 1 on the operator it points to.
            // `ErrorTest` has already returned if this destination is null.
            var child = Sequence[0].Connections[0]?.Destination.Origin;
            ParseSequence(child, 1);

            // Runs after the whole walk, since selection and loop labels can point at operators
            // that were parsed later than the operator holding them.
            PostParseProcess();
        }

        //If the name changed, search the existing sequences to make sure it isn't being referenced in an EmbeddedSequence
        var existingSequence = MaintenanceSequencesAdapter.ActiveSequences.FirstOrDefault(i => i.Guid == Guid);
        // Matched by `Guid`, not by name, so a sequence that is not yet among the active ones
        // skips the rename check.
        if (existingSequence != null)
        {
            if (existingSequence.Name != name)
            {
                var result = CheckSequenceNameReferences(existingSequence.Name, name);
                if (result != string.Empty)
                {
                    return result;
                }
            }
        }

        // `ParseSequence` appends configurations after their successors (post-order), so the list
        // is sorted by `Index` to restore walk order, e.g. appended 3,2,1 becomes 1,2,3.
        OperationSequence = OperationConfigurationFactory.CreateSequenceConfiguration(name, Guid, description,
            inUse, alert, retries, OperationSequenceList.OrderBy(i => i.Index).ToList(), _sequenceType);

        // `OperationSequence` is assigned above even when this or any later check returns an
        // error.
        if (OperationSequence.IsValid == false)
        {
            return "Operation sequence '" + name + "' not valid!";
        }

        // An empty sequence may be saved only while it is inactive.
        if (OperationSequence.OperationConfigurations.Count == 0 && inUse)
        {
            return "Operation sequence '" + name + "' cannot be set active if it contains no operations!";
        }

        var invalidConnection =
            OperationSequence.OperationConfigurations.FirstOrDefault(i => i.IsValid == false);
        if (invalidConnection != null)
        {
            return $"Primitive '{invalidConnection.Primitive}' in sequence '{name}' has invalid settings";
        }

        // Data-sharing sources are checked only when the saved name equals `currentSequenceName`.
        if (string.Equals(name, currentSequenceName))
        {
            status = DataSharingTests();
            if (status != string.Empty)
                return status;
        }

        // A non-empty result lists every embedded-sequence problem, one per line.
        status = TestReferentialIntegity(OperationSequence);
        return status != string.Empty? status : string.Empty;
    }

    /// <summary>
    /// Adds the supplied drawing operator
    /// </summary>
    /// <param name="drawingOperator">The IDrawingOperator instance</param>
    public void Add(IDrawingOperator drawingOperator)
    {
        Sequence.Add(drawingOperator);
    }

    /// <summary>
    /// Removes the supplied drawing operator
    /// </summary>
    /// <param name="drawingOperator">The IDrawingOperator instance</param>
    public void Remove(IDrawingOperator drawingOperator)
    {
        Sequence.Remove(drawingOperator);
    }

    /// <summary>
    /// Refreshes the operation sequence
    /// </summary>
    public void Refresh()
    {
        // Operators missing from their canvas's selection list lose focus, and every operator
        // redraws its connections, selected or not.
        foreach (var drawingOperator in Sequence)
        {
            if (drawingOperator.DragCanvas.SelectionList.Contains(drawingOperator as UIElement) == false)
                drawingOperator.Unfocus();
            drawingOperator.RedrawConnections();
        }
    }

    /// <summary>
    /// Unselect all operators
    /// </summary>
    /// <param name="connectionToIgnore">The IDrawingOperatorConnection instance</param>
    public void UnselectAll(IDrawingOperatorConnection connectionToIgnore)
    {
        // Each operator is given the same connection, which it is to skip when clearing connection
        // selection.
        foreach (var drawingOperator in Sequence)
        {
            drawingOperator.UnselectConnections(connectionToIgnore);
        }
    }

    /// <summary>
    /// Put things in the right order and set the indexes
    /// </summary>
    public void EnumerateSequence()
    {
        // Same numbering walk as `SaveSequence`, but without validation or label post-processing.
        // The list it fills in through `ParseSequence` is left in post-order, not sorted by index.
        ResetSequence();

        if (Sequence.Count <= 1) return;

        // Unlike `SaveSequence`, a root with no destination just returns, leaving every operator
        // at -1.
        var child = Sequence[0].Connections[0]?.Destination?.Origin;
        if (child == null) return;

        ParseSequence(child, 1);
    }

    /// <summary>
    /// Tests whether a sequence can be deleted
    /// </summary>
    /// <returns>An error message whether the sequence can be safely deleted</returns>
    public string TestSafeDelete()
    {
        return CanDelete();
    }

    /// <summary>
    /// Checks for errors
    /// </summary>
    /// <returns>Error message</returns>
    protected string ErrorTest()
    {
        // Assumes the root has at least one connection; a null destination means the root arrow
        // points at nothing.
        if (Sequence.Count > 1 && Sequence[0].Connections[0].Destination == null)
        {
            return "Sequence root not connected to operation";
        }

        var sequenceOperations = Sequence.Select(i => i.OperationViewModel).ToList();
        // A self-join on `Alias`, keeping pairs of different objects. Example: aliases A, B, A
        // give pairs (A1,A2) and (A2,A1), so the message names A.
        var duplicateAliasOperations = sequenceOperations.Join(sequenceOperations, c => c.Alias, c2 => c2.Alias, (c, c2) => new {c, c2})
            .Where(a => !ReferenceEquals(a.c, a.c2))
            .Select(a => a.c)
            .ToList();

        if (duplicateAliasOperations.Any())
        {
            return "Sequence contains duplicate alias name: " + duplicateAliasOperations.First().Alias;
        }
        
        return string.Empty;
    }

    /// <summary>
    /// Recursive method to parse the sequence into a list
    /// </summary>
    /// <param name="child">The child IDrawingOperator instance</param>
    /// <param name="index">The current index</param>
    /// <returns>The index</returns>
    protected int ParseSequence(IDrawingOperator child, int index)
    {
        // Collects the index of each active connection's target, in connection order; the
        // type-specific branches below read successors from it by position.
        List<int> indicies = new List<int>();
        // An operator already holding an index has been visited, so its existing index is returned
        // as the successor target and the walk stops there; this ends loops and merges back into
        // earlier operators.
        var newIndex = (child.Index == -1) ? index : child.Index;

        if (child.Index != -1)
        {
            indicies.Add(-1);
            return child.Index;
        }

        // The index is set before recursing, so a cycle back to this operator hits the visited
        // check above instead of recursing forever.
        child.Index = newIndex;

        _lastIndex = newIndex;

        // Only active connections are followed; inactive ones add no successor.
        var children = child.Connections.Where(i => i.IsActive);

        foreach (Connection connection in children)
        {
            // Each branch starts one past the highest index so far. Example: A=1 has children B
            // and C; B gets 2 and B's child D gets 3, so C gets 4.
            index = _lastIndex;
            indicies.Add(ParseSequence(connection.Destination.Origin, ++index));
        }

        IOperationConfiguration configuration = null;
        // The first matching view model type wins, so an object that implements several of these
        // interfaces gets the branch that comes first.
        if (child.OperationViewModel is IPrimitiveViewModel)
        {
            // A single-successor operation targets its first active connection; -1 means nothing
            // follows.
            var target = indicies.Any() ? indicies[0] : -1;

            var vm = (IPrimitiveViewModel) child.OperationViewModel;
            // Print-job view models receive the current sequence name before building their
            // configuration.
            switch (child.OperationViewModel)
            {
                case IRunPrintJobViewModel viewModel:
                    viewModel.SequenceName = Name;
                    break;
            }

            configuration = vm.CreateConfiguration(newIndex, target);
        }
        else if (child.OperationViewModel is IExitLoopViewModel)
        {
            var vm = (IExitLoopViewModel) child.OperationViewModel;
            // Two-way operations map their successor indexes to yes and no branches; see
            // `GetLogicalOutIndicies`.
            GetLogicalOutIndicies(child, indicies, out var yesIndex, out var noIndex);
            configuration = vm.CreateConfiguration(newIndex, yesIndex, noIndex);
        }
        else if (child.OperationViewModel is IPrimitiveDurationViewModel)
        {
            var vm = (IPrimitiveDurationViewModel) child.OperationViewModel;
            GetLogicalOutIndicies(child, indicies, out var yesIndex, out var noIndex);
            configuration = vm.CreateConfiguration(newIndex, yesIndex, noIndex);
        }
        else if (child.OperationViewModel is IConditionalViewModel)
        {
            var vm = (IConditionalViewModel) child.OperationViewModel;
            GetLogicalOutIndicies(child, indicies, out var yesIndex, out var noIndex);
            configuration = vm.CreateConfiguration(newIndex, yesIndex, noIndex);
        }
        else if (child.OperationViewModel is IRecoverWizardViewModel)
        {
            var vm = (IRecoverWizardViewModel) child.OperationViewModel;
            var target = indicies.Any() ? indicies[0] : -1;
            configuration = vm.CreateConfiguration(newIndex, target);
        }
        else if (child.OperationViewModel is IPromptYesNoViewModel)
        {
            var vm = (IPromptYesNoViewModel) child.OperationViewModel;
            GetLogicalOutIndicies(child, indicies, out var yesIndex, out var noIndex);
            configuration = vm.CreateConfiguration(newIndex, yesIndex, noIndex);
        }
        else if (child.OperationViewModel is IRecoverPrintJobViewModel)
        {
            var viewModel = (IRecoverPrintJobViewModel) child.OperationViewModel;
            var target = indicies.Any() ? indicies[0] : -1;
            configuration = viewModel.CreateConfiguration(newIndex, target);
        }
        else if (child.OperationViewModel is IPromptToContinueViewModel)
        {
            var viewModel = (IPromptToContinueViewModel) child.OperationViewModel;
            var target = indicies.Any() ? indicies[0] : -1;
            configuration = viewModel.CreateConfiguration(newIndex, target);
        }
        else if (child.OperationViewModel is IRepeatViewModel)
        {
            var viewModel = (IRepeatViewModel) child.OperationViewModel;

            // With one active target it is the repeat target and the subsequent index stays -1.
            // With two, the first is the subsequent step and the second is the repeat target; any
            // other count leaves both at -1.
            var subsequentIndex = -1;
            var repeatIndex = -1;

            if (indicies.Count == 1)
            {
                repeatIndex = indicies[0];
            }
            else if (indicies.Count == 2)
            {
                subsequentIndex = indicies[0];
                repeatIndex = indicies[1];
            }

            configuration = viewModel.CreateConfiguration(newIndex, subsequentIndex, repeatIndex,
                viewModel.NumRepeats, viewModel.IsUpdateProgress);
        }
        else if (child.OperationViewModel is IWaitViewModel)
        {
            var viewModel = (IWaitViewModel) child.OperationViewModel;
            var targetIndex = indicies.Any() ? indicies[0] : -1;
            configuration = viewModel.CreateConfiguration(newIndex, targetIndex);
        }
        else if (child.OperationViewModel is IEmbeddedSequenceBranchViewModel)
        {
            var viewModel = (IEmbeddedSequenceBranchViewModel) child.OperationViewModel;
            // Only targets whose configuration is already in the list are resolved, meaning those
            // whose walk has finished. Names not found here are dropped, and nothing fills them in
            // later.
            var lists = new List<Tuple<string, int, int>>();

            foreach (SequenceInterval sequence in viewModel.SequenceIntervals)
            {
                var operationConfiguration =
                    OperationSequenceList.FirstOrDefault(i => i.Alias == sequence.Name);
                if (operationConfiguration != null)
                {
                    lists.Add(new Tuple<string, int, int>(sequence.Name, operationConfiguration.Index,
                        sequence.Multiple));
                }
            }

            configuration = viewModel.CreateConfiguration(newIndex, lists);
        }
        else if (child.OperationViewModel is ISelectionViewModel)
        {
            var viewModel = (ISelectionViewModel) child.OperationViewModel;
            var lists = new List<KeyValuePair<string, int>>();

            // Labels not yet parsed are skipped here; `PostParseProcess` inserts them once the
            // walk is done.
            foreach (var alias in viewModel.Labels)
            {
                var operationConfiguration =
                    OperationSequenceList.FirstOrDefault(i => i.Alias == alias);
                if (operationConfiguration != null)
                {
                    lists.Add(new KeyValuePair<string, int>(alias, operationConfiguration.Index));
                }
            }

            configuration = viewModel.CreateConfiguration(newIndex, lists);
        }
        else if (child.OperationViewModel is ILoopFromListViewModel)
        {
            var viewModel = (ILoopFromListViewModel) child.OperationViewModel;
            var lists = new List<KeyValuePair<string, int>>();

            foreach (var alias in viewModel.Labels)
            {
                var operationConfiguration =
                    OperationSequenceList.FirstOrDefault(i => i.Alias == alias);
                if (operationConfiguration != null)
                {
                    lists.Add(new KeyValuePair<string, int>(alias, operationConfiguration.Index));
                }
            }

            // If the default target has not been parsed yet it gets -1, and `PostParseProcess`
            // does not revisit default labels.
            var tempConfiguration = OperationSequenceList.FirstOrDefault(i => i.Alias == viewModel.DefaultLabel);

            var defaultItem = (tempConfiguration != null)
                ? new KeyValuePair<string, int>(viewModel.DefaultLabel, tempConfiguration.Index)
                : new KeyValuePair<string, int>(viewModel.DefaultLabel, -1);

            configuration = viewModel.CreateConfiguration(newIndex, lists, defaultItem);
        }
        else if (child.OperationViewModel is IEnterValueViewModel)
        {
            var viewModel = (IEnterValueViewModel) child.OperationViewModel;
            var targetIndex = indicies.Any() ? indicies[0] : -1;
            configuration = viewModel.CreateConfiguration(newIndex, targetIndex);
        }
        else if (child.OperationViewModel is IEmbeddedSequenceViewModel)
        {
            var targetIndex = indicies.Any() ? indicies[0] : -1;
            var viewModel = (IEmbeddedSequenceViewModel) child.OperationViewModel;
            configuration = viewModel.CreateConfiguration(newIndex, targetIndex);
        }
        else if (child.OperationViewModel is ISetParameterViewModel)
        {
            var viewModel = (ISetParameterViewModel) child.OperationViewModel;
            var subsequentIndex = indicies.Any() ? indicies[0] : -1;
            configuration = viewModel.CreateConfiguration(newIndex, subsequentIndex);
        }
        else if (child.OperationViewModel is IUpdateFromParameterViewModel)
        {
            var viewModel = (IUpdateFromParameterViewModel) child.OperationViewModel;
            var subsequentIndex = indicies.Any() ? indicies[0] : -1;
            configuration = viewModel.CreateConfiguration(newIndex, subsequentIndex);
        }
        else if (child.OperationViewModel is ISaveStatusToParameterViewModel)
        {
            var viewModel = (ISaveStatusToParameterViewModel) child.OperationViewModel;
            var subsequentIndex = indicies.Any() ? indicies[0] : -1;
            configuration = viewModel.CreateConfiguration(newIndex, subsequentIndex);
        }
        else if (child.OperationViewModel is ISelectChannelsViewModel)
        {
            var viewModel = (ISelectChannelsViewModel) child.OperationViewModel;
            var subsequentIndex = indicies.Any() ? indicies[0] : -1;
            configuration = viewModel.CreateConfiguration(newIndex, subsequentIndex);
        }

        // An operator whose view model matches none of the types above keeps its index but adds no
        // configuration.
        if (configuration != null)
        {
            configuration.X = child.X;
            configuration.Y = child.Y;
            configuration.ConnectionConfigurations = child.ConnectionConfigurations;
            OperationSequenceList?.Add(configuration);
        }

        return newIndex;
    }

    /// <summary>
    /// Reset the sequence
    /// </summary>
    protected void ResetSequence()
    {
        // -1 is the unvisited marker that `ParseSequence` tests for.
        OperationSequenceList.Clear();
        foreach (var drawingOperator in Sequence)
        {
            drawingOperator.Index = -1;
        }
    }

    /// <summary>
    /// Successor indexes come from all active connections, while left or right side is judged from
    /// active Out connections only. One target is the yes branch unless the only active Out
    /// connection sits on the left, in which case it is the no branch. Two targets: the first is no
    /// and the second is yes. Other counts leave both at -1.
    /// </summary>
    private void GetLogicalOutIndicies(IDrawingOperator child, IList<int> indicies, out int yesIndex, out int noIndex)
    {
        yesIndex = -1;
        noIndex = -1;

        var activeOutConnections =
            child.Connections.Where(i => i.IsActive && i.Type == ConnectionType.Out);
        var isSingleLeft = false;

        // Materialised once so that the length check and `First()` do not enumerate the filter
        // twice.
        var singleOutConnection = activeOutConnections as Connection[] ?? activeOutConnections.ToArray();
        if (singleOutConnection.Length == 1)
        {
            if (singleOutConnection.First().Location == ConnectionLocation.Left)
                isSingleLeft = true;
        }

        if (indicies.Count == 1)
        {
            yesIndex = !isSingleLeft ? indicies[0] : -1;
            noIndex = isSingleLeft ? indicies[0] : -1;
        }
        else if (indicies.Count == 2)
        {
            yesIndex = indicies[1];
            noIndex = indicies[0];
        }
    }

    /// <summary>
    /// Selection and loop configurations built during the walk miss labels whose targets were
    /// parsed after them. A configuration whose label count already matches its view model is left
    /// alone.
    /// </summary>
    private void PostParseProcess()
    {
        var filters = OperationSequenceList.OfType<ISelectionConfiguration>().ToList();
        if (filters.Any())
        {
            foreach (var child in filters)
            {
                var model = Sequence.FirstOrDefault(i => i.OperationViewModel.Alias == child.Alias);
                if (model?.OperationViewModel is ISelectionViewModel defViewModel)
                {
                    if (defViewModel.Labels.Count == child.Labels.Count)
                    {
                        continue;
                    }

                    // `count` rises only on insertion, so missing labels go to the front in
                    // view-model order. Example: labels X,Y,Z with only Z resolved become X,Y,Z
                    // after X is inserted at 0 and Y at 1.
                    var count = 0;
                    foreach (var alias in defViewModel.Labels)
                    {
                        var config = OperationSequenceList.FirstOrDefault(i => i.Alias == alias);
                        if (config != null)
                        {
                            // `FirstOrDefault` on a key-value list returns a pair with a null key
                            // when there is no match, so a null key means the label is absent.
                            if (child.Labels.FirstOrDefault(i => i.Key == config.Alias).Key == null)
                            {
                                child.Labels.Insert(count++, new KeyValuePair<string, int>(alias, config.Index));
                            }
                        }
                    }
                }
            }
        }

        // Same repair for loop-from-list configurations; their default label is not revisited.
        var loops = OperationSequenceList.OfType<ILoopFromListConfiguration>().ToList();
        if (loops.Any())
        {
            foreach (var child in loops)
            {
                var model = Sequence.FirstOrDefault(i => i.OperationViewModel.Alias == child.Alias);
                if (model?.OperationViewModel is ILoopFromListViewModel defViewModel)
                {
                    if (defViewModel.Labels.Count == child.Labels.Count)
                    {
                        continue;
                    }

                    var count = 0;
                    foreach (var alias in defViewModel.Labels)
                    {
                        var config = OperationSequenceList.FirstOrDefault(i => i.Alias == alias);
                        if (config != null)
                        {
                            if (child.Labels.FirstOrDefault(i => i.Key == config.Alias).Key == null)
                            {
                                child.Labels.Insert(count++, new KeyValuePair<string, int>(alias, config.Index));
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Checks each data-sharing operator on the canvas and returns the first problem found, or an
    /// empty string.
    /// </summary>
    protected string DataSharingTests()
    {
        foreach (var drawingOperator in Sequence)
        {
            if (!(drawingOperator.OperationViewModel.Configuration is IDataSharingPrimitive))
            {
                continue;
            }

            var dataSharingUnit = (DataSharingViewModel)drawingOperator.OperationViewModel;
            var sourceSequencePrimitive = ((IDataSharingPrimitive) dataSharingUnit.Configuration).SourceSequencePrimitive;

            //If sourcePrimitive is null or empty, make sure this primitive isn't doesn't require a source
            if (string.IsNullOrEmpty(sourceSequencePrimitive))
            {
                if (!dataSharingUnit.MustGetData) continue;
                return "Primitive " + dataSharingUnit.Alias + " must get input source";
            }

            //If sourcePrimitive empty is not empty, make sure it still exists
            var source = Sequence.FirstOrDefault(d => d.OperationViewModel.Alias == sourceSequencePrimitive);

            if (source == null)
            {
                return "Primitive " + dataSharingUnit.Alias + "'s source isn't exist";
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// Collects every problem instead of stopping at the first, one line each; an empty result
    /// means all embedded references resolve.
    /// </summary>
    private string TestReferentialIntegity(IOperationSequenceConfiguration sequence)
    {
        var sb = new StringBuilder();

        // The sequence is excluded by reference comparison.
        var activeSequences = MaintenanceSequencesAdapter.ActiveSequences.Where(i => i != sequence).ToList();
        // Embedded-sequence operations are picked out by casting `Primitive` to `OperationType`.
        var embeddedSequences = sequence.OperationConfigurations.Where(i => (OperationType)i.Primitive == OperationType.EmbeddedSequence).ToList();

        foreach (var config in embeddedSequences)
        {
            // A configuration that is not an `IEmbeddedSequenceConfiguration` yields null here and
            // is reported as invalid.
            var embeddedSequenceName = (config as IEmbeddedSequenceConfiguration)?.Sequence;

            if (string.IsNullOrEmpty(embeddedSequenceName))
            {
                sb.AppendLine($"Sequence '{sequence.Name}' contains an invalid Embedded Sequence at index {config.Index}");
                continue;
            }

            // Only a sequence that embeds itself directly is caught here.
            if (embeddedSequenceName == sequence.Name)
            {
                sb.AppendLine($"Circular reference error. Sequence '{sequence.Name}' contains an Embedded Sequence at index {config.Index} calling itself");
                continue;
            }

            var foundSequence = FindEmbeddedSequence(activeSequences, embeddedSequenceName);

            // A found sequence can fail both checks, giving two lines for one reference.
            if (foundSequence != null)
            {
                if (!foundSequence.InUse)
                {
                    sb.AppendLine($"Embedded Sequence '{embeddedSequenceName}' referenced in '{sequence.Name}' was found, but it is not Active");
                }

                if (!foundSequence.IsValid)
                {
                    sb.AppendLine($"Embedded Sequence '{embeddedSequenceName}' referenced in '{sequence.Name}' was found, but it is not Valid");
                }

                continue;
            }

            sb.AppendLine($"Embedded Sequence '{embeddedSequenceName}' referenced in '{sequence.Name}' was not found");
        }

        return sb.ToString();
    }

    /// <summary>
    /// Scans every active sequence's embedded references for the old name; the header line is
    /// written once and then one line per reference.
    /// </summary>
    private string CheckSequenceNameReferences(string oldName, string newName)
    {
        var sb = new StringBuilder();

        var activeSequences = MaintenanceSequencesAdapter.ActiveSequences;
        var sendMessage = true;

        foreach (var sequence in activeSequences)
        {
            var embeddedSequences = sequence.OperationConfigurations.Where(i => (OperationType)i.Primitive == OperationType.EmbeddedSequence).ToList();

            foreach (var config in embeddedSequences)
            {
                var embeddedSequenceName = (config as IEmbeddedSequenceConfiguration)?.Sequence;

                if (embeddedSequenceName != oldName) continue;

                if (sendMessage)
                {
                    sb.AppendLine($"Cannot change sequence name from '{oldName}' to '{newName}'");
                    sendMessage = false;
                }

                sb.AppendLine($"Sequence '{sequence.Name}' contains an Embedded Sequence reference to old sequence name: '{oldName}'");
            }
        }

        return sb.ToString();
    }

    /// <summary>
    /// This sequence is found by `Guid`; if it is not among the active sequences, the result is
    /// empty and deletion is allowed.
    /// </summary>
    private string CanDelete()
    {
        var sb = new StringBuilder();

        var activeSequences = MaintenanceSequencesAdapter.ActiveSequences;
        var items = MaintenanceSequencesAdapter.ActiveSequences.FirstOrDefault(i => i.Guid == Guid);

        if (items != null)
        {
            var name = items.Name;
            var sendMessage = true;

            // Every embedded reference to this sequence's current name adds a line under a single
            // header.
            foreach (var sequence in activeSequences)
            {
                var embeddedSequences = sequence.OperationConfigurations.Where(i => (OperationType)i.Primitive == OperationType.EmbeddedSequence).ToList();

                foreach (var config in embeddedSequences)
                {
                    var embeddedSequenceName = (config as IEmbeddedSequenceConfiguration)?.Sequence;

                    if (embeddedSequenceName != name) continue;

                    if (sendMessage)
                    {
                        sb.AppendLine("Cannot delete this sequence due to errors:");
                        sb.AppendLine();
                        sendMessage = false;
                    }

                    sb.AppendLine(
                        $"Sequence '{sequence.Name}' contains an Embedded Sequence referencing this sequence");
                }
            }
        }

        return sb.ToString();
    }

    /// <summary>
    /// Returns the first sequence whose name matches exactly (case-sensitive), or null when none
    /// does.
    /// </summary>
    private IOperationSequenceConfiguration FindEmbeddedSequence(IList<IOperationSequenceConfiguration> sequences, string embeddedSequenceName)
    {
        foreach (var sequence in sequences)
        {
            if (sequence.Name == embeddedSequenceName)
            {
                return sequence;
            }
        }

        return null;
    }
}
