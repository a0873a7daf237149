/*
 * Backs the editor for a duration check in an operation diagram. The user picks one or two
 * operations reached on the canvas before this one, plus a time limit, and the saved configuration
 * stores those steps as primitive and alias pairs with that limit. EnumerateBranch walks the
 * canvas connections to rebuild PrimitiveBranch, and Reset copies the saved configuration onto it.
 * HasChanges compares the two, and CreateConfiguration turns the current selection into a new
 * configuration. SelectablePrimitives items share their parent collection, so selecting a third
 * item deselects an earlier one.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Common.Business;
using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Factories;
using Common.Business.Operations;
using Common.Services;
using Cyclone.UserInterface.Controls.DrawingOperations;
using Cyclone.UserInterface.Exceptions;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Interfaces.Logical;
using Cyclone.UserInterface.Interfaces.Operations;
using Cyclone.UserInterface.Messages;

namespace Cyclone.UserInterface.ViewModels.Logical
{
    public class PrimitiveDurationViewModel : LogicalViewModel, IPrimitiveDurationViewModel
    {
        /// <summary>
        /// Time limit shown in Prompt and Tooltip and saved by CreateConfiguration. When a
        /// configuration is passed in, it stays zero until Reset loads the saved value.
        /// </summary>
        private TimeSpan _maximumDuration;
        private readonly IDragCanvas _dragCanvas;
        /// <summary>
        /// Operators found by the last EnumerateBranch that rebuilt PrimitiveBranch. It is null
        /// until then, which makes the first comparison count as a change.
        /// </summary>
        private IList<IDrawingOperator> _lastBranch;
        /// <summary>
        /// Most recent index handed out by ParseBranch. It is shared across the recursive calls, so
        /// each sibling branch keeps numbering after everything the previous sibling visited.
        /// </summary>
        private int _lastIndex;
        /// <summary>
        /// True until the first rebuild of PrimitiveBranch, so Reset applies the saved selection
        /// only on that first rebuild.
        /// </summary>
        private bool _firstLoad;
        /// <summary>
        /// Aliases collected by ParseBranch in post-order: an operator is added only after
        /// everything reachable from it.
        /// </summary>
        private IList<string> _aliases;
        public PrimitiveDurationViewModel(IOperationConfigurationFactory operationConfigurationFactory, IDragCanvas dragCanvas,
            IOperationConfiguration opConfiguration = null)
            : base(OperationPrimitive.PrimitiveDuration, operationConfigurationFactory, opConfiguration, dragCanvas)
        {
            _dragCanvas = dragCanvas;
            PrimitiveBranch = new ObservableCollection<SelectablePrimitives>();
            _aliases = new List<string>();
            _firstLoad = true;
            // Without a saved configuration the limit defaults to 30 minutes. With one, the limit
            // is loaded later by Reset, which runs on the first EnumerateBranch that finds steps
            // or on Cancel.
            if (opConfiguration == null)
                MaximumDuration = TimeSpan.FromMinutes(30);
        }

        public string Prompt
        {
            // TotalSeconds gives the whole limit in seconds, so the default of 30 minutes reads
            // "Duration < 1800 sec?".
            get { return $"Duration < {_maximumDuration.TotalSeconds} sec?"; }
            // Assigned values are discarded; the text always comes from the time limit.
            set { }
        }

        public TimeSpan MaximumDuration
        {
            get { return _maximumDuration; }
            set
            {
                _maximumDuration = value;
                NotifyPropertyChanged("", "MaximumDuration");
                // Prompt is derived from this value, so it gets its own notification.
                NotifyPropertyChanged("Prompt", "MaximumDuration");
            }
        }
        
        public ObservableCollection<SelectablePrimitives> PrimitiveBranch { get; set; }

        public override bool HasChanges
        {
            get
            {
                var hasChanges = false;
                // Only selected items take part, in PrimitiveBranch order.
                var selectedPrimitives = PrimitiveBranch.Where(i => i.IsSelected).ToList();
                var config = Configuration as IPrimitiveDurationConfiguration;
                if (config != null)
                {
                    hasChanges = _maximumDuration != config.MaximumDuration;
                    // The selection is compared even when no steps are selected, so clearing every
                    // selection counts as a change.
                    if (!hasChanges)
                    {
                        if (config.Primitives != null)
                        {
                            // Equal counts still need the pairwise check. For example, one saved
                            // step and one selected step with different aliases have the same
                            // count but differ.
                            if (selectedPrimitives.Count != config.Primitives.Count)
                                hasChanges = true;
                            else
                            {
                                foreach (var item in selectedPrimitives)
                                {
                                    // A selected item matches a saved pair only when both
                                    // primitive and alias agree, and the first miss decides the
                                    // result.
                                    var tuple = config.Primitives.FirstOrDefault(i => i.Item1 == item.Primitive && i.Item2 == item.Alias);
                                    if (tuple == null)
                                    {
                                        hasChanges = true;
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (selectedPrimitives.Any()) hasChanges = true;
                        }
                    }
                }
                else
                {
                    // Without a saved duration configuration, any selection is an unsaved change.
                    if(selectedPrimitives.Any()) hasChanges = true;
                }
                // Changes tracked by the base view model also count.
                return base.HasChanges || hasChanges;
            }
        }
        

        public override string Tooltip
        {
            get
            {
                // Items come out in PrimitiveBranch order, so with two selected, the first one
                // named is the earlier in the branch.
                var primitives = PrimitiveBranch.Where(i => i.IsSelected).ToList();
                if (primitives.Count == 1)
                    return $"Select True branch if duration of {primitives[0].Alias} < {_maximumDuration.TotalSeconds} sec.";
                if(primitives.Count == 2)
                    return $"Select True branch if total duration from {primitives[0].Alias} to end of {primitives[1].Alias} < {_maximumDuration.TotalSeconds} sec.";
                // Any other count, including none, falls back to this text.
                return "No primitive selected";
            }
            set {}
        }

        public override void Cancel()
        {
            base.Cancel();
            // Reset runs after the base cancel so that the time limit and selection are restored
            // from the saved configuration.
            Reset();
        }

        /// <summary>
        /// Reset clears every selection and then sets IsSelected on the saved items, so no extra
        /// selection left from editing stays in place.
        /// </summary>
        private void Reset()
        {
            var config = Configuration as IPrimitiveDurationConfiguration;
            if (config != null)
            {
                // Setting the property rather than the field also refreshes Prompt.
                MaximumDuration = config.MaximumDuration;
                foreach (var selectable in PrimitiveBranch)
                    selectable.IsSelected = false;
                if(config.Primitives != null)
                {
                    foreach (var item in config.Primitives)
                    {
                        // Saved pairs with no matching item in the current branch are skipped.
                        // Setting IsSelected goes through CheckSelectionCount, so at most two stay
                        // selected.
                        var selectable = PrimitiveBranch.FirstOrDefault(i => i.Primitive == item.Item1 && i.Alias == item.Item2);
                        if(selectable != null)
                            selectable.IsSelected = true;
                    }
                }
            }
            NotifyPropertyChanged("Prompt", "Reset");
        }

        public IOperationConfiguration CreateConfiguration(int id, int trueOperationId, int falseOperationId)
        {
            var selectedPrimitives = PrimitiveBranch.Where(i => i.IsSelected).ToList();
            var primitivePairs = selectedPrimitives.Select(item => new Tuple<OperationPrimitive, string>(item.Primitive, item.Alias)).ToList();
            // Pairs keep PrimitiveBranch order, which is the branch order found by
            // EnumerateBranch. The result replaces Configuration, so HasChanges and Reset compare
            // against it afterwards.
            Configuration = OperationConfigurationFactory.CreatePrimitiveDurationConfiguration(Alias,  id, trueOperationId, falseOperationId, _maximumDuration, primitivePairs);
            return Configuration;
        }

        /// <summary>
        /// Find all the actions in the "primitives" branch underneath this 
        /// object.
        /// </summary>
        public void EnumerateBranch()
        {
            // Aliases from a previous walk are dropped before walking again.
            _aliases.Clear();
            // This operation's own operator on the canvas is found by matching its alias.
            var thisDrawingOp = _dragCanvas.DrawingOperatorChildren
                .FirstOrDefault(i => i.OperationViewModel != null && i.OperationViewModel.Alias == Alias);

            // The walk runs only when that operator exists and its first connection has an origin;
            // otherwise PrimitiveBranch keeps its old contents.
            if (thisDrawingOp?.Connections[0].Origin != null)
            {
                // Mark all objects as unvisited.
                foreach (var child in _dragCanvas.DrawingOperatorChildren)
                {
                    // Index -1 marks an operator as unvisited for ParseBranch, which stops at any
                    // operator already numbered.
                    child.Index = -1;
                }

                // Traverse the primitives branch of the tree.
                ParseBranch(_dragCanvas.DrawingOperatorChildren[1], 1);
                // Reversing the post-order puts each operator before the ones it leads to. For a
                // chain A to B to C where C is this operation, ParseBranch collects C, B, A, and
                // the reversed list is A, B, C.
                _aliases = _aliases.Reverse().ToList();

                // Assemble the collection of IDrawingOperator objects.
                var operators = new List<IDrawingOperator>();
                foreach (var name in _aliases)
                {
                    // Collection stops at this operation's own alias, so only the operators before
                    // it in the reversed order are offered; in the example above that gives A and
                    // B.
                    if (name == thisDrawingOp.OperationViewModel.Alias)
                        break;

                    var dragOp = _dragCanvas.DrawingOperatorChildren.FirstOrDefault(i => i.OperationViewModel != null && i.OperationViewModel.Alias == name);
                    // Aliases with no matching operator on the canvas are skipped.
                    if (dragOp != null) operators.Add(dragOp);
                }

                if (operators.Count > 0)
                {
                    // CompareBranches returns true when the branches differ. The list is rebuilt
                    // only then, so an unchanged branch keeps its current selection.
                    if (CompareBranches(operators, _lastBranch))
                    {
                        // Rebuilding creates fresh unselected items, so an earlier selection is
                        // kept only where Reset reapplies the saved one.
                        PrimitiveBranch.Clear();
                        foreach (var item in operators)
                        {
                            if (item.OperationViewModel != null)
                            {
                                PrimitiveBranch.Add(new SelectablePrimitives(PrimitiveBranch, item.OperationViewModel.Operation, item.OperationViewModel.Alias));
                            }
                        }
                        _lastBranch = operators;
                        if (_firstLoad)
                        {
                            _firstLoad = false;
                            // On the first rebuild, the saved configuration is copied onto the new
                            // items.
                            Reset();
                        }
                    }
                }
            }
            // Tooltip depends on the selection, so it is refreshed after every walk, whether or
            // not anything changed.
            NotifyPropertyChanged("Tooltip", "EnumerateBranch");
        }

        /// <summary>
        /// Returns true when the lists differ in length or in the primitive or alias at any
        /// position. A null second list always counts as different, because its null count never
        /// equals the first list's count.
        /// </summary>
        private bool CompareBranches(IList<IDrawingOperator> b1, IList<IDrawingOperator> b2)
        {
            if (b1.Count != b2?.Count) return true;

            for (var i = 0; i < b1.Count; i++)
            {
                if (b1[i].OperationViewModel.Operation != b2[i].OperationViewModel.Operation || b1[i].OperationViewModel.Alias != b2[i].OperationViewModel.Alias)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Depth-first walk that numbers each unvisited operator and records its alias only after
        /// all operators reachable through its active connections. Starting at index 1, a node gets
        /// 1, its first child 2 and that child's child 3. A second child of the first node then
        /// gets 4, because numbering continues from _lastIndex.
        /// </summary>
        private void ParseBranch(IDrawingOperator child, int index)
        {
            var i = child.Index == -1 ? index : child.Index;
            // An operator already numbered is not walked again, so cycles and shared targets are
            // visited once.
            if (child.Index != -1) return;
            child.Index = i;
            _lastIndex = i;
            // Only active connections are followed.
            var conns = child.Connections.Where(i => i.IsActive);
            foreach (var conn in conns)
            {
                index = _lastIndex;
                ParseBranch(conn.Destination.Origin, ++index);
            }
            if (child.OperationViewModel != null)
            {
                // Operators without a view model are numbered and walked through but add no alias.
                _aliases.Add(child.OperationViewModel.Alias);
            }
        }
    }



    /// <summary>
    /// One choice in PrimitiveBranch: a step's primitive and alias, plus whether it is selected.
    /// </summary>
    public class SelectablePrimitives : Jaldetia.Common.Utilities.MVVM.ModelBase
    {
        /// <summary>
        /// The collection this item belongs to, used to count selections across siblings. It is
        /// queried on every IsSelected set, including the one in the constructor.
        /// </summary>
        private readonly ObservableCollection<SelectablePrimitives> _parent;
        private bool _isSelected;

        public SelectablePrimitives(ObservableCollection<SelectablePrimitives> parent, OperationPrimitive primitive, string alias, bool isSelected = false)
        {
            _parent = parent;
            Primitive = primitive;
            Alias = alias;
            IsSelected = isSelected;
        }

        public OperationPrimitive  Primitive { get; set; }
        public string Alias { get; set; }
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                NotifyPropertyChanged("", "IsSelected");
                // The count is checked after every assignment, true or false.
                CheckSelectionCount();
            }
        }

        private void CheckSelectionCount()
        {
            // When a third item becomes selected, the first other selected item in collection
            // order is cleared. That nested set then sees two selected and stops. For example,
            // with A and B selected, selecting C clears A.
            var selected = _parent.Where(i => i.IsSelected).ToList();
            if (selected.Count > 2)
            {
                selected.First(i => i != this).IsSelected = false;
            }
        }
    }
}
